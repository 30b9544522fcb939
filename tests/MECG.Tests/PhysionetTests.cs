/*
 * Runs the load window's PhysioNet downloads against a mirror on this machine. The constructor
 * writes seven two-lead records and keeps their header and data bytes in a map keyed by URL path.
 * It then points the PhysionetMirrors setting at the listener and opens the load window on the
 * database the tests use. Serve answers requests from that same map on a background thread, so
 * removing an entry makes the mirror answer 404 for that file. Dispose closes the listener, which
 * ends Serve.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Multichannel_ECG.Properties;
using Xunit;

namespace MECG.Tests
{
    /// <summary>
    /// Downloads from a PhysioNet mirror on this machine: an HttpListener on 127.0.0.1 serving the
    /// records that the test writes.
    /// </summary>
    public class PhysionetTests : FormTest
    {
        /// <summary>
        /// Record names in the order the load window is expected to list them; the failure test
        /// relies on 14157 coming after 14149.
        /// </summary>
        private static readonly string[] ltdbRecords = { "14046", "14134", "14149", "14157", "14172", "14184", "15814" };
        private readonly Dictionary<string, byte[]> files = new Dictionary<string, byte[]>();
        private readonly HttpListener listener = new HttpListener();
        private readonly ECGFileLoadForm form;

        public PhysionetTests()
        {
            // Port 0 makes the system pick a free loopback port, and the socket is stopped at once
            // so the HttpListener can bind that port.
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            string mirror = "http://127.0.0.1:" + ((IPEndPoint)free.LocalEndpoint).Port + "/";
            free.Stop();
            listener.Prefixes.Add(mirror);
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
            Settings.Default["PhysionetMirrors"] = mirror;

            // The mirror's records, written here and moved into the served files.
            string remote = Directory.CreateDirectory(PathOf("remote")).FullName;
            foreach (string record in ltdbRecords)
            {
                // Each record has 256 samples per lead at 128 per second, so two seconds, with
                // leads held at 200 and -100.
                Write212(remote, record, 128, new[] { "MLII", "V1" }, new[] { Samples(256, n => 200), Samples(256, n => -100) });
                files["/ltdb/1.0.0/" + record + ".hea"] = File.ReadAllBytes(Path.Combine(remote, record + ".hea"));
                files["/ltdb/1.0.0/" + record + ".dat"] = File.ReadAllBytes(Path.Combine(remote, record + ".dat"));
            }
            form = new ECGFileLoadForm();
            form.Show();
            // Selecting this entry fills the record list, which the first test compares with
            // ltdbRecords.
            Find<ListBox>(form, "listPhysioNetDatabase").SelectedIndex = 6;
        }

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    // GetContext blocks until a request arrives and throws once the listener is
                    // closed, which ends the loop.
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                byte[] body;
                if (files.TryGetValue(context.Request.Url.AbsolutePath, out body))
                {
                    // The length is set for any method, so a HEAD request learns the size while
                    // only GET receives the body.
                    context.Response.ContentLength64 = body.Length;
                    if (context.Request.HttpMethod == "GET")
                        context.Response.OutputStream.Write(body, 0, body.Length);
                }
                else
                {
                    context.Response.StatusCode = 404;
                }
                context.Response.Close();
            }
        }

        private static string Local(string file)
        {
            return @"c:\Physionet\test\" + file;
        }

        [Fact]
        public void DownloadAllFetchesTheDatabaseThenDownloadReadLoadsARecordFromDisk()
        {
            Assert.Equal(ltdbRecords, Find<ListBox>(form, "listPhysioNetRecordName").Items.Cast<string>());
            // The header of 14134 goes to disk and leaves the mirror, so Download All has to use
            // the local copy, which the log then reports.
            File.WriteAllBytes(Local("14134.hea"), files["/ltdb/1.0.0/14134.hea"]);
            files.Remove("/ltdb/1.0.0/14134.hea");

            Find<ListBox>(form, "listPhysioNetRecordName").SelectedItem = "14157";
            // As under a debugger on Windows: a control touched from the worker throws.
            Control.CheckForIllegalCrossThreadCalls = true;
            Click(form, "btnDownloadAllRecord");
            // Download All runs on a worker, so the test waits until the log reports completion
            // and the Download button is enabled again.
            WaitFor(() => Log(form).Contains("download all completed") && Find<Button>(form, "btnPhysioNetDownload").Enabled);
            Assert.Contains("Header file already found on local PC", Log(form));
            foreach (string record in ltdbRecords)
                Assert.Equal(files["/ltdb/1.0.0/" + record + ".dat"], File.ReadAllBytes(Local(record + ".dat")));

            // Download of the selected 14157 finds the data file that Download All already saved.
            Click(form, "btnPhysioNetDownload");
            Assert.Contains("Data file already found on local PC", Log(form));
            Assert.Equal("14157", Main.ECGFileName);
            Click(form, "btnAcceptLead");
            Assert.True(Main.ECGDataReady);
            Click(Main, "btnSignalGraph");
            Assert.Equal(1.0, Graph(OpenForm<SignalGraphForm>(), "Lead II")[0].Y);
        }

        [Fact]
        public void DownloadAllStopsAtARecordTheMirrorLacks()
        {
            // Without 14149.dat the run fails after that record's header is saved and before
            // 14157, the next record, is fetched.
            files.Remove("/ltdb/1.0.0/14149.dat");

            Click(form, "btnDownloadAllRecord");
            WaitFor(() => Log(form).Contains("Downloading failed") && Find<Button>(form, "btnDownloadAllRecord").Enabled);
            Assert.DoesNotContain("download all completed", Log(form));
            Assert.True(File.Exists(Local("14149.hea")));
            Assert.False(File.Exists(Local("14149.dat")));
            Assert.False(File.Exists(Local("14157.hea")));

            // A mirror that is no URI fails as a transfer starts; the window unlocks all the same.
            Settings.Default["PhysionetMirrors"] = "notaurl/";
            Click(form, "btnDownloadAllRecord");
            WaitFor(() => Log(form).Contains("Invalid URI") && Find<Button>(form, "btnDownloadAllRecord").Enabled);
            Assert.DoesNotContain("download all completed", Log(form));
        }

        public override void Dispose()
        {
            listener.Close();
            // The flag is static, so it is reset here to keep other tests from inheriting it.
            Control.CheckForIllegalCrossThreadCalls = false;
            base.Dispose();
        }
    }
}
