/*
 * Exposes a native waveform generator library to managed code through static P/Invoke
 * declarations, every one using the Cdecl convention and the library file named by DllFilePath.
 * The public loader wrappers call a private native loader and copy the returned native header into
 * a managed ECG_HEADER through PtrToECGHeader. They also hand back the raw pointer, so the caller
 * holds both a readable copy and the handle that pointer-taking imports such as LoadMITDatabase
 * and FreeECGHeader accept. Waveform output, callbacks, noise tests, firmware burning and raw
 * commands are thin pass-through declarations with no managed logic.
 */
using System;
using System.Runtime.InteropServices;

namespace MECG
{
	public class MECG20
	{
		/// <summary>
		/// Attribute arguments must be compile-time constants, which is why this is const; every
		/// import in the class reads it, so changing it retargets all of them at once.
		/// </summary>
		private const string DllFilePath = "MECG.wtq";

		#region Enum define, for ISP use
		/// <summary>
		/// Plain int constants numbered 1 to 5 rather than an enum, so they compare directly
		/// against int state values without a cast; their numbers are what matter, not their names.
		/// </summary>
		public const int STATE_WRITE_WORD = 1;
		public const int STATE_READ_WORD = 2;
		public const int STATE_UPDATE = 3;
		public const int STATE_WAIT_RECONN = 4;
		public const int STATE_BURN_END = 5;
		#endregion

		#region dll API
		/// <summary>
		/// I1 makes the return a one-byte value instead of the default four-byte Win32 BOOL, so it
		/// has to agree with the native return type. The delegate crosses as a function pointer
		/// only, so the caller must keep that delegate referenced for as long as the native side
		/// may call it, or the garbage collector can reclaim it.
		/// </summary>
		[DllImport(DllFilePath, EntryPoint = "MECGInit", CallingConvention = CallingConvention.Cdecl)]
		[return: MarshalAs(UnmanagedType.I1)]
		public static extern bool Init([MarshalAs(UnmanagedType.FunctionPtr)]ConnectedCallback cb);
		[DllImport(DllFilePath, EntryPoint = "MECGFree", CallingConvention = CallingConvention.Cdecl)]
		public static extern void Free();

		/// <summary>
		/// Passed by ref, so the native function writes into the caller's MODEL_INFORMATION; the
		/// managed struct layout must match the native one field for field.
		/// </summary>
		[DllImport(DllFilePath, EntryPoint = "MECGGetDeviceInformation", CallingConvention = CallingConvention.Cdecl)]
		[return: MarshalAs(UnmanagedType.I1)]
		public static extern bool GetDeviceInformation(ref MODEL_INFORMATION modelInfo);

		[DllImport(DllFilePath, EntryPoint = "MECGIsOutputting", CallingConvention = CallingConvention.Cdecl)]
		[return: MarshalAs(UnmanagedType.I1)]
		public static extern bool IsOutputting();


		#region ECG Waveform Loader
		// // Loader ---------------------------------------------------------------------
		// // MIT Header
		[DllImport(DllFilePath, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
		private static extern System.IntPtr MECGLoadMITHeader(string filePath);
		/// <summary>
		/// Takes a header pointer rather than a path, so it consumes a pointer obtained earlier,
		/// for example from LoadMITHeader; check that pointer against IntPtr.Zero first, since that
		/// is what PtrToECGHeader treats as no header.
		/// </summary>
		[DllImport(DllFilePath, EntryPoint = "MECGLoadMITDatabase", CallingConvention = CallingConvention.Cdecl)]
		[return: MarshalAs(UnmanagedType.I1)]
		public static extern bool LoadMITDatabase(System.IntPtr headerPtr);
		[DllImport(DllFilePath, EntryPoint = "MECGUpdateECGHeaderMappingLead", CallingConvention = CallingConvention.Cdecl)]
		public static extern void UpdateECGHeaderMappingLead(System.IntPtr headerPtr);
		/// <summary>
		/// Accepts the same kind of pointer the loader wrappers return; the ECG_HEADER those
		/// wrappers filled is a separate managed copy made by Marshal.PtrToStructure.
		/// </summary>
		[DllImport(DllFilePath, EntryPoint = "MECGFreeECGHeader", CallingConvention = CallingConvention.Cdecl)]
		public static extern void FreeECGHeader(System.IntPtr headerPtr);

		// // American Heart Association
		[DllImport(DllFilePath, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
		private static extern System.IntPtr MECGLoadDatabaseAHA(string filePath);

		// // Common Standards for Quantitative Electrocardiography
		[DllImport(DllFilePath, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
		private static extern System.IntPtr MECGLoadDatabaseCSE(string filePath);

		// // MivoZa format
		[DllImport(DllFilePath, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
		private static extern System.IntPtr MECGLoadDatabaseMivoZa(string filePath);
		#endregion

		/// <summary>
		/// No EntryPoint is given, so the method name itself must match the exported symbol
		/// exactly; the two enum arguments cross as their underlying integer values, and with no
		/// strings no CharSet is needed.
		/// </summary>
		[DllImport(DllFilePath, CallingConvention = CallingConvention.Cdecl)]
		private static extern System.IntPtr MECGLoadDatabaseCTS_CSE(CTSCSE_Database database, CTSCSE_Noise noise);

		/// <summary>
		/// The type crosses as the enum's underlying integer; frequency and amplitude go through as
		/// doubles.
		/// </summary>
		[DllImport(DllFilePath, EntryPoint = "MECGLoadWaveform", CallingConvention = CallingConvention.Cdecl)]
		[return: MarshalAs(UnmanagedType.I1)]
		public static extern bool LoadWaveform(WaveformType type, double frequency, double amplitude);
		[DllImport(DllFilePath, EntryPoint = "MECGLoadWaveformCalibrationMode", CallingConvention = CallingConvention.Cdecl)]
		[return: MarshalAs(UnmanagedType.I1)]
		public static extern bool LoadWaveformCalibrationMode(double frequency, double amplitude);
		/// <summary>
		/// Takes no parameters, so any frequency or amplitude it uses is chosen on the native side.
		/// </summary>
		[DllImport(DllFilePath, EntryPoint = "MECGLoadWaveformAutoCalibrationMode", CallingConvention = CallingConvention.Cdecl)]
		[return: MarshalAs(UnmanagedType.I1)]
		public static extern bool LoadWaveformAutoCalibrationMode();
		/// <summary>
		/// Same shape as LoadWaveformTrianglePulse: an integer pulse width plus double frequency
		/// and amplitude.
		/// </summary>
		[DllImport(DllFilePath, EntryPoint = "MECGLoadWaveformRectanglePulse", CallingConvention = CallingConvention.Cdecl)]
		[return: MarshalAs(UnmanagedType.I1)]
		public static extern bool LoadWaveformRectanglePulse(int pulseWidth, double frequency, double amplitude);
		[DllImport(DllFilePath, EntryPoint = "MECGLoadWaveformTrianglePulse", CallingConvention = CallingConvention.Cdecl)]
		[return: MarshalAs(UnmanagedType.I1)]
		public static extern bool LoadWaveformTrianglePulse(int pulseWidth, double frequency, double amplitude);


		/// <summary>
		/// The callback delegate is turned into a function pointer for this call, so it must stay
		/// referenced while native code may still invoke it.
		/// </summary>
		[DllImport(DllFilePath, EntryPoint = "MECGGetWaveformSignal", CallingConvention = CallingConvention.Cdecl)]
		[return: MarshalAs(UnmanagedType.I1)]
		public static extern bool GetWaveformSignal(int start, int duration, OutputSignalCallback outputSignalCB);

		/// <summary>
		/// Enables continuously outputting
		/// </summary>
		/// <param name="loop">TRUE to enables losting ouput, FALSE disable loop</param>
		/// <returns>TRUE if success</returns>
		[DllImport(DllFilePath, EntryPoint = "MECGEnableLoop", CallingConvention = CallingConvention.Cdecl)]
		[return: MarshalAs(UnmanagedType.I1)]
		public static extern bool EnableLoop(bool loop);

		/// <summary>
		/// Controls the generated waveform to output noise
		/// </summary>
		/// <param name="enable">TRUE to enable noise output, FALSE to disable</param>
		/// <returns>TRUE if success. FALSE no ECG loaded yet</returns>
		[DllImport(DllFilePath, EntryPoint = "MECGEnableNoise", CallingConvention = CallingConvention.Cdecl)]
		[return: MarshalAs(UnmanagedType.I1)]
		public static extern bool EnableNoise(bool enable);

		/// <summary>
		/// Takes two callbacks at once; both delegates need to stay referenced while native code
		/// may still call them, since only the function pointers reach the native side.
		/// </summary>
		[DllImport(DllFilePath, EntryPoint = "MECGOutputWaveform", CallingConvention = CallingConvention.Cdecl)]
		[return: MarshalAs(UnmanagedType.I1)]
		public static extern bool OutputWaveform(int startPosition, OutputSignalExCallback outputSignalCB, OutputDelayCallback outputDelayCB);

		/// <summary>
		/// Emergency interrupts the output sequence
		/// </summary>
		/// <returns>TRUE if success</returns>
		[DllImport(DllFilePath, EntryPoint = "MECGStopOutput", CallingConvention = CallingConvention.Cdecl)]
		[return: MarshalAs(UnmanagedType.I1)]
		public static extern bool StopOutput();

		/// <summary>
		/// Returns the version packed into a single unsigned 32-bit value; how it splits into parts
		/// is not defined here.
		/// </summary>
		[DllImport(DllFilePath, EntryPoint = "MECGGetVersion", CallingConvention = CallingConvention.Cdecl)]
		public static extern uint GetVersion();
		#endregion

		#region ISP api
		/// <summary>
		/// CharSet.Ansi converts the path to a narrow string; mainVer and subVer are passed by
		/// reference so the native side can write two version numbers back into the caller's
		/// variables.
		/// </summary>
		[DllImport(DllFilePath, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
		public static extern int ISPLoadBinFile(string file, ref int mainVer, ref int subVer);

		/// <summary>
		/// Takes a raw pointer instead of a delegate, so a callback has to be converted by the
		/// caller, for example with Marshal.GetFunctionPointerForDelegate, and that delegate kept
		/// alive while the burn runs.
		/// </summary>
		[DllImport(DllFilePath, CallingConvention = CallingConvention.Cdecl)]
		public static extern int ISPBurnBinFile(System.IntPtr cb);
		#endregion

		/// <summary>
		/// Byte arrays are blittable, so they are pinned for the call and native writes to outData
		/// land directly in the managed array; inSize and outSize should not exceed the lengths of
		/// the arrays they describe.
		/// </summary>
		[DllImport(DllFilePath, EntryPoint = "MECGSendCommand", CallingConvention = CallingConvention.Cdecl)]
		public static extern bool SendCommand(byte[] inData, int inSize, byte[] outData, int outSize);

		#region FECG Waveform Loader
		/// <summary>
		/// Private like the other path-based loaders; callers use LoadDatabaseFECG, which also
		/// fills the managed header.
		/// </summary>
		[DllImport(DllFilePath, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
		private static extern System.IntPtr MECGLoadDatabaseFECG(string filePath);
		#endregion

		#region EEG Waveform Loader
		/// <summary>
		/// No EntryPoint is set, so this method name must match the exported symbol.
		/// </summary>
		[DllImport(DllFilePath, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
		private static extern System.IntPtr MECGLoadDatabaseEEG(string filePath);
		#endregion

		#region DAC Compensation

		/// <summary>
		/// Starts the DAC compensation procedure.
		/// </summary>
		/// <param name="cb">Provide a delegate to received processing status</param>
		[DllImport(DllFilePath, EntryPoint = "MECGStartDACCompensation", CallingConvention = CallingConvention.Cdecl)]
		public static extern bool StartDACCompensation(DACCallback cb);
		#endregion


		#region NOISE_WAVE loader
		/// <summary>
		/// Load QRSn-TP noise test waveforms
		/// </summary>
		/// <param name="signalPathName">File path of the signal</param>
		/// <param name="noisePathName">File path of noise file(s), multi files could be seperated with semicolon ';'</param>
		/// <param name="snr">Dividor of signal amplitude</param>
		/// <returns>An ECG_HEADER pointer</returns>
		[DllImport(DllFilePath, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
		private static extern System.IntPtr MECGLoadDatabaseNoiseTest(string signalPathName, string noisePathName, int snr);

		/// <summary>
		/// Void return, so no success signal comes back; the path is marshaled as an ANSI string.
		/// </summary>
		[DllImport(DllFilePath, EntryPoint = "MECGNoiseTestSetSignal", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
		public static extern void NoiseTestSetSignal(string signalPathName);

		/// <summary>
		/// The snr here is a double, while LoadDatabaseNoiseTest takes an int for its snr argument.
		/// </summary>
		[DllImport(DllFilePath, EntryPoint = "MECGNoiseTestAddNoise", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
		public static extern void NoiseTestAddNoise(string noisePathName, double snr);

		/// <summary>
		/// Takes no arguments and returns nothing, so the CharSet setting has no effect; any state
		/// it clears lives in the native library.
		/// </summary>
		[DllImport(DllFilePath, EntryPoint = "MECGNoiseTestResetNoise", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
		public static extern void NoiseTestResetNoise();

		/// <summary>
		/// Takes no arguments, so the header it returns is built from state held inside the native
		/// library, such as what the NoiseTest setters above configure, rather than from anything
		/// passed here.
		/// </summary>
		[DllImport(DllFilePath, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
		private static extern System.IntPtr MECGNoiseTestLoadDatabase();
		#endregion

		#region Helper functions
		/// <summary>
		/// Copies a native header into the caller's struct. For IntPtr.Zero it does nothing and
		/// leaves the caller's header as it was, so callers tell success from failure by the
		/// returned pointer, not by the header.
		/// </summary>
		private static void PtrToECGHeader(System.IntPtr ptr, ref ECG_HEADER header)
		{
			if (ptr != System.IntPtr.Zero)
			{
				// PtrToStructure copies only the fixed part; the Signal array is then replaced
				// with entries read one by one, because their count comes from NumberOfSignals and
				// is known only after this copy.
				header = (ECG_HEADER)Marshal.PtrToStructure(ptr, typeof(ECG_HEADER));

				// Parsing all channel signal
				header.Signal = new ECG_SIGNAL[header.NumberOfSignals];
				for (int n = 0; n < header.NumberOfSignals; n++)
				{
					// Address of entry n is base + offset of Signal + n * entry size. With offset
					// 44 and size 20, entry 2 sits at ptr + 84. This holds only if the managed
					// layouts match the native ones exactly.
					header.Signal[n] = (ECG_SIGNAL)Marshal.PtrToStructure(ptr + (int)Marshal.OffsetOf(typeof(ECG_HEADER), "Signal")
						+ Marshal.SizeOf(typeof(ECG_SIGNAL)) * n, typeof(ECG_SIGNAL));
				}
			}
		}
		#endregion

		/// <summary>
		/// Returns the native pointer unchanged, so the caller gets both the handle for
		/// pointer-taking imports and the managed copy in header; each loader below repeats the
		/// same three steps.
		/// </summary>
		public static System.IntPtr LoadMITHeader(string filePath, ref ECG_HEADER header)
		{
			System.IntPtr ptr = MECGLoadMITHeader(filePath);
			PtrToECGHeader(ptr, ref header);
			return ptr;
		}

		public static System.IntPtr LoadDatabaseAHA(string filePath, ref ECG_HEADER header)
		{
			System.IntPtr ptr = MECGLoadDatabaseAHA(filePath);
			PtrToECGHeader(ptr, ref header);
			return ptr;
		}

		// // Common Standards for Quantitative Electrocardiography
		public static System.IntPtr LoadDatabaseCSE(string filePath, ref ECG_HEADER header)
		{
			System.IntPtr ptr = MECGLoadDatabaseCSE(filePath);
			PtrToECGHeader(ptr, ref header);
			return ptr;
		}

		// // MivoZa format
		public static System.IntPtr LoadDatabaseMivoZa(string filePath, ref ECG_HEADER header)
		{
			System.IntPtr ptr = MECGLoadDatabaseMivoZa(filePath);
			PtrToECGHeader(ptr, ref header);
			return ptr;
		}

		// // Common Standards for Testing of Electrocardiographs
		public static System.IntPtr LoadDatabaseCTS_CSE(CTSCSE_Database database, CTSCSE_Noise noise, ref ECG_HEADER header)
		{
			// Takes two enums instead of a file path; they go straight through to the native
			// loader.
			System.IntPtr ptr = MECGLoadDatabaseCTS_CSE(database, noise);
			PtrToECGHeader(ptr, ref header);
			return ptr;
		}

		// // FECG
		public static System.IntPtr LoadDatabaseFECG(string filePath, ref ECG_HEADER header)
		{
			System.IntPtr ptr = MECGLoadDatabaseFECG(filePath);
			PtrToECGHeader(ptr, ref header);
			return ptr;
		}

		// // EEG
		public static System.IntPtr LoadDatabaseEEG(string filePath, ref ECG_HEADER header)
		{
			System.IntPtr ptr = MECGLoadDatabaseEEG(filePath);
			PtrToECGHeader(ptr, ref header);
			return ptr;
		}

		/// <summary>
		/// Load QRSn-TP noise test waveforms
		/// </summary>
		/// <param name="signalPathName">File path of the signal</param>
		/// <param name="noisePathName">File path of noise file(s), multi files could be seperated with semicolon ';'</param>
		/// <param name="snr">Dividor of signal amplitude</param>
		/// <param name="header">Returns the loaded header with signal information</param>
		/// <returns>An ECG_HEADER pointer</returns>
		public static System.IntPtr LoadDatabaseNoiseTest(string signalPathName, string noisePathName, int snr, ref ECG_HEADER header)
		{
			System.IntPtr ptr = MECGLoadDatabaseNoiseTest(signalPathName, noisePathName, snr);
			PtrToECGHeader(ptr, ref header);
			return ptr;
		}

		/// <summary>
		/// Wraps the argument-free native loader the same way, giving a managed header for whatever
		/// the native noise-test state holds.
		/// </summary>
		public static System.IntPtr NoiseTestLoadDatabase(ref ECG_HEADER header)
		{
			System.IntPtr ptr = MECGNoiseTestLoadDatabase();
			PtrToECGHeader(ptr, ref header);
			return ptr;
		}
	}
}
