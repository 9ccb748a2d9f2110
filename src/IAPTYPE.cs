/// <summary>
/// Which purchase service the store uses.
/// </summary>
public enum IAPTYPE
{
    None,
    Free,
    NorvarioIAP,
    UnityIAP,
}
