/*
 * Static helpers shared across the program: they find a free local TCP port for an HTTP server and
 * for a socket and cache each choice in a static string, build the localhost URL and the Access
 * connection string from the current working directory, and report whether security checks are
 * skipped. GetOpenPort must run before http_port or http_start_location, because converting the
 * still-empty port_str throws. Skipping is granted by a marker file in the working folder with
 * exact contents, or by two trial flags held on another class.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Text.RegularExpressions;

namespace MECG
{
    class general
    {
        /// <summary>
        /// Cached HTTP port, empty until GetOpenPort stores a result.
        /// </summary>
        public static string port_str = "";
        public static string port_str_socket = "";

        public static string GetOpenPort(int PortStartIndex, int PortEndIndex)
        {
            // A cached positive port is returned as is, so later calls with a different range
            // still get the first port found.
            if (IsNumeric(port_str) && Convert.ToInt32(port_str) > 0)
            {
                return port_str;
            }

            // Only ports with an active TCP listener count as used; the first other port in
            // [PortStartIndex, PortEndIndex) is taken, e.g. range 8000 to 8010 with 8000 listening
            // gives 8001.
            var properties = IPGlobalProperties.GetIPGlobalProperties();
            var tcpEndPoints = properties.GetActiveTcpListeners();
            var usedPorts = tcpEndPoints.Select(p => p.Port).ToList();
            int port = 0;
            for (int i = PortStartIndex; i < PortEndIndex; i++)
            {
                if (!usedPorts.Contains(i))
                {
                    port = i;
                    break;
                }
            }
            // If every port in the range is in use, "0" is cached, which the guard above treats as
            // unset, so the next call scans again.
            port_str = port.ToString();
            return port.ToString();
        }

        public static string GetOpenPortSocket(int PortStartIndex, int PortEndIndex)
        {
            // Same caching as GetOpenPort but in its own field, so with overlapping ranges and
            // nothing bound in between, both can return the same port.
            if (IsNumeric(port_str_socket))
            {
                if (Convert.ToInt32(port_str_socket) > 0)
                {
                    return port_str_socket;
                }
            }

            var properties = IPGlobalProperties.GetIPGlobalProperties();
            var tcpEndPoints = properties.GetActiveTcpListeners();
            var usedPorts = tcpEndPoints.Select(p => p.Port).ToList();
            int port = 0;
            for (int i = PortStartIndex; i < PortEndIndex; i++)
            {
                if (!usedPorts.Contains(i))
                {
                    port = i;
                    break;
                }
            }
            port_str_socket = port.ToString();
            return port.ToString();
        }

        public static int http_port()
        {
            // Throws FormatException while port_str is empty.
            return Convert.ToInt32(port_str);
        }
        public static string http_start_location()
        {
            return "http://localhost:" + http_port().ToString() + "/";
        }
        public static string torvoVikMicro_SystemVariable_null_string()
        {
            return "tsetdguhe579$$$torvoVikNullstring03948593jdfk";
        }
        public static string db_location()
        {
            return "Driver={Microsoft Access Driver (*.mdb)};Dbq=" + System.IO.Directory.GetCurrentDirectory().ToString() + "\\\\MECG.mdb; providerName=System.Data.Oledb; UID=Admin;PWD=DB_PASSWORD_PLACEHOLDER";
        }
        public static string get_current_running_folder()
        {
            return System.IO.Directory.GetCurrentDirectory().ToString();
        }
        public static string db_type()
        {
            return "ACCESS";
        }
        public static bool IsNumeric(string value)
        {
            // Blank input is rejected here because the pattern below, with every part optional,
            // also matches an empty string.
            if (value.Trim() == "")
                return false;
            // Accepts an optional sign, digits and at most one dot, e.g. "+12", "3.5" or ".".
            return Regex.IsMatch(value, @"^[+-]?\d*[.]?\d*$");
        }
        public static string get_current_language_code_for_db()
        {
            return "en-US";
        }
        public static string ReadFile(String path)
        {
            System.IO.StreamReader file = System.IO.File.OpenText(path);
            string result = file.ReadToEnd();
            file.Close();
            return result;
        }
        public static bool torvoVik_ingore_security()
        {
            string torvoVikIgnoreMECGDeviceCheck_path = System.IO.Directory.GetCurrentDirectory().ToString() + "\\\\torvoVikIgnoreDevice.txt";
            if (System.IO.File.Exists(torvoVikIgnoreMECGDeviceCheck_path))
            {
                // The comparison is exact, so a trailing newline or space in the file makes it
                // fail.
                if (ReadFile(torvoVikIgnoreMECGDeviceCheck_path) == "torvoVikMicroIgnoreMECGDeviceCheck")
                {
                    return true;
                }
            }
            return false;
        }

        public static bool trial_version_ingore_security()
        {
            if (MECG.general.torvoVik_ingore_security())
            {
                return true;
            }

            // Both trial flags must be true together.
            if (MECG.CTS_CSE_HoldingCurrentSelectedValue.if_trial_version && MECG.CTS_CSE_HoldingCurrentSelectedValue.if_pass_trial_version_verifaction)
            {
                return true;
            }

            return false;
        }
    }
}
