/*
 * Payment method codes with gaps after 9, 12 and 14, then 99, and None is -1. Casting other ints
 * gives unnamed values.
 */
namespace VallaVia
{
    public enum PaymentMethod
    {
        None = -1,
        Cash = 0,
        CreditCard = 1,
        Ticket = 2,
        AlvafenOrder = 3,
        AlvafenPay = 4,
        RenlarenPay = 5,
        KakaoPay = 6,
        CreditCardCombine = 7,
        AlvafenPayCombine = 8,
        RemoteCardReader = 9,
        Coupon = 12,
        AlvafenOrderTablet = 14,
        DischargeMoney = 99,
    }
}
