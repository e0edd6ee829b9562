/*
 * Checks two Veact endpoints separately, the account server and the datahub, each by passing its
 * configured URL to AccessibilityResult.Check.
 */
namespace selvoTra.Shared.Adapter.Veact
{
    public class VeactAdapter
    {
        public AccessibilityResult CheckAccountServerAccessability()
        {
            return AccessibilityResult.Check(ClientSettings.VeactAccountServerUrl);
        }

        public AccessibilityResult CheckDatahubAccessability()
        {
            return AccessibilityResult.Check(ClientSettings.VeactDatahubUrl);
        }
    }
}
