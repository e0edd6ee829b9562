using System.Configuration;

namespace selvoTra.Shared
{
    /// <summary>
    /// Server addresses from the appSettings of the program's App.config.
    /// </summary>
    public static class ClientSettings
    {
        public static string OnCallServerUrl => ConfigurationManager.AppSettings["OnCallServerUrl"];

        public static string VeactAccountServerUrl => ConfigurationManager.AppSettings["VeactAccountServerUrl"];

        public static string VeactDatahubUrl => ConfigurationManager.AppSettings["VeactDatahubUrl"];
    }
}
