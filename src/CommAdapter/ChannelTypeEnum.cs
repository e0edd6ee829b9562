/*
 * Channel kinds, TAPI or SIP; UNDEFINED is the zero default value.
 */
namespace selvoTra.OnCall.CommAdapter
{
    public enum ChannelTypeEnum
    {
        UNDEFINED,
        TAPI,
        SIP
    }
}
