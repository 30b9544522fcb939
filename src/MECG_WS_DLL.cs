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

    /// <summary>
    /// The header block that the native loaders return. The native side shares this layout: the
    /// record fields, then Signal, an inline array of 16 entries.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct ECG_HEADER
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public char[] RecordName;

        public int NumberOfSignals;
        public int SamplingFrequency;
        public int NumberOfSamplesPerSignal;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public ECG_SIGNAL[] Signal;
    }

    /// <summary>
    /// The device's model information; AssistantFeature holds its AssistantFeature_E flags.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct MODEL_INFORMATION
    {
        public AssistantFeature_E AssistantFeature;
    }

    public enum WaveformType
    {
    }

    public enum CTSCSE_Database
    {
    }

    public enum CTSCSE_Noise
    {
    }

    /// <summary>
    /// One call per sample with 12 doubles at data, in the order of UtilConfig.ECGNames, then one
    /// call with end set.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void OutputSignalCallback(double time, IntPtr data, bool end);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void OutputSignalExCallback();

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void OutputDelayCallback();
}
