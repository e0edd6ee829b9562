/*
 * States a channel can report; UNKNOWN is the zero default value.
 */
namespace selvoTra.OnCall.CommAdapter
{
    public enum ChannelStateEnum
    {
        UNKNOWN,
        OPEN,
        CLOSED,
        FAILURE
    }
}
