namespace selvoTra.OnCall.CommAdapter
{
    /// <summary>
    /// Same numbers as Independentsoft.Sip.NetworkProtocol, which it is cast to.
    /// </summary>
    public enum NetworkProtocolEnum
    {
        UDP = 0,
        TCP = 1
    }
}
