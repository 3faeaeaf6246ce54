namespace VallaVia
{
    public enum PcUseState
    {
        PCEND = 0,
        PCUSING = 1,
        PCPAUSE = 2,
        PCCALCWAIT = 3,
        PCTROUBLE = 4
    }
}
