/*
 * Payment device codes 0 to 4; None is zero, the default.
 */
namespace VallaVia
{
    public enum PaymentMethodDevice
    {
        None = 0,
        Card = 1,
        Remote = 2,
        AlvafenOrder = 3,
        Kiosk = 4,
    }
}
