/*
 * Starts the application in one of two modes. With any command-line arguments it attaches to the
 * parent console, parses a single dev-id verb, computes a device ID from the serial number and
 * hardware version, prints it, copies it to the clipboard, and exits with a status code. With none
 * it refuses to start if another copy of the same executable is running, and otherwise opens
 * MainForm. Static helpers show message boxes on the UI thread, read assembly attributes, and
 * compare the time TimeCheckLib reports against a fixed cutoff.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.Reflection;
using CommandLine;
using Win32Ex;     

namespace MECG
{
	[Verb("dev-id", HelpText = "Get Device ID")]
	class DevIdOptions
	{
		/// <summary>
		/// The value must be exactly 14 characters; CmdLineGetDeviceId rejects any other length.
		/// </summary>
		[Option('s', "sn", Required = true, HelpText = "Serial Number; WxxGGMH-yynnnn")]
		public string SerialNumber { get; set; }

		[Option('h', "hw", Required = true, HelpText = "Hardware Version")]
		public string HardwareVersion { get; set; }
	}
	static class Program
	{
		/// <summary>
		/// 應用程式的主要進入點。
		/// </summary>
		[STAThread]
		static void Main(string[] args)
		{
			if (args.Length > 0)
			{
				// A WinForms process has no console of its own; attaching to the parent's lets
				// Console.WriteLine reach the shell that launched it.
				WindowAPI.AttachConsole(WindowAPI.ATTACH_PARENT_PROCESS);
				var result = CommandLine.Parser.Default.ParseArguments<DevIdOptions>(args);

				// The mapped result is the process exit code: 0 on success, else an error.
				Environment.ExitCode = result.MapResult(
					   (DevIdOptions o) => CmdLineGetDeviceId(o),
						error => 1);
				return;
			}

			// Check if there is another one running
			if (AnotherInstanceExists())
			{
				MessageBox.Show("You cannot run more than one instance of this application.",
				"Only one instance allowed to run", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				
				return;
			}
			
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			Application.Run(new MainForm());
		}
		/// <summary>
		/// Counts only processes with the same name, the same executable path and a different Id,
		/// so a copy started from another folder is not treated as a duplicate.
		/// </summary>
		public static bool AnotherInstanceExists()
		{
			Process currentProcess = Process.GetCurrentProcess();
			foreach (var process in Process.GetProcessesByName(currentProcess.ProcessName))
			{
				// Reading MainModule of another process throws when access is denied, such as
				// across bitness or for elevated processes; such a process cannot be matched and
				// is skipped.
				try
				{
					if ((process.MainModule.FileName == currentProcess.MainModule.FileName)
				 && (process.Id != currentProcess.Id))
						return true;
				}
				catch (System.ComponentModel.Win32Exception)
				{
				}
			}
			return false;
		}
		private delegate DialogResult ShowMessageBoxCallback(Control syncCtrl, string text, string caption, 
			MessageBoxButtons buttons, MessageBoxIcon icon);
		public static DialogResult ShowMessageBox(Control syncCtrl, string text, string caption, 
			MessageBoxButtons buttons, MessageBoxIcon icon)
		{
			// Off the UI thread, the call is re-sent through Invoke onto syncCtrl's thread, which
			// blocks until the box is closed; the re-entered call then takes the direct path.
			if (syncCtrl.InvokeRequired)
			{
				ShowMessageBoxCallback cb = ShowMessageBox;
				return (DialogResult)syncCtrl.Invoke(cb, syncCtrl, text, caption, buttons, icon);
			}

			if (string.IsNullOrEmpty(caption))
			{
				caption = "MivoZa MECG";
			}

			return MessageBox.Show(text, caption, buttons, icon);
		}
    
		/// <summary>
		/// False when the reported time is 0xFFFFFFFF, which this code treats as failure, or when
		/// the time has reached the cutoff; true only before it.
		/// </summary>
		public static bool TimeCheck
		{
			get
			{
				uint timeNow = TimeCheckLib.GetUTCTimeFromNTPServer();
				if (timeNow == 0xFFFFFFFF)
					return false;
				uint expireTime = TimeCheckLib.ConvertToUTCTime(2018, 04, 01, 00, 00, 00);
				if (timeNow < expireTime)
					return true;
				return false;
			}
		}

		public static string AssemblyTitleName
		{
			get
			{
				object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyTitleAttribute), false);
				if (attributes.Length == 0)
				{
					return "";
				}
				return ((AssemblyTitleAttribute)attributes[0]).Title;
			}
		}

		public static string AssemblyProductName
		{
			get
			{
				object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyProductAttribute), false);
				if (attributes.Length == 0)
				{
					return "";
				}
				return ((AssemblyProductAttribute)attributes[0]).Product;
			}
		}

		public static string AssemblyFileVersion
		{
			get
			{
				object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyFileVersionAttribute), false);
				if (attributes.Length == 0)
				{
					return "";
				}
				return ((AssemblyFileVersionAttribute)attributes[0]).Version;
			}
		}

		/// <summary>
		/// Exit codes are -1 for a serial number of the wrong length, 0 on success, and 1 from
		/// MapResult when parsing fails.
		/// </summary>
		static int CmdLineGetDeviceId(DevIdOptions options)
		{
			if (options.SerialNumber.Length != 14)
			{
				Console.WriteLine("Error: incorrect serial number format");
				return -1;
			}

			string hash = AssistantLicence.GetDeviceID(options.SerialNumber, options.HardwareVersion);

			// Clipboard access needs an STA thread, which the STAThread attribute on Main
			// provides.
			Clipboard.SetText(hash);
			Console.WriteLine(hash);
			return 0;
		}

	}
}
