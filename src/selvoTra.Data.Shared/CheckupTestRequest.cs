namespace selvoTra.Data.Shared
{
    /// <summary>
    /// Request data of a checkup; the checkup client only reads this assembly's version.
    /// </summary>
    public class CheckupTestRequest
    {
    }
}
