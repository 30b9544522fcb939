using System;
using System.Linq;
using System.IO;
using System.Reflection;
using System.Security.Permissions;
using System.Net.NetworkInformation;

namespace MECG
{
    public class Utils
    {
        public static string PhysionetRepos
        {
            get
            {
                return "c:\\Physionet\\test";
            }
        }

        /// <summary>
        /// Only trailing spaces are removed, so other padding characters stay in the result.
        /// </summary>
        public static string ToString(char[] charArray)
        {
            return new string(charArray).TrimEnd(' ');
        }

        /// <summary>
        /// Loads an embedded resource file line by line
        /// </summary>
        /// <param name="fileName">Resource name</param>
        /// <returns>The lines of the resource file</returns>
        public static string[] LoadRescFileLines(string fileName)
        {
            System.Collections.ArrayList sl = new System.Collections.ArrayList();

            // The name must be the full manifest name, namespace plus folder. A missing resource
            // yields a null stream, which makes the StreamReader constructor throw.
            StreamReader sr = new StreamReader(Assembly.GetExecutingAssembly().GetManifestResourceStream(fileName));
            while (!sr.EndOfStream)
            {
                sl.Add(sr.ReadLine());
            }
            sr.Close();

            return (string[])sl.ToArray(typeof(string));
        }

        /// <summary>
        /// Formats seconds as hours, minutes and seconds, e.g. 3725.5 gives "1h 2m 5.5 s".
        /// </summary>
        public static string TimeToText(double time)
        {
            int wholeSeconds = (int)time;

            int hours = wholeSeconds / 3600;
            int minutes = (wholeSeconds % 3600) / 60;
            return hours + "h " + minutes + "m " + (time % 60).ToString("0.0") + " s";
        }

        public static string[] GetCTSCSEDatabaseList()
        {
            return LoadRescFileLines("Multichannel_ECG.CTS_CSE_Database.CTSCYCFileList.txt");
        }

        public static string[] GetCTSCSENoiseList()
        {
            return LoadRescFileLines("Multichannel_ECG.CTS_CSE_Database.CTSN10FileList.txt");
        }

        public static long FileSize(string filePath)
        {
            FileInfo info = new FileInfo(filePath);
            return info.Length;
        }

        public static long GetDiskFreeSpace(string driveName)
        {
            DriveInfo[] s = DriveInfo.GetDrives();
            foreach (DriveInfo drive in s)
            {
                // Name must match exactly, including the trailing separator, such as "C:\\". A
                // drive that is not ready counts as not found.
                if (drive.IsReady && drive.Name == driveName)
                {
                    return drive.TotalFreeSpace;
                }
            }
            // -1 means no ready drive matched.
            return -1;

        }

        /// <summary>
        /// Compare version number. Version number should have the following format
        /// versionnumber.subversion.releaseversion.buildnumber
        /// </summary>
        /// <param name="server">Server version</param>
        /// <param name="tool">Tool version</param>
        /// <returns>
        /// 0: Server and tool version are equal
        /// -1 :server version is older than the tool
        /// 1: Server version is newer than the tool
        /// </returns>
        public static int CheckVersion(string server, string tool)
        {
            if (String.Compare(server, tool) == 0) return 0;
            string[] serVer = server.Split('.');
            string[] toolVer = tool.Split('.');

            // Versions with different segment counts always return -1, without comparing their
            // numbers.
            if (serVer.Length != toolVer.Length) return -1;

            // Segments compare numerically from left to right and the first difference decides, so
            // 1.10 is newer than 1.9. A non-numeric segment makes int.Parse throw.
            for (int i = 0; i < serVer.Length; i++)
            {
                int serVal = int.Parse(serVer[i]);
                int toolVal = int.Parse(toolVer[i]);

                if (serVal != toolVal)
                {
                    if (serVal < toolVal) return -1;
                    return 1;
                }
            }

            return 0;
        }

        /// <summary>
        /// Ping the server
        /// </summary>
        /// <param name="ip">Server ip address</param>
        /// <returns>
        /// Returns the time is milliseconds to ping the server
        /// Returns -1 if the server didn't response in 1sec
        /// </returns>
        public static long PingServer(string ip)
        {
            try
            {
                using (Ping p = new Ping())
                {
                    // The timeout is 1000 ms. Any status other than Success, or any exception,
                    // gives -1.
                    PingReply result = p.Send(ip, 1000);
                    if (result.Status == IPStatus.Success) return result.RoundtripTime;
                }
            }
            catch (Exception e)
            {
                System.Console.WriteLine("Error: " + e.Message);
            }
            return -1;
        }


    }

}
