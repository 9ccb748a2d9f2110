namespace EVVANOR
{
    /// <summary>
    /// Ad networks; the names are the keys of Resources/adsdkconfig.
    /// </summary>
    public enum ADTYPE
    {
        A_Auto,
        A_Config,
        A_TTAd,
        A_Admob,
        A_GDT,
        A_UnityAd,
        A_VungleAd,
    }
}
