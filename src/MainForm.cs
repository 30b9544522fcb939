using System;
using System.Windows.Forms;
using FormControlEx;
using MivoZa;

namespace MECG
{
    public partial class MainForm : Form
    {
        public static MainForm Instance { get; private set; }

        /// <summary>
        /// The study type of the last load: fetal ECG leads (T1, T2, A1 to A4) or the standard
        /// ones.
        /// </summary>
        public bool IsFECG { get; set; }

        /// <summary>
        /// The replay window while one is open, else null.
        /// </summary>
        public CommandReplay cmdReplayForm;

        private SignalGraphForm signalGraphForm;

        // Receives nothing: ECGDataReady asks for no samples.
        private OutputSignalCallback noSignalCB = delegate (double time, IntPtr data, bool end) { };

        public MainForm()
        {
            InitializeComponent();
            this.UpdateFormIcon();
            Instance = this;
        }

        public string ECGFileName
        {
            get
            {
                return lblECGFileName.Text;
            }
            set
            {
                lblECGFileName.Text = value;
            }
        }

        public string Duration
        {
            get
            {
                return lblDuration.Text;
            }
            set
            {
                lblDuration.Text = value;
            }
        }

        /// <summary>
        /// Whether the native library holds loaded signal data: it answers false to a signal
        /// request while nothing is loaded.
        /// </summary>
        public bool ECGDataReady
        {
            get
            {
                return MECG20.GetWaveformSignal(0, 0, noSignalCB);
            }
        }

        public void DisableNoise()
        {
            MECG20.EnableNoise(false);
        }

        public void LogCommand(string command)
        {
            txtCommandLog.AppendText(command + "\r\n");
        }

        /// <summary>
        /// Pings the host of the first PhysioNet mirror.
        /// </summary>
        public bool PingPhysionetSite()
        {
            return Utils.PingServer(new Uri(PhysionetWebsite.Instance.UrlLinks[0]).Host) != -1;
        }

        /// <summary>
        /// FECG is licensed per device: reads the device's model information again and tells the
        /// user when it lacks the FECG feature.
        /// </summary>
        public bool CheckAssistant()
        {
            if (!MECG20.GetDeviceInformation(ref UtilConfig.ModelInfo) || !AssistantLicence.SupportFECG)
            {
                Program.ShowMessageBox(this, "FECG needs a connected MECG device that is licensed for FECG.",
                    "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Refreshes the graph window, if there is one, with the waveform now loaded.
        /// </summary>
        public void UpdateSignalGraph()
        {
            if (signalGraphForm != null)
            {
                signalGraphForm.UpdateGraph();
            }
        }

        private void onLoadECGFileClick(object sender, EventArgs e)
        {
            ECGFileLoadForm loadForm = new ECGFileLoadForm();
            loadForm.FormClosed += delegate { UpdateSignalGraph(); };
            loadForm.Show(this);
        }

        private void onSignalGraphClick(object sender, EventArgs e)
        {
            if (signalGraphForm == null)
            {
                signalGraphForm = new SignalGraphForm();
                // The one graph window is kept: closing it by the user only hides it.
                signalGraphForm.FormClosing += delegate (object s, FormClosingEventArgs args)
                {
                    if (args.CloseReason == CloseReason.UserClosing)
                    {
                        args.Cancel = true;
                        signalGraphForm.Hide();
                    }
                };
            }
            signalGraphForm.Show();
            signalGraphForm.BringToFront();
        }

        private void onReplayClick(object sender, EventArgs e)
        {
            if (cmdReplayForm != null)
            {
                cmdReplayForm.BringToFront();
                return;
            }
            cmdReplayForm = new CommandReplay(txtCommandLog.Text.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries));
            cmdReplayForm.FormClosed += delegate { cmdReplayForm = null; };
            cmdReplayForm.Show(this);
        }
    }
}
