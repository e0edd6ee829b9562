namespace selvoTra.OnCall.CommAdapter
{
    /// <summary>
    /// The cause of a CANCEL's Reason header, e.g. "SIP;cause=200"; unreadable causes are UNKNOWN.
    /// </summary>
    public enum CancelReasonEnum
    {
        UNKNOWN = 0,
        CALLCOMPLETED_ELSEWHERE = 200,
        TIMEDOUT = 408
    }
}
