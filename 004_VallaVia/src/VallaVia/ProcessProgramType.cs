/*
 * Process kind codes 0 to 5; None is zero, the default.
 */
namespace VallaVia
{
    public enum ProcessProgramType
    {
        None = 0,
        GameTrics = 1,
        PaidGame = 2 ,
        GameTricsDoublePay = 3,
        NormalProc = 4,
        BlockProc = 5,
    }
}
