/*
 * Holds the settings of one SIP account plus a state and type, and gets its own random ID at
 * construction.
 */
using System;

namespace selvoTra.OnCall.CommAdapter
{
    public class CommunicationChannel
    {
        #region Properties
        public Guid ID { get; private set; }

        public string Domain { get; set; }

        public string Proxy { get; set; }

        public int Port { get; set; }

        public string Extension { get; set; }

        public string AuthID { get; set; }

        public string AuthSecret { get; set; }

        public ChannelStateEnum State { get; set; }

        public ChannelTypeEnum Type { get; set; }

        public NetworkProtocolEnum Protocol { get; set; }
        #endregion

        public CommunicationChannel()
        {
            // The ID is fixed per instance and becomes the registry key of the SIP line, so
            // reusing one channel object overwrites its earlier line.
            ID = Guid.NewGuid();
            Type = ChannelTypeEnum.UNDEFINED;
            State = ChannelStateEnum.UNKNOWN;
        }
    }
}
