/*
 * Three levels, 0 to 2; MinLevel0 is the default.
 */
namespace VallaVia
{
    public enum LackLimit
    {
        MinLevel0 = 0,
        MinLevel1 = 1,
        MinLevel2 = 2,
    }
}
