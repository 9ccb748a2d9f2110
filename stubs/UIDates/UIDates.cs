// Stand-in for the UI.Dates date-picker package: the game's files import the namespace and use nothing from it,
// so it only has to exist.
namespace UI.Dates
{
    internal static class UIDatesPlaceholder
    {
    }
}
