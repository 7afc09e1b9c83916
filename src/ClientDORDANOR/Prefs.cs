/*
 * Loads three appSettings values once, at construction. OdmName falls back to "DORDANOR-eBLU" when
 * its key is missing or empty. DetectConfig and Online change only when their text parses as a
 * boolean, and otherwise stay false.
 */
using System.Configuration;

namespace ClientDORDANOR
{
    class Prefs
    {
        public Prefs()
        {
            OdmName = ConfigurationManager.AppSettings["DORDANOR"];

            if (string.IsNullOrEmpty(OdmName))
            {
                OdmName = "DORDANOR-eBLU";
            }

            bool detectConfig;
            if (bool.TryParse(ConfigurationManager.AppSettings["DetectConfig"], out detectConfig))
            {
                DetectConfig = detectConfig;
            }

            bool online;
            if (bool.TryParse(ConfigurationManager.AppSettings["Online"], out online))
            {
                Online = online;
            }
        }

        public bool DetectConfig { get; set; }
        public bool Online { get; set; }
        public string OdmName { get; set; }
    }
}
