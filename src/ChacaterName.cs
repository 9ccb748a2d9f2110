/// <summary>
/// A chat speaker; no member is named by the code.
/// </summary>
public enum ChacaterName
{
}
