/// <summary>
/// Language by its column in the LanguageText table.
/// </summary>
public enum LanaguageType
{
    Chinese = 1,
    English = 2,
    Japanese = 6,
}
