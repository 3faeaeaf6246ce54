/*
 * Five base states, 0 to 4. The later names alias PCEND or PCUSING, so a switch cannot list an
 * alias next to its base.
 */
namespace VallaVia
{
    public enum PcUseState
    {
        PCEND = 0,
        PCUSING = 1,
        PCPAUSE = 2,
        PCCALCWAIT = 3,
        PCTROUBLE = 4,
        // 다른 조각에서 쓰는 이름
        PCREADY = PCEND,
        PCNONE = PCEND,
        PCUSE_NONE = PCEND,
        PCNOUSE = PCEND,
        NotUse = PCEND,
        PCUFREE = PCEND,
        PCCALC = PCEND,
        LIVING = PCUSING
    }
}
