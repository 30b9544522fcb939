/*
 * Holds process-wide static settings: the device model information and two twelve-entry label
 * tables for the output channels.
 */
using System.Security;

namespace MECG
{
    public class UtilConfig
    {
        public static MODEL_INFORMATION ModelInfo = new MODEL_INFORMATION() ;

        public static string[] ECGNames = { 
        "Lead I", 
        "Lead II", 
        "Lead III", 
        "aVR", 
        "aVL", 
        "aVF", 
        "V1", 
        "V2", 
        "V3", 
        "V4", 
        "V5", 
        "V6" } ;

        /// <summary>
        /// Index-aligned with ECGNames; the single-space entries are channels that have no label in
        /// this table.
        /// </summary>
        public static string[] FECGNames = {
        "T1",
        "T2",
        " ",
        " ",
        " ",
        " ",
        "A1",
        "A2",
        "A3",
        "A4",
        " ",
        " "};


    }

}
