/*
 * Replays a list of text commands, one per list item, through a single ECGFileLoadForm that is
 * created on first use and again once disposed. Play resets to the first item, and PlayCommands
 * steps through the items while playing is set and waiting is not. Each command splits into a
 * leading word and the rest, and RunCommand hands them to the matching load method. An unknown
 * word or a false result stops the replay with a message in the status label, and reaching the end
 * stops it with "Replay completed". StopPlaying re-enables Play and refreshes the main window's
 * graph.
 */
using System;
using System.Windows.Forms;
using FormControlEx;

namespace MECG
{
    /// <summary>
    /// Plays logged load commands one after the other, each when the one before has finished,
    /// through one ECGFileLoadForm.
    /// </summary>
    public partial class CommandReplay : Form
    {
        private const string COMMAND_LOAD_LOCAL_PHYSIONET = "LoadLocal_Physionet";
        private const string COMMAND_ACCEPT_LEADS = "AcceptLeads";
        private const string COMMAND_LOAD_LOCAL_CSE = "LoadLocal_CSE";
        private const string COMMAND_LOAD_MIVOZA_TXT = "LoadMivoza_TXT";
        public const string COMMAND_LOAD_LOCAL_FECG = "LoadLocal_FECG";
        public const string COMMAND_LOAD_LOCAL_EEG = "LoadLocal_EEG";
        public const string COMMAND_LOAD_AHA = "LoadLocal_AHA";

        /// <summary>
        /// Kept across commands, so an AcceptLeads command acts on the form where the previous load
        /// ran.
        /// </summary>
        private ECGFileLoadForm loadForm;
        /// <summary>
        /// Index of the next item to run; equal to Items.Count means the list is done.
        /// </summary>
        private int currentCommand;
        private bool playing;
        /// <summary>
        /// Set by PausePlaying: the loop in PlayCommands exits without ending the replay, and
        /// ResumePlaying continues at currentCommand.
        /// </summary>
        private bool waiting;

        public CommandReplay(string[] commands)
        {
            InitializeComponent();
            this.UpdateFormIcon();
            listCommands.Items.AddRange(commands);
        }

        public bool IsPlaying()
        {
            return playing;
        }

        /// <summary>
        /// Whether the replay waits for a download to finish.
        /// </summary>
        public bool IsWaiting()
        {
            return waiting;
        }

        public void PausePlaying()
        {
            waiting = true;
        }

        public void ResumePlaying()
        {
            waiting = false;
            PlayCommands();
        }

        private void onPlayClick(object sender, EventArgs e)
        {
            // Every click on Play starts again from the first item.
            currentCommand = 0;
            playing = true;
            waiting = false;
            btnPlay.Enabled = false;
            lblStatus.Text = "Playing";
            PlayCommands();
        }

        private void PlayCommands()
        {
            while (playing && !waiting)
            {
                // An empty list stops at once with "Replay completed".
                if (currentCommand == listCommands.Items.Count)
                {
                    StopPlaying("Replay completed");
                    return;
                }
                // Selecting the item shows the user which command is running.
                listCommands.SelectedIndex = currentCommand;
                string command = listCommands.Items[currentCommand].ToString();
                bool? result = RunCommand(command);
                if (result == null)
                {
                    StopPlaying("Unknown command: " + command);
                    return;
                }
                if (result == false)
                {
                    StopPlaying("Command failed: " + command);
                    return;
                }
                // The index advances only after success. If the command called PausePlaying, the
                // loop ends after this step, and ResumePlaying continues with the next item.
                currentCommand++;
            }
        }

        private void StopPlaying(string message)
        {
            playing = false;
            waiting = false;
            lblStatus.Text = message;
            btnPlay.Enabled = true;
            // Refreshes the graph on every stop, failed or not, so it shows whatever the replay
            // loaded.
            MainForm.Instance.UpdateSignalGraph();
        }

        /// <summary>
        /// Runs "word file" or "AcceptLeads lead lead ...": the result of the load method, or null
        /// for a word that no method takes.
        /// </summary>
        private bool? RunCommand(string command)
        {
            // Only the first space splits. In "LoadLocal_CSE C:\my data\a.dcd", the word is
            // LoadLocal_CSE and the argument keeps the whole path, spaces included. A command with
            // no space gets an empty argument.
            int space = command.IndexOf(' ');
            string word = space == -1 ? command : command.Substring(0, space);
            string argument = space == -1 ? "" : command.Substring(space + 1);

            // Recreated when the user closed the window, or when a load such as LoadCSE disposed
            // it.
            if (loadForm == null || loadForm.IsDisposed)
            {
                loadForm = new ECGFileLoadForm();
                loadForm.Show();
            }
            switch (word)
            {
                case COMMAND_LOAD_LOCAL_PHYSIONET:
                    return loadForm.LoadPhysionet(argument);
                case COMMAND_ACCEPT_LEADS:
                    // "AcceptLeads I  II V1" gives {"I", "II", "V1"}; repeated spaces add no empty
                    // leads.
                    return loadForm.AcceptLead(argument.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
                case COMMAND_LOAD_LOCAL_CSE:
                    return loadForm.LoadCSE(argument);
                case COMMAND_LOAD_MIVOZA_TXT:
                    return loadForm.LoadMivoza_TXT(argument);
                case COMMAND_LOAD_AHA:
                    // A ".txt" ending in any letter case chooses the text reader; any other file
                    // goes to LoadAHA.
                    if (argument.EndsWith(".txt", StringComparison.OrdinalIgnoreCase))
                        return loadForm.LoadAHA_TXT(argument);
                    return loadForm.LoadAHA(argument);
                case COMMAND_LOAD_LOCAL_FECG:
                case COMMAND_LOAD_LOCAL_EEG:
                    // The same licence as the EDF button of the load window.
                    if (!AssistantLicence.SupportFECG && !MainForm.Instance.CheckAssistant())
                        return false;
                    if (word == COMMAND_LOAD_LOCAL_FECG)
                        return loadForm.LoadPhysionetFECG(argument);
                    return loadForm.LoadPhysionetEEG(argument);
            }
            // No case matched, so PlayCommands reports an unknown command.
            return null;
        }

        private void onCloseClick(object sender, EventArgs e)
        {
            Close();
        }
    }
}
