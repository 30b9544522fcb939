/*
 * Fixed sizes and byte positions for a 64-byte device hardware-information block, locating
 * product, generation, model number, shipping year and index, hardware version, and main and sub
 * firmware versions.
 */
namespace MECG
{
    //Regarding current Hardware/System version
    class ProtocolCommon
    {
        public static int DEVICE_HW_INFO_LEN = 64;

        public static int HW_INFO_IDX_PRODUCT = 6;
        public static int HW_INFO_IDX_GENERATION = 8;
        public static int HW_INFO_IDX_MODEL_NO = 9;
        public static int HW_INFO_IDX_SHIP_YEAR = 10;
        public static int HW_INFO_IDX_SHIP_IDX = 11;
        public static int HW_INFO_IDX_HW_VERSION = 13;
        public static int HW_INFO_IDX_FW_MAIN_VER = 14;
        public static int HW_INFO_IDX_FW_SUB_VER = 15;


    }
}
