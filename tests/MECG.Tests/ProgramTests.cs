/*
 * Runs the application's entry point in-process and checks the dev-id command's printed output,
 * clipboard and error messages. Standard output is captured per run, while standard error goes to
 * one shared writer set in the static constructor.
 */
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace MECG.Tests
{
    public class ProgramTests
    {
        // CommandLineParser keeps the error writer that it found first, so this is set before any run.
        private static readonly StringWriter errors = new StringWriter();

        static ProgramTests()
        {
            System.Console.SetError(errors);
        }

        private static string Run(params string[] args)
        {
            StringWriter output = new StringWriter();
            System.Console.SetOut(output);
            // The entry point takes a string array, so args is wrapped as the single element of
            // the invoke argument array.
            typeof(MainForm).Assembly.EntryPoint.Invoke(null, new object[] { args });
            return output.ToString();
        }

        [Fact]
        public void DevIdPrintsTheDeviceIdAndPutsItOnTheClipboard()
        {
            // FNV-1a of "W01GGMH-180001" followed by "2".
            Assert.Equal("DC690B0F\n", Run("dev-id", "-s", "W01GGMH-180001", "-h", "2").Replace("\r", ""));
            Assert.Equal("DC690B0F", Clipboard.GetText());
        }

        [Fact]
        public void DevIdRefusesAWrongSerialNumberAndAMissingOption()
        {
            // This sentinel shows that the failing runs below leave the clipboard alone.
            Clipboard.SetText("unchanged");
            Assert.Equal("Error: incorrect serial number format\n", Run("dev-id", "-s", "W01GGMH-18000", "-h", "2").Replace("\r", ""));
            Assert.Equal("", Run("dev-id", "-s", "W01GGMH-180001"));
            // The error writer is shared by every run in the class, so only containment is
            // checked.
            Assert.Contains("Required option 'h, hw' is missing.", errors.ToString());
            Assert.Equal("unchanged", Clipboard.GetText());
        }
    }
}
