/*
 * Checks the OnCall server by passing its configured URL to AccessibilityResult.Check and
 * returning that result.
 */
namespace selvoTra.Shared.Adapter.OnCallProxy
{
    public class OnCallProxyAdapter
    {
        public AccessibilityResult CheckServerAcccessibility()
        {
            return AccessibilityResult.Check(ClientSettings.OnCallServerUrl);
        }
    }
}
