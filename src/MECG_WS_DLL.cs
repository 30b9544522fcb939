using System;
using System.Runtime.InteropServices;

namespace MECG
{
    /// <summary>
    /// Values run 0 to 8 in declared order and marshal as int in ECG_SIGNAL, so reordering changes
    /// the native values.
    /// </summary>
    public enum ECG_Lead
    {
        ECG_Lead_I,
        ECG_Lead_II,
        ECG_Lead_V1,
        ECG_Lead_V2,
        ECG_Lead_V3,
        ECG_Lead_V4,
        ECG_Lead_V5,
        ECG_Lead_V6,
        ECG_Lead_None,
    };

    public enum AssistantFeature_E
    {
        None = 0,
        FECG = 1,
        Unknown = 0x0F00,
    }

    /// <summary>
    /// A delegate passed to native code must stay referenced for as long as the native side may
    /// call it.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void ConnectedCallback(bool connected);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void DACCallback(IntPtr error);
    
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct ECG_SIGNAL
    {

        /// <summary>
        /// With Pack = 1 and the default Ansi charset, this is 16 bytes followed directly by the
        /// lead value.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public char[] Description;

        public ECG_Lead MappingLead;
    }
}
