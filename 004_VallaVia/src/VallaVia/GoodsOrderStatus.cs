/*
 * Goods order states; the default value 0 is BeforeSale.
 */
namespace VallaVia
{
    public enum GoodsOrderStatus
    {
        BeforeSale = 0,
        SaleComplete =1,
        SaleCancel = 2,
        Stanby = 3,
    }
}
