/*
 * PC pay type codes 1, 7 and 8; no member is zero.
 */
namespace VallaVia
{
    public enum PcPayType
    {
        PAYPRE = 1,
        PAYLASTFREE = 7,
        PAYPREFREE = 8
    }
}
