/*
 * Names three log levels, numbered by default as Info 0, Debug 1, Error 2.
 */
namespace BRALADOR.Class
{
    public enum LogLevel
    {
        Info,
        Debug,
        Error
    }
}
