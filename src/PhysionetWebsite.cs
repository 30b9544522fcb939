using System;
using Multichannel_ECG.Properties;

namespace MivoZa
{
    public class PhysionetWebsite
    {
        private static PhysionetWebsite instance = new PhysionetWebsite();

        public static PhysionetWebsite Instance
        {
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// The mirror base URLs of the PhysionetMirrors setting; each ends in '/', as the record paths
        /// are appended to it.
        /// </summary>
        public string[] UrlLinks
        {
            get
            {
                return Settings.Default.PhysionetMirrors.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            }
        }
    }
}
