/*
 * Numeric tags for payment status and goods order cook state.
 */
namespace VallaVia.Model
{
    public enum PaymentStatusTag
    {
        Ready = 0,
        Done = 1,
    }

    public enum GoodsOrderCookStateTag
    {
        OrderCompleted = 2,
    }
}
