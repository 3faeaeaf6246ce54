/*
 * Network icon codes 0 to 3; IconConnect is the default.
 */
namespace VallaVia
{
    public enum IconNetWork
    {
        IconConnect = 0,
        IconDisConnect = 1,
        IconWrong = 2,
        IconDuplicate = 3,
    }
}
