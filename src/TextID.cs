/// <summary>
/// Interface texts; each value is the text's row id in the LanguageText table, looked up as
/// ((int)id).ToString().
/// </summary>
public enum TextID
{
    AdEnough = 301,
    AdNotReady = 302,
    BtnAppraise = 303,
    BtnCancel = 304,
    BtnFreeGold = 305,
    BtnGetGold = 306,
    BtnRemoveAd = 307,
    BtnSkip = 308,
    BtnYes = 309,
    CongratulationContent = 310,
    CongratulationTitle = 311,
    ConnectionFailedContent = 312,
    ConnectionFailedTitle = 313,
    DeleteSaveContent = 314,
    GoldNotEnough = 315,
    Language = 316,
    LanguageTitle = 317,
    SettingTitle = 318,
    SoundTitle = 319,
    StoreTitle = 320,
    TipTitle = 321,
    TrapedTitle = 322,
}
