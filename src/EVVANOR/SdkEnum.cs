namespace EVVANOR
{public enum ChannelID {
        /// <summary>
        /// Values are explicit and not contiguous: store channels 1-14, then 30, 40, 50 and 90, so
        /// new entries need unused numbers.
        /// </summary>
        C_None = 0, //空渠道

    /// <summary>
    /// OPPO
    /// </summary>
    C_OPPO = 1,
    /// <summary>
    /// VIVO
    /// </summary>
    C_VIVO = 2,
    /// <summary>
    /// HuaWei
    /// </summary>
    C_HuaWei = 3,
    /// <summary>
    /// MI
    /// </summary>
    C_MI = 4,
    /// <summary>
    /// TX
    /// </summary>
    C_TX = 5,
    /// <summary>
    /// UC
    /// </summary>
    C_UC = 6,
    /// <summary>
    /// 魅族
    /// </summary>
    C_MZ = 7,
    /// <summary>
    /// 4399
    /// </summary>
    C_M4399 = 8,
    /// <summary>
    /// 三星
    /// </summary>
    C_Samsung = 9,
    /// <summary>
    /// 百度
    /// </summary>
    C_Baidu = 10,
    /// <summary>
    /// Nubia
    /// </summary>
    C_Nubia = 11,
    /// <summary>
    /// Qihoo360
    /// </summary>
    C_Qihoo360 = 12,
    /// <summary>
    /// YYH
    /// </summary>
    C_YYH = 13,
    /// <summary>
    /// TapTap
    /// </summary>
    C_TapTap = 14,

    //----------------------------------------------------通用-----------------------------------------------------

    /// <summary>
    /// IOS
    /// </summary>
    C_IOS = 30,
    /// <summary>
    /// 谷歌
    /// </summary>
    C_GooglePlay = 40,
    /// <summary>
    /// HRX
    /// </summary>
    C_HRX = 50,
    /// <summary>
    /// 其他
    /// </summary>
    C_Other = 90
}
}
