/*
 * Gives each test a new temp folder as its current directory and a shown main window, and offers
 * helpers that find controls by name, pump the message loop until a condition holds, close the
 * modal dialogs an action opens while recording their texts, and read the points drawn for a lead.
 * It also writes synthetic PhysioNet format 212 records and raw 16-bit sample files for tests to
 * load. Dispose closes every open form, whoever opened it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using ZedGraph;

// The forms share MainForm.Instance and the native library's one loaded waveform.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MECG.Tests
{
    /// <summary>
    /// Each test runs in a new empty current folder, where the program keeps its PhysioNet
    /// downloads, with a new main window shown; it closes every window that it opened.
    /// </summary>
    public abstract class FormTest : IDisposable
    {
        protected readonly string Folder;
        protected readonly MainForm Main;

        protected FormTest()
        {
            // Installs the Windows Forms context on the test thread, so work posted to it runs in
            // this thread's message loop, which WaitFor and modal dialogs pump.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            // The "N" format gives 32 hex digits without hyphens, so each test gets its own
            // folder.
            Folder = Path.Combine(Path.GetTempPath(), "mecg-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);
            Environment.CurrentDirectory = Folder;
            Main = new MainForm();
            Main.Show();
        }

        public virtual void Dispose()
        {
            // Closes the newest form first; the array is a snapshot because closing a form removes
            // it from OpenForms during the loop.
            foreach (Form form in Application.OpenForms.Cast<Form>().Reverse().ToArray())
            {
                form.Close();
                form.Dispose();
            }
            // Moves the current directory out of the test folder.
            Environment.CurrentDirectory = Path.GetTempPath();
        }

        protected string PathOf(string name)
        {
            return Path.Combine(Folder, name);
        }

        protected static T Find<T>(Control parent, string name) where T : Control
        {
            // Searches all descendants; throws when no control has the name, and the cast throws
            // when the control is of another type.
            return (T)parent.Controls.Find(name, true)[0];
        }

        protected static void Click(Control parent, string button)
        {
            Find<Button>(parent, button).PerformClick();
        }

        protected static T OpenForm<T>() where T : Form
        {
            // Throws unless exactly one undisposed form of type T is open.
            return Application.OpenForms.OfType<T>().Single(form => !form.IsDisposed);
        }

        protected static string Log(ECGFileLoadForm form)
        {
            return Find<TextBox>(form, "LoadMessage").Text;
        }

        protected static void WaitFor(Func<bool> condition)
        {
            Stopwatch watch = Stopwatch.StartNew();
            // Polls about every 10 ms, pumping messages so forms can progress, and gives up with
            // TimeoutException after 30 seconds.
            while (!condition())
            {
                if (watch.Elapsed.TotalSeconds > 30)
                    throw new TimeoutException();
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Runs action, closing each modal window that it opens; returns their captions and texts.
        /// </summary>
        protected static List<string> CloseDialogs(Action action)
        {
            List<string> dialogs = new List<string>();
            // A Forms timer ticks through the message loop, so it still fires inside the modal
            // loop of a dialog that action shows, every 100 ms.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 100;
            timer.Tick += delegate
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToArray())
                {
                    // A form with a private msgbox_text field gives that field's value; any other
                    // gives its top-level controls' texts, one per line.
                    FieldInfo message = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    string text = message != null ? (string)message.GetValue(form) : string.Join("\n", form.Controls.Cast<Control>().Select(c => c.Text));
                    dialogs.Add(form.Text + ": " + text);
                    form.Close();
                }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                // Disposing stops the timer even when action throws.
                timer.Dispose();
            }
            return dialogs;
        }

        /// <summary>
        /// The points that the graph window draws for the lead.
        /// </summary>
        protected static PointPairList Graph(SignalGraphForm graphForm, string lead)
        {
            Find<ComboBox>(graphForm, "comboLead").SelectedItem = lead;
            // The plot is taken to be the first control in panelGraph, and the lead's points its
            // first curve.
            ZedGraphControl graph = (ZedGraphControl)Find<Panel>(graphForm, "panelGraph").Controls[0];
            return (PointPairList)graph.GraphPane.CurveList[0].Points;
        }

        /// <summary>
        /// Drops the loaded waveform: every load does first, and this one then fails.
        /// </summary>
        protected void DropWaveform()
        {
            // One signal at 250 Hz, 10 samples, in format 80 from none.dat, which is never
            // written, so the load fails.
            File.WriteAllText(PathOf("none.hea"), "none 1 250 10\nnone.dat 80 200 8 0 0 0 0 I\n");
            using (ECGFileLoadForm form = new ECGFileLoadForm())
            {
                Assert.False(form.LoadPhysionet(PathOf("none.hea")));
            }
            Assert.False(Main.ECGDataReady);
        }

        /// <summary>
        /// A PhysioNet record in format 212, its signals interleaved in one file, gain 200 and ADC
        /// zero 0: a sample of 200 is 1 mV.
        /// </summary>
        public static void Write212(string folder, string name, int frequency, string[] descriptions, int[][] signals)
        {
            StringBuilder header = new StringBuilder();
            // Record line: name, signal count, sampling frequency, then samples per signal, taken
            // from the first signal.
            header.AppendFormat("{0} {1} {2} {3}\n", name, signals.Length, frequency, signals[0].Length);
            foreach (string description in descriptions)
                header.AppendFormat("{0}.dat 212 200 12 0 0 0 0 {1}\n", name, description);
            File.WriteAllText(Path.Combine(folder, name + ".hea"), header.ToString());

            List<int> stream = new List<int>();
            for (int n = 0; n < signals[0].Length; n++)
                foreach (int[] signal in signals)
                    stream.Add(signal[n] & 0xFFF);
            // Pads an odd count with a zero so every sample has a partner for the three-byte
            // packing.
            if (stream.Count % 2 == 1)
                stream.Add(0);
            List<byte> data = new List<byte>();
            for (int k = 0; k < stream.Count; k += 2)
            {
                // Two samples take three bytes: low byte of the first, both high nibbles, low byte
                // of the second; 0x123 and 0x456 give 0x23, 0x41, 0x56.
                data.Add((byte)stream[k]);
                data.Add((byte)(((stream[k] >> 8) & 0x0F) | ((stream[k + 1] >> 4) & 0xF0)));
                data.Add((byte)stream[k + 1]);
            }
            File.WriteAllBytes(Path.Combine(folder, name + ".dat"), data.ToArray());
        }

        /// <summary>
        /// Interleaved little-endian 16-bit samples, as format 16, AHA *.ecg and CSE *.dcd hold them.
        /// </summary>
        public static void Write16(string path, params int[][] signals)
        {
            using (BinaryWriter writer = new BinaryWriter(File.Create(path)))
            {
                for (int n = 0; n < signals[0].Length; n++)
                    foreach (int[] signal in signals)
                        writer.Write((short)signal[n]);
            }
        }

        public static int[] Samples(int count, Func<int, int> value)
        {
            // Applies value to each index 0 to count-1, for example n => n * 10 gives 0, 10, 20.
            return Enumerable.Range(0, count).Select(value).ToArray();
        }
    }
}
