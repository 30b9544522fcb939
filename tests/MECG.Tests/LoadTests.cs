/*
 * Writes small records in several formats into Folder, loads them through ECGFileLoadForm's public
 * methods, and checks the load log, the main window's name and duration, ECGDataReady and the
 * graph's points. PhysioNet records load in two steps: LoadPhysionet reads the header and fills
 * the lead mapping, and only AcceptLead makes the data ready. Other tests cover failed loads,
 * derived leads, the graph's start and duration controls, and the help text.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace MECG.Tests
{
    /// <summary>
    /// Local loads through the load window's public methods, as the program joins them, read back
    /// from the signal graph.
    /// </summary>
    public class LoadTests : FormTest
    {
        /// <summary>
        /// Uses the main window's button, so the graph read is the kept window that
        /// UpdateSignalGraph refreshes.
        /// </summary>
        private SignalGraphForm ShowGraph()
        {
            Click(Main, "btnSignalGraph");
            return OpenForm<SignalGraphForm>();
        }

        private ECGFileLoadForm ShowLoadForm()
        {
            ECGFileLoadForm form = new ECGFileLoadForm();
            form.Show();
            return form;
        }

        [Fact]
        public void PhysionetRecordLoadsItsSamplesOnAcceptLeads()
        {
            // I 0.5 mV, II alternating -2 and 3 mV, V1 -0.5 mV, at 360 Hz for 2 s.
            Write212(Folder, "rec212", 360, new[] { "I", "MLII", "V1" }, new[] {
                Samples(720, n => 100), Samples(720, n => n % 2 == 0 ? -400 : 600), Samples(720, n => -100) });
            DropWaveform();
            ECGFileLoadForm form = ShowLoadForm();

            Assert.True(form.LoadPhysionet(PathOf("rec212.hea")));
            Assert.Contains("Sample Rate:360", Log(form));
            Assert.Contains("Samples:    720", Log(form));
            Assert.Contains("Duration:  0h 0m 2.0 s", Log(form));
            Assert.Contains("MLII mapped to Lead II", Log(form));
            Assert.Equal(3, Find<DataGridView>(form, "LeadMapping").Rows.Count);
            Assert.Equal("rec212", Main.ECGFileName);
            // Only the header is read, so no signal is ready yet.
            Assert.False(Main.ECGDataReady);

            Assert.True(form.AcceptLead(new[] { "I", "II", "V1" }));
            Assert.True(Main.ECGDataReady);
            SignalGraphForm graph = ShowGraph();
            // At 200 units per mV, as in the comment above, -400 and 600 are -2 and 3 mV.
            Assert.Equal(new[] { -2.0, 3.0 }, Graph(graph, "Lead II").Take(2).Select(p => p.Y));
            Assert.Equal(720, Graph(graph, "Lead II").Count);
            // Lead III = II - I: -2 - 0.5 = -2.5 and 3 - 0.5 = 2.5.
            Assert.Equal(new[] { -2.5, 2.5 }, Graph(graph, "Lead III").Take(2).Select(p => p.Y));
            // aVR = -(I + II)/2: -(0.5 - 2)/2 = 0.75 and -(0.5 + 3)/2 = -1.75.
            Assert.Equal(new[] { 0.75, -1.75 }, Graph(graph, "aVR").Take(2).Select(p => p.Y));
            Assert.Equal(-0.5, Graph(graph, "V1")[0].Y);
            // Points are 1/360 s apart at 360 Hz.
            Assert.Equal(1.0 / 360, Graph(graph, "V1")[1].X, 9);
        }

        [Fact]
        public void PhysionetFormat16InOneFileASignalTakesTheAcceptedMapping()
        {
            // Baseline 5 in the gain field, not the ADC zero of 0: 5 + 100 n is n mV.
            File.WriteAllText(PathOf("rec16.hea"), "rec16 2 250 500\n" +
                "rec16a.dat 16 100(5)/mV 16 0 0 0 0 V2\n" +
                "rec16b.dat 16 100(5)/mV 16 0 0 0 0 V6\n");
            // Sample n is 5 + 100(n % 10), so with baseline 5 and gain 100 it reads n % 10 mV: 0,
            // 1, 2.
            Write16(PathOf("rec16a.dat"), Samples(500, n => 5 + 100 * (n % 10)));
            Write16(PathOf("rec16b.dat"), Samples(500, n => -195));
            ECGFileLoadForm form = ShowLoadForm();

            Assert.True(form.LoadPhysionet(PathOf("rec16.hea")));
            // The V2 signal goes to output V3 and the V6 signal to None, so outputs V2 and V6 get
            // no data.
            Assert.True(form.AcceptLead(new[] { "V3", "None" }));
            SignalGraphForm graph = ShowGraph();
            Assert.Equal(new[] { 0.0, 1.0, 2.0 }, Graph(graph, "V3").Take(3).Select(p => p.Y));
            Assert.All(Graph(graph, "V2"), p => Assert.Equal(0, p.Y));
            Assert.All(Graph(graph, "V6"), p => Assert.Equal(0, p.Y));
        }

        [Fact]
        public void UnsupportedFormatAndDuplicateLeadsLoadNothing()
        {
            File.WriteAllText(PathOf("walk.txt"), "500\nI\n0.1\n0.2\n");
            ECGFileLoadForm form = ShowLoadForm();
            Assert.True(form.LoadMivoza_TXT(PathOf("walk.txt")));
            Assert.True(Main.ECGDataReady);

            File.WriteAllText(PathOf("rec80.hea"), "rec80 1 250 10\nrec80.dat 80 200 8 0 0 0 0 I\n");
            // Format 80 is refused, and the text record loaded before is dropped as well.
            Assert.False(form.LoadPhysionet(PathOf("rec80.hea")));
            Assert.Contains("Please convert to either Format 16 or Format 212.", Log(form));
            Assert.False(Main.ECGDataReady);

            Write212(Folder, "rec212", 360, new[] { "I", "II" }, new[] { Samples(10, n => 0), Samples(10, n => 0) });
            Assert.True(form.LoadPhysionet(PathOf("rec212.hea")));
            DataGridView mapping = Find<DataGridView>(form, "LeadMapping");
            // Gives the first signal output II, which the second signal already has.
            mapping[1, 0].Value = "II";
            Click(form, "btnAcceptLead");
            Assert.Contains("Output leads must be exclusive.", Log(form));
            Assert.False(Main.ECGDataReady);
            // Stays visible so that the user can correct the mapping.
            Assert.True(Find<Button>(form, "btnAcceptLead").Visible);

            // A failed load frees the header: no success, and no Accept Leads on the old mapping.
            Assert.False(form.LoadPhysionet(PathOf("rec80.hea")));
            Assert.False(Find<Button>(form, "btnAcceptLead").Visible);
            Assert.True(form.LoadPhysionet(PathOf("rec212.hea")));
            File.WriteAllText(PathOf("bad.txt"), "500\nI II\n0.1 x\n");
            // A failed text load also hides Accept Leads after a good header.
            CloseDialogs(() => Assert.False(form.LoadMivoza_TXT(PathOf("bad.txt"))));
            Assert.False(Find<Button>(form, "btnAcceptLead").Visible);
        }

        [Fact]
        public void MivoZaTextLoadsItsLabelledColumns()
        {
            // Spaces, tabs and commas separate; aVR is derived from I and II, not read.
            File.WriteAllText(PathOf("walk.txt"), "500\nI, II\tV1 aVR\n0.1, 0.2\t0.3 9\n0.4 0.5 0.6 9\n");
            ECGFileLoadForm form = ShowLoadForm();

            // Two rows at 500 Hz last 0.004 s, shown as 0.0 s.
            Assert.True(form.LoadMivoza_TXT(PathOf("walk.txt")));
            Assert.Equal("walk", Main.ECGFileName);
            Assert.Equal("0h 0m 0.0 s", Main.Duration);
            Assert.Contains("LoadMivoza_TXT " + PathOf("walk.txt"), Find<TextBox>(Main, "txtCommandLog").Text);
            SignalGraphForm graph = ShowGraph();
            Assert.Equal(new[] { 0.3, 0.6 }, Graph(graph, "V1").Select(p => p.Y));
            // -(0.1 + 0.2)/2 = -0.15; the file's 9 is ignored.
            Assert.Equal(-0.15, Graph(graph, "aVR")[0].Y, 9);

            File.WriteAllText(PathOf("bad.txt"), "500\nI II\n0.1 x\n");
            // A second window's failed load leaves ECGDataReady false below, though the first
            // window's load succeeded.
            using (ECGFileLoadForm other = new ECGFileLoadForm())
            {
                Assert.Contains("Error: load file failed", CloseDialogs(() => Assert.False(other.LoadMivoza_TXT(PathOf("bad.txt")))).Single());
            }
            Assert.False(Main.ECGDataReady);
        }

        [Fact]
        public void AhaEcgLoadsTwoChannelsInMicrovolts()
        {
            // The raw values 1000 and -500 give 1.0 and -0.5 mV, so Lead III = -0.5 - 1.0 = -1.5.
            Write16(PathOf("aha1.ecg"), Samples(250, n => 1000), Samples(250, n => -500));
            ECGFileLoadForm form = ShowLoadForm();

            Assert.True(form.LoadAHA(PathOf("aha1.ecg")));
            Assert.Equal("aha1", Main.ECGFileName);
            // 250 samples lasting 1.0 s means the reader takes 250 samples per second.
            Assert.Equal("0h 0m 1.0 s", Main.Duration);
            SignalGraphForm graph = ShowGraph();
            Assert.Equal(1.0, Graph(graph, "Lead I")[0].Y);
            Assert.Equal(-1.5, Graph(graph, "Lead III")[0].Y);
        }

        [Fact]
        public void CseDcdLoadsTwelveChannelsAndClosesTheWindow()
        {
            int[][] channels = Enumerable.Range(0, 12).Select(c => Samples(1000, n => 100 * c + 100)).ToArray();
            channels[2] = Samples(1000, n => 7777);
            Write16(PathOf("cse1.dcd"), channels);
            ECGFileLoadForm form = ShowLoadForm();

            Assert.True(form.LoadCSE(PathOf("cse1.dcd")));
            // A successful CSE load closes its window.
            Assert.True(form.IsDisposed);
            // 1000 samples lasting 2.0 s means 500 samples per second.
            Assert.Equal("0h 0m 2.0 s", Main.Duration);
            SignalGraphForm graph = ShowGraph();
            // Lead III is II - I, not the file's third channel.
            Assert.Equal(0.1, Graph(graph, "Lead III")[0].Y, 9);
            Assert.Equal(1.2, Graph(graph, "V6")[0].Y, 9);
        }

        [Fact]
        public void GraphShowsTheChosenStartAndDuration()
        {
            // A ramp of 0 to 29 at 10 Hz, 3 s long.
            File.WriteAllText(PathOf("ramp.txt"), "10\nV1\n" + string.Join("\n", Enumerable.Range(0, 30)) + "\n");
            ShowLoadForm().LoadMivoza_TXT(PathOf("ramp.txt"));
            SignalGraphForm graph = ShowGraph();

            Find<NumericUpDown>(graph, "numStart").Value = 1;
            Find<NumericUpDown>(graph, "numDuration").Value = 1;
            // Start 1 s with duration 1 s gives samples 10 to 19.
            Assert.Equal(Enumerable.Range(10, 10).Select(n => (double)n), Graph(graph, "V1").Select(p => p.Y));
            Assert.Equal(1.0, Graph(graph, "V1")[0].X);
            // Up to the end of the data.
            Find<NumericUpDown>(graph, "numDuration").Value = 5;
            // Start 1 s with duration 5 s asks for 1 to 6 s, but the data ends at 3 s: 20 samples.
            Assert.Equal(20, Graph(graph, "V1").Count);
        }

        [Fact]
        public void HelpButtonShowsTheMivoZaLayout()
        {
            ECGFileLoadForm form = ShowLoadForm();
            // The help button opens exactly one dialog, and its text is returned.
            string help = CloseDialogs(() => Click(form, "btn_command_help")).Single();
            Assert.Contains("Line 1   the sampling frequency in Hz", help);
        }
    }
}
