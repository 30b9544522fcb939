/*
 * Gives one synchronized Settings instance through Default. It reads the application-scoped
 * PhysionetMirrors string, which falls back to the declared default URL when the configuration
 * sets none.
 */
namespace Multichannel_ECG.Properties
{
    internal sealed partial class Settings : System.Configuration.ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the instance so that access from several threads is serialized.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get
            {
                return defaultInstance;
            }
        }

        /// <summary>
        /// The base URLs of the PhysioNet mirrors, separated by ';', tried in this order.
        /// </summary>
        [System.Configuration.ApplicationScopedSettingAttribute()]
        [System.Configuration.DefaultSettingValueAttribute("https://physionet.org/files/")]
        public string PhysionetMirrors
        {
            get
            {
                // Application-scoped, so there is only a getter: the value can't be changed or
                // saved at run time.
                return ((string)(this["PhysionetMirrors"]));
            }
        }
    }
}
