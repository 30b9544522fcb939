/*
 * Loads a text record and then a format 212 PhysioNet record, accepts two leads, and takes the
 * main window's command log. That log is pasted into a fresh main window and replayed, which must
 * leave the same record name, duration and lead values. A line naming no known command then stops
 * the replay with that line in the status.
 */
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace MECG.Tests
{
    public class ReplayTests : FormTest
    {
        [Fact]
        public void CommandLogReplaysToTheSameRecord()
        {
            File.WriteAllText(PathOf("walk.txt"), "500\nI II\n0.1 0.2\n");
            // 720 samples at 360 per second give the two seconds that the replayed duration
            // expects.
            Write212(Folder, "rec212", 360, new[] { "I", "II" }, new[] { Samples(720, n => 100), Samples(720, n => 200) });
            ECGFileLoadForm form = new ECGFileLoadForm();
            form.Show();
            Assert.True(form.LoadMivoza_TXT(PathOf("walk.txt")));
            Assert.True(form.LoadPhysionet(PathOf("rec212.hea")));
            Assert.True(form.AcceptLead(new[] { "V1", "II" }));
            form.Close();
            string log = Find<TextBox>(Main, "txtCommandLog").Text;
            Assert.Contains("AcceptLeads V1 II", log);

            // A new main window, the log pasted in, nothing loaded.
            MainForm main = new MainForm();
            main.Show();
            DropWaveform();
            Find<TextBox>(main, "txtCommandLog").Text = log;
            Click(main, "btnReplay");
            // Play runs the pasted log against this new window.
            Click(main.cmdReplayForm, "btnPlay");
            Assert.Equal("Replay completed", Find<Label>(main.cmdReplayForm, "lblStatus").Text);
            Assert.True(main.ECGDataReady);
            Assert.Equal("rec212", main.ECGFileName);
            Assert.Equal("0h 0m 2.0 s", main.Duration);
            Click(main, "btnSignalGraph");
            Assert.Equal(0.5, Graph(OpenForm<SignalGraphForm>(), "V1")[0].Y);

            main.cmdReplayForm.Close();
            // This command name matches no command the replay knows.
            Find<TextBox>(main, "txtCommandLog").Text = "LoadLocal_Physionett " + PathOf("rec212.hea");
            Click(main, "btnReplay");
            Click(main.cmdReplayForm, "btnPlay");
            Assert.Equal("Unknown command: LoadLocal_Physionett " + PathOf("rec212.hea"), Find<Label>(main.cmdReplayForm, "lblStatus").Text);
        }
    }
}
