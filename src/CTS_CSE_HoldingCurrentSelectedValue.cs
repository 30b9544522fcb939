/*
 * Holds two static boolean flags, both false at start, shared by the whole program.
 */
namespace MECG
{
    class CTS_CSE_HoldingCurrentSelectedValue
    {
        public static bool if_trial_version = false;
        public static bool if_pass_trial_version_verifaction = false;
    }
}
