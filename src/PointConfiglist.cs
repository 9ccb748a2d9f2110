/// <summary>
/// Holds quantity, billing point and price as integer properties.
/// </summary>
public class PointConfiglist
{
    public int Quantity { get; set; }

    public int BillingPoint { get; set; }

    public int Price { get; set; }
}
