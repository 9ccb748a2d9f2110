/// <summary>
/// Kind of a bag item; the BagItems table stores it as this number in its third column.
/// </summary>
public enum ItemType
{
    Normal = 0,
    Combi = 1,
    Split = 2,
    Tip = 3,
    BagPop = 4,
}
