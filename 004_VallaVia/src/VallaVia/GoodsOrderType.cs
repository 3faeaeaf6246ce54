/*
 * Goods order type codes 0 to 5; Counter is the default.
 */
namespace VallaVia
{
    public enum GoodsOrderType
    {
        Counter = 0,
        Client = 1,
        Kiosk = 2,
        TopItem = 3,
        BottomItem = 4,
        PaidItem = 5,
    }
}
