/*
 * Log entry levels; the tests expect INFO_SUCCESS entries to be drawn green.
 */
namespace selvoTra.OnCall.Logging
{
    public enum LoggingTypes
    {
        ERROR,
        INFO,
        INFO_CALL,
        INFO_SUCCESS,
        WARN,
        DEBUG
    }
}
