/*
 * Checks whether a URL exists by sending an HTTP HEAD request. A 2xx status gives true; any
 * exception, such as a timeout or an error status that GetResponse throws for, gives false.
 */
using System;
using System.Net;

namespace MivoZa
{
    public class NetUtils
    {
        /// <summary>
        /// Whether the URL answers a HEAD request with success.
        /// </summary>
        public static bool RemoteFileExists(string url)
        {
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                request.Method = "HEAD";
                // In milliseconds: five seconds.
                request.Timeout = 5000;
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                {
                    return (int)response.StatusCode >= 200 && (int)response.StatusCode < 300;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
