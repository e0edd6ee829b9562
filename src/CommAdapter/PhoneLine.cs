/*
 * Describes one telephone line, TAPI or SIP; PhoneLines keys entries by ID, so ID must be assigned
 * before adding.
 */
using System;

namespace selvoTra.OnCall.CommAdapter
{
    public class PhoneLine
    {
        public Guid ID { get; set; }
        public ChannelTypeEnum Type { get; set; }
        public string Name { get; set; }
        public string Title { get; set; }
        public ChannelStateEnum State { get; set; }

        public PhoneLine()
        {
            Type = ChannelTypeEnum.UNDEFINED;
            State = ChannelStateEnum.UNKNOWN;
        }
    }
}
