/// <summary>
/// Store products the code names; each value is the product's ID in Resources/IAPConfig.
/// </summary>
public enum StoreID
{
    Promotion = 5,
}
