/*
 * Binds two cdecl functions from the native TimeCheck.wtq library: one reads UTC time from an NTP
 * server, the other converts date-time fields to UTC, both returning uint.
 */
namespace MECG
{
    using System.Runtime.InteropServices;

    class TimeCheckLib
    {
        const string DllFilePath = "TimeCheck.wtq";

        [DllImport(DllFilePath, CallingConvention = CallingConvention.Cdecl)]
        public static extern uint GetUTCTimeFromNTPServer();

        [DllImport(DllFilePath, CallingConvention = CallingConvention.Cdecl)]
        public static extern uint ConvertToUTCTime(int year, int month, int day, int hour, int minute, int second);
    }
}
