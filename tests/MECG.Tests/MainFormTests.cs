/*
 * Drives the main window's buttons end to end. A waveform file is written, the graph and load
 * windows are opened, and the record is loaded through the load window. The replay window then
 * shows the command that load logged. The test also checks that closing the single graph window
 * only hides it.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace MECG.Tests
{
    public class MainFormTests : FormTest
    {
        [Fact]
        public void ButtonsOpenTheLoadGraphAndReplayWindows()
        {
            // Two leads of 250 constant samples; the duration assert below expects them to read as
            // one second.
            Write16(PathOf("aha1.ecg"), Samples(250, n => 1000), Samples(250, n => -500));
            DropWaveform();
            Click(Main, "btnSignalGraph");
            SignalGraphForm graph = OpenForm<SignalGraphForm>();
            Assert.Empty(Graph(graph, "Lead I"));

            Click(Main, "btnLoadECGFile");
            ECGFileLoadForm loadForm = OpenForm<ECGFileLoadForm>();
            Assert.True(loadForm.LoadAHA(PathOf("aha1.ecg")));
            Assert.Equal("aha1", Find<Label>(Main, "lblECGFileName").Text);
            Assert.Equal("0h 0m 1.0 s", Find<Label>(Main, "lblDuration").Text);
            // Closing the load window refreshes the open graph.
            loadForm.Close();
            Assert.Equal(250, Graph(graph, "Lead I").Count);

            // The one graph window is hidden by closing and shown again.
            graph.Close();
            Assert.False(graph.Visible);
            Click(Main, "btnSignalGraph");
            // Reopening gives back the same instance rather than a new form.
            Assert.Same(graph, OpenForm<SignalGraphForm>());
            Assert.True(graph.Visible);

            Click(Main, "btnReplay");
            Assert.Equal(new[] { "LoadLocal_AHA " + PathOf("aha1.ecg") },
                Find<ListBox>(Main.cmdReplayForm, "listCommands").Items.Cast<string>());
            Main.cmdReplayForm.Close();
            Assert.Null(Main.cmdReplayForm);
        }
    }
}
