/// <summary>
/// Languages the hint words have their own text for, by the LanguageText column.
/// </summary>
public enum AVGTextLanguage
{
    Chinese = 1,
    JP = 6,
}
