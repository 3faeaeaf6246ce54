/*
 * Two rounding enums; members without a value keep counting, so PreUpperMoney is 2.
 */
namespace VallaVia
{
    public enum RoundType
    {
        RoundMoney = 0,
        UpperMoney = 1,
        PreUpperMoney
    }

    public enum RECALC_TYPE
    {
        TYPE_ROUND = 0,
        TYPE_UPPER,
        TYPE_LOWER,
    }
}
