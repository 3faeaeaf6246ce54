/*
 * Client login kinds numbered 1 to 7; no member is zero, the default value.
 */
namespace VallaVia
{
    public enum ClientLoginType
    {
        Local = 1,
        Alvafen = 2,
        AlvafenReserve = 3,
        Guest = 4,
        LocalPayment = 5,
        AlvafenPayment = 6,
        GuestPayment = 7
    }
}
