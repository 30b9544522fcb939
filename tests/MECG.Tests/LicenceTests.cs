/*
 * Checks that, with no licensed device, both routes into fetal ECG loading refuse: the load
 * window's EDF button and a replayed LoadLocal_FECG command. Each expects exactly one dialog,
 * whose text is the main window title "MivoZa MECG" followed by the CheckAssistant message. The
 * first test checks that nothing is read or loaded; the second, that the replay stops with
 * "Command failed".
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace MECG.Tests
{
    /// <summary>
    /// A new user's device (here none is connected) holds no FECG licence.
    /// </summary>
    public class LicenceTests : FormTest
    {
        private const string LicenceMessage = "MivoZa MECG: FECG needs a connected MECG device that is licensed for FECG.";

        [Fact]
        public void FecgDatabaseAndEdfButtonRefuseWithoutTheLicence()
        {
            DropWaveform();
            ECGFileLoadForm form = new ECGFileLoadForm();
            form.Show();
            ListBox databases = Find<ListBox>(form, "listPhysioNetDatabase");
            ListBox records = Find<ListBox>(form, "listPhysioNetRecordName");
            // Index 17 is expected to be nifecgdb, as the next assertion checks; without the
            // licence, no records are listed.
            databases.SelectedIndex = 17;
            Assert.Contains("nifecgdb", databases.SelectedItem.ToString());
            Assert.Empty(records.Items);

            Assert.Equal(new[] { LicenceMessage }, CloseDialogs(() => Click(form, "btnLoadEDFFile")));
            Assert.DoesNotContain("Reading data", Log(form));
            Assert.False(Main.ECGDataReady);
            // Moving away and back selects the database again, and still no records appear.
            databases.SelectedIndex = 16;
            databases.SelectedIndex = 17;
            Assert.Empty(records.Items);
        }

        [Fact]
        public void ReplayStopsAtAnFecgCommandWithoutTheLicence()
        {
            Find<TextBox>(Main, "txtCommandLog").Text = "LoadLocal_FECG " + PathOf("r01.edf");
            Click(Main, "btnReplay");
            Assert.Equal(new[] { LicenceMessage }, CloseDialogs(() => Click(Main.cmdReplayForm, "btnPlay")));
            Assert.Equal("Command failed: LoadLocal_FECG " + PathOf("r01.edf"), Find<Label>(Main.cmdReplayForm, "lblStatus").Text);
        }
    }
}
