namespace MECG
{
    /// <summary>
    /// The Assistant features are licensed per device: they come with the device's model
    /// information, which MECG20.GetDeviceInformation reads into UtilConfig.ModelInfo.
    /// </summary>
    public static class AssistantLicence
    {
        public static bool SupportFECG
        {
            get
            {
                return (UtilConfig.ModelInfo.AssistantFeature & AssistantFeature_E.FECG) == AssistantFeature_E.FECG;
            }
        }

        /// <summary>
        /// The FNV-1a hash of the serial number followed by the hardware version, as 8 hex digits.
        /// </summary>
        public static string GetDeviceID(string serialNumber, string hardwareVersion)
        {
            return Fnv1aHasher.ComputeStringHash(serialNumber + hardwareVersion).ToString("X8");
        }
    }
}
