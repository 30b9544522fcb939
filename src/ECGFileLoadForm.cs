/*
 * Loads ECG records into the main form, either from local files (header/data pairs, EDF, AHA, CSE
 * and row-defined text) or by downloading PhysioNet records into a local folder and then loading
 * them. Each loader frees the previous native header, fills ECGHeader through a MECG20 call that
 * returns a pointer, and on success pushes the record name and duration to MainForm.Instance and
 * logs a replay command. Header/data records load in two steps: reading the header builds a
 * label-to-lead grid, and Accept Leads writes that mapping back into native memory before the
 * signal data is read. Downloads chain through WebClient completion handlers, and Download All
 * runs on a background thread that waits on an AutoResetEvent per file. The public Load* and
 * AcceptLead methods drive the same handlers without dialogs by presetting a path field first.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net;
using System.Reflection;
using System.Resources;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using FormControlEx;
using Multichannel_ECG.Properties;
using MivoZa;

namespace MECG {
  public partial class ECGFileLoadForm : Form {
    /// <summary>
    /// Position in the database list that is greyed and blocked when the licence lacks fetal
    /// support; because resource files are numbered by index+1, this entry reads resource 18.txt.
    /// </summary>
    private static int FECG_INDEX = 17;

    /// <summary>
    /// Selects the native loader and the replay command for a load; LoadAHA accepts both AHA values
    /// but calls the same loader for either.
    /// </summary>
    public enum FileType {
      FileTypeFECG,
      FileTypeEEG,
      FileTypeAHA_ECG,
      FileTypeAHA_TXT
    }

    /// <summary>
    /// Native header returned by the MECG20 loaders; IntPtr.Zero means nothing is loaded, and the
    /// public Load* methods treat a non-zero value as success. FreeECGHeader releases it before
    /// every new load and on closing.
    /// </summary>
    private IntPtr ECGHeaderPtr = IntPtr.Zero;
    /// <summary>
    /// First line of the selected database's resource file; DownloadFile puts each mirror root in
    /// front of it.
    /// </summary>
    private string physioNetWebUrl = "";
    /// <summary>
    /// Wave is the record entry as listed and forms the remote path; WaveLocal drops everything up
    /// to the first '/' and names the local file. For example "p1/r01" downloads from ...p1/r01.hea
    /// and is saved as c:\Physionet\test\r01.hea.
    /// </summary>
    private string Wave = "";
    private string WaveLocal = "";
    private string hea = ".hea";
    private string dat = ".dat";
    /// <summary>
    /// When non-empty, onLoadMITClick uses this path instead of a dialog or the download path; it
    /// is set only while LoadPhysionet runs.
    /// </summary>
    private string MITFile = "";
    /// <summary>
    /// Same preset pattern as MITFile for the text and CSE loaders, so replay can skip the file
    /// dialog.
    /// </summary>
    private string _Mivoza_TXT_file = "";
    private string _CSE_file = "";
    /// <summary>
    /// Managed copy that the native loaders fill by ref; its signal count, signal array, sample
    /// count and rate feed the mapping grid and UpdateMainFormInfo.
    /// </summary>
    private ECG_HEADER ECGHeader;
    /// <summary>
    /// Last percentage text written to the log, so UpdateProgress can skip repeats; reset to ""
    /// before each download.
    /// </summary>
    private string ProgressText { get; set; }
    /// <summary>
    /// True when the selected database name contains "nifecgdb"; it switches downloads between a
    /// single .edf file and a .hea/.dat pair.
    /// </summary>
    private bool EDFFormat { get {
      return listPhysioNetDatabase.SelectedItem.ToString().IndexOf("nifecgdb") != -1; } }

    private int LeadMatrixCount { get; set; }
    private string DatabaseLocalRepos { get { return @"c:\Physionet\test\"; } }

    /// <summary>
    /// WebClient of the most recent DownloadFile call; the cancel button, the ping timer and form
    /// closing all call CancelAsync on it.
    /// </summary>
    private WebClient client;
    /// <summary>
    /// Set after a single-record header download starts, so the completion handler knows to fetch
    /// the .dat file next; cleared before that step.
    /// </summary>
    private bool HeaderDownLoad;
    /// <summary>
    /// Substring tests on the selected database name; both return false when nothing is selected.
    /// </summary>
    private bool IsNIFECG { get { 
      if (listPhysioNetDatabase.SelectedItem == null)
        return false;
      return listPhysioNetDatabase.SelectedItem.ToString().IndexOf("nifecgdb") != -1; } }

    private bool IsNSTDB { get {
      if (listPhysioNetDatabase.SelectedItem == null)
        return false;
      return listPhysioNetDatabase.SelectedItem.ToString().IndexOf("nstdb") != -1; } }

    /// <summary>
    /// Used with Invoke so log and progress updates from the download thread run on the UI thread.
    /// </summary>
    private delegate void AppendLogMessageCallback(string message);
    private delegate void UpdateProgressCallback(int percentage);

    /// <summary>
    /// While a download runs, ticks every 5000 ms to check that PhysioNet is reachable. PreDownload
    /// starts it and PostDownload stops it.
    /// </summary>
    private System.Windows.Forms.Timer timerPing;

    /// <summary>
    /// Maps a lead enum index to its text. Both arrays have nine entries with "None" at index 8, so
    /// index 8 means "not output" in either mode; the two empty fetal entries keep the fetal names
    /// aligned with the enum positions.
    /// </summary>
    private string[] ECGLeadText { get {
      if(MainForm.Instance.IsFECG)
        return new string[] { "T1", "T2", "A1", "A2", "A3", "A4", "", "", "None" };
      else
        return new string[] { "I", "II", "V1", "V2", "V3", "V4", "V5", "V6", "None" };
      } }

    /// <summary>
    /// Choices offered in the grid's combo column; the fetal list leaves out the empty slots but
    /// still ends with "None".
    /// </summary>
    private string[] ECGMappingLeadItems { get {
      if(MainForm.Instance.IsFECG)
        return new string[] { "T1", "T2", "A1", "A2", "A3", "A4", "None" };
      else
        return new string[] { "I", "II", "V1", "V2", "V3", "V4", "V5", "V6", "None" };
      } }

    /// <summary>
    /// Lead index per signal, taken from the header when the grid is built. A non-empty array marks
    /// a header that is waiting for lead acceptance; FreeECGHeader sets it back to null.
    /// </summary>
    private int[] MappingLead;
    /// <summary>
    /// Set in onFormClosing so late download callbacks stop writing to the log.
    /// </summary>
    private bool IsFormClosing {get;set;}
    /// <summary>
    /// Shared between the UI thread and the Download All thread; the thread checks it after each
    /// file finishes.
    /// </summary>
    private bool IsDownloadCanceled { get; set; }

    /// <summary>
    /// Auto-reset gate for Download All: the worker resets it before each file and waits, and every
    /// finish, skip or error path sets it exactly once.
    /// </summary>
    private AutoResetEvent downloadCompletedEvent = new AutoResetEvent(false);

    /// <summary>
    /// Builds the controls, fills the database list from an embedded resource and creates the
    /// 5-second ping timer without starting it.
    /// </summary>
    public ECGFileLoadForm() {
      InitializeComponent();
      this.UpdateFormIcon();
      InitPhysionetDatabaseList();
      ECGHeader = new ECG_HEADER();

      timerPing = new System.Windows.Forms.Timer();
      timerPing.Interval = 5000;
      timerPing.Tick += new EventHandler(this.TimerPingPhysionet);
    }

    /// <summary>
    /// Without fetal support the entry is only greyed; it can still be selected, but the selection
    /// handler then leaves the record list empty.
    /// </summary>
    private void onFormLoad(object sender, EventArgs e) {
      if (!AssistantLicence.SupportFECG) {
        listPhysioNetDatabase.SetItemColor(FECG_INDEX, Color.Gray);
      }
    }

    /// <summary>
    /// Replay entry for Accept Leads. It needs a pending mapping with exactly one lead text per
    /// signal, writes the texts into grid column 1 in row order and reads the signal data;
    /// ValidateMapping is not run here. For 3 signals, {"I","II","None"} maps the third signal to
    /// no output.
    /// </summary>
    public bool AcceptLead(string[] leads) {
      if (MappingLead == null || MappingLead.Length == 0)
        return false;
      if (leads.Length != MappingLead.Length)
        return false;
      for (int i=0; i<MappingLead.Length; i++) {
        LeadMapping[1, i].Value = leads[i];
      }
      LoadMITSignalFile();
      return MainForm.Instance.ECGDataReady;
    }

    /// <summary>
    /// Loads only the header and proposed mapping; success means the grid is ready and AcceptLead
    /// must follow to read the data.
    /// </summary>
    public bool LoadPhysionet(string file) {
      MITFile = file;
      onLoadMITClick(this, null);
      MITFile = "";
      return MappingLead != null && MappingLead.Length != 0;
    }

    /// <summary>
    /// Both EDF entries report success when a mapping grid was built, since LoadEDF ends by
    /// proposing a mapping.
    /// </summary>
    public bool LoadPhysionetFECG(string file){
      LoadEDF(file, FileType.FileTypeFECG);
      return MappingLead != null && MappingLead.Length != 0;
    }

    public bool LoadPhysionetEEG(string file){
      LoadEDF(file, FileType.FileTypeEEG);
      return MappingLead != null && MappingLead.Length != 0;
    }

    /// <summary>
    /// AHA loads have no mapping step, so a non-zero header pointer is the whole success test.
    /// </summary>
    public bool LoadAHA(string file){
      LoadAHA(file, FileType.FileTypeAHA_ECG);
      return ECGHeaderPtr != IntPtr.Zero;
    }

    public bool LoadAHA_TXT(string file){
      LoadAHA(file, FileType.FileTypeAHA_TXT);
      return ECGHeaderPtr != IntPtr.Zero;
    }

    /// <summary>
    /// Presets the path so the handler skips its dialog, then clears it so later button clicks show
    /// the dialog again.
    /// </summary>
    public bool LoadMivoza_TXT(string file) {
      _Mivoza_TXT_file = file;
      onLoadMivoZaDefineRowDataClick(this, null);
      _Mivoza_TXT_file = "";
      return ECGHeaderPtr != IntPtr.Zero;
    }

    /// <summary>
    /// Uses the same preset pattern as LoadMivoza_TXT.
    /// </summary>
    public bool LoadCSE(string file) {
      _CSE_file = file;
      onLoadCSEClick(this, null);
      _CSE_file = "";
      // A successful CSE load closes the form, which frees the header.
      return ECGHeaderPtr != IntPtr.Zero || IsFormClosing;
    }

    /// <summary>
    /// Each line of the embedded list becomes one entry; an entry's position later picks its record
    /// resource file by index+1.
    /// </summary>
    private void InitPhysionetDatabaseList() {
      foreach (string s in Utils.LoadRescFileLines("Multichannel_ECG.PhysionetDatabases.DatabaseList.txt")) {
        listPhysioNetDatabase.Items.Add(s);
      }
    }

    /// <summary>
    /// Returns the position of the text in ECGLeadText, falling back to the last index ("None") for
    /// unknown text. In normal mode "V2" gives 3 and "X" gives 8; in fetal mode "A1" gives 2.
    /// </summary>
    private int GetECGLeadEnum(string lead) {
      for (int i=0; i<ECGLeadText.Length; i++) {
        if (lead == ECGLeadText[i]) {
          return i;
        }
      }
      return ECGLeadText.Length - 1;
    }

    private bool ValidateMapping() {
      for (int i=0; i<MappingLead.Length; i++) {
        for (int j = 0; j < MappingLead.Length; j++) {
          if (i != j) {
            // for output label to lead mapping, lead 'None' will be skipped since its value have saving any point and it can be duplicated
            if (LeadMapping[1,j].Value.ToString() != "None" && LeadMapping[1,i].Value.ToString() == LeadMapping[1,j].Value.ToString()) {
              AddLine("Output leads must be exclusive. Please review the label to lead mapping and make sure there are no duplications.");
              AddLine("");
              AddLine("");
              return false;
            }
          }
        }
      }
      return true;
    }

    /// <summary>
    /// Clears fetal mode, then picks the path: a preset MITFile; else the dialog when the button
    /// was clicked; else (download callbacks pass this) the downloaded local .hea. The dialog
    /// result is ignored, so a cancelled dialog leaves "*.hea", which File.Exists rejects with "No
    /// file selected".
    /// </summary>
    private void onLoadMITClick(object sender, EventArgs e) {
      MainForm.Instance.IsFECG = false;
      OpenFileDialog open = new OpenFileDialog();
      if (MITFile != "") {
        open.FileName = MITFile;
      }
      else {
        open.Multiselect = false;
        open.FileName = "*.hea";
        if (sender == btnLoadMITFile)
        {
            open.ShowDialog();
        }
        else
            open.FileName = DatabaseLocalRepos + WaveLocal + hea;
      }
      LoadMITHeaderFile(open.FileName, verbose:true);
    }

    /// <summary>
    /// Without fetal support it calls CheckAssistant, un-greys the entry if that returns true, and
    /// returns without loading in both cases, so the user must click again. Filter index 1 loads
    /// fetal data and index 2 loads EEG, though both filters match *.edf.
    /// </summary>
    private void onLoadEDFClick(object sender, EventArgs e){
      if(!AssistantLicence.SupportFECG){
        if(MainForm.Instance.CheckAssistant()) {
          listPhysioNetDatabase.RemoveItemColor(FECG_INDEX);
          listPhysioNetDatabase.Invalidate();
        }
        return;
      }
      OpenFileDialog open = new OpenFileDialog();
      open.Multiselect = false;
      open.Filter = "FECG files (*.edf)|*.edf|EEG files (*.edf)|*.edf";
      if (open.ShowDialog() != DialogResult.OK)
        return;
      var fileType = open.FilterIndex == 1 ? FileType.FileTypeFECG : FileType.FileTypeEEG;
      LoadEDF(open.FileName, fileType);
    }

    /// <summary>
    /// Filter index 1 means the .ecg version and index 2 the .txt version.
    /// </summary>
    private void onLoadAHAFileECGVersionClick(object sender, EventArgs e) {
      OpenFileDialog open = new OpenFileDialog();
      open.Multiselect = false;
      open.Filter = "AHA files (*.ecg)|*.ecg|AHA files (*.txt)|*.txt";
      if (open.ShowDialog() != DialogResult.OK)
        return;
      var fileType = open.FilterIndex == 1 ? FileType.FileTypeAHA_ECG : FileType.FileTypeAHA_TXT;
      LoadAHA(open.FileName, fileType);
    }

    /// <summary>
    /// The old header is freed before the file check, so a missing or failing file leaves nothing
    /// loaded. After a successful load it logs LoadLocal_CSE and closes the form.
    /// </summary>
    private void onLoadCSEClick(object sender, EventArgs e) {
      MainForm.Instance.IsFECG = false;
      OpenFileDialog open = new OpenFileDialog();
      if (_CSE_file != "") {
        open.FileName = _CSE_file;
      }
      else {
        open.Multiselect = false;
        open.Filter = "dcd files (*.dcd)|*.dcd|txt files (*.txt)|*.txt";
        if (open.ShowDialog() != DialogResult.OK)
          return;
      }
      FreeECGHeader();
      if (!File.Exists(open.FileName)) {
        MessageBox.Show("No file selected");
        return;
      }
      LoadMessage.AppendText("Reading data ");
      ECGHeaderPtr = MECG20.LoadDatabaseCSE(open.FileName, ref ECGHeader);
      if (ECGHeaderPtr == IntPtr.Zero) {
        MessageBox.Show("Error: load file failed");
        return;
      }
      LoadMessage.AppendText("- completed\r\n");
      UpdateMainFormInfo();
      string command = "LoadLocal_CSE " + open.FileName;
      MainForm.Instance.LogCommand(command);

      Close();
    }

    /// <summary>
    /// Same flow as the CSE loader, except that it logs LoadMivoza_TXT and keeps the form open.
    /// </summary>
    private void onLoadMivoZaDefineRowDataClick(object sender, EventArgs e) {
      MainForm.Instance.IsFECG = false;
      OpenFileDialog open = new OpenFileDialog();
      if (_Mivoza_TXT_file != "") {
        open.FileName = _Mivoza_TXT_file;
      }
      else {
        open.Multiselect = false;
        open.Filter = "MivoZa files (*.txt)|*.txt";
        if (open.ShowDialog() != DialogResult.OK)
          return;
      }
      FreeECGHeader();
      if (!File.Exists(open.FileName)) {
        MessageBox.Show("No file selected");
        return;
      }
      LoadMessage.AppendText("Reading data ");
      ECGHeaderPtr = MECG20.LoadDatabaseMivoZa(open.FileName, ref ECGHeader);
      if (ECGHeaderPtr == IntPtr.Zero) {
        MessageBox.Show("Error: load file failed");
        return;
      }
      LoadMessage.AppendText("- completed\r\n");
      UpdateMainFormInfo();
      string command = "LoadMivoza_TXT " + open.FileName;
      MainForm.Instance.LogCommand(command);
    }      
   
    /// <summary>
    /// Writes the message to debug output and appends it plus CRLF to the log through the
    /// thread-aware path.
    /// </summary>
    private void AddLine(string logMessage = "") {
      Debug.WriteLine(logMessage);
      AppendLogMessage(logMessage + "\r\n");
    }

    /// <summary>
    /// Callable from the download thread; Invoke blocks that thread until the UI thread has
    /// appended the text. Messages are dropped once closing has started.
    /// </summary>
    private void AppendLogMessage(string message) {
      if (IsFormClosing)
        return;
      if (InvokeRequired) {
        this.Invoke(new AppendLogMessageCallback(AppendLogMessage), new object[] { message });
        return;
      }
      LoadMessage.AppendText(message);
    }

    /// <summary>
    /// Duration is samples divided by rate, done in double; for example 650000 samples at 360 Hz
    /// give about 1805.6 seconds.
    /// </summary>
    private void DumpECGHeaderInfo() {
      AddLine("Sample Rate:" + ECGHeader.SamplingFrequency.ToString());
      AddLine("Samples:    " + ECGHeader.NumberOfSamplesPerSignal.ToString());
      AddLine("Duration:  " + Utils.TimeToText((double)ECGHeader.NumberOfSamplesPerSignal / ECGHeader.SamplingFrequency));

      AddLine();
      AddLine("Leads found and proposed mapping:");
    }

    /// <summary>
    /// The combo items are replaced on the cell template before rows are added, so the new rows get
    /// the current mode's lead list. Each signal then gets one row: its description with trailing
    /// NULs trimmed from the fixed-size native buffer, and the lead the header proposes.
    /// </summary>
    private void ResetMappingLeadECGHeader() {
      ((DataGridViewComboBoxCell)((DataGridViewComboBoxColumn)LeadMapping.Columns[1]).CellTemplate).Items.Clear();
      ((DataGridViewComboBoxCell)((DataGridViewComboBoxColumn)LeadMapping.Columns[1]).CellTemplate).Items.AddRange(ECGMappingLeadItems);
      MappingLead = new int[ECGHeader.NumberOfSignals];
      LeadMapping.Rows.Clear();
      for (int i = 0; i < ECGHeader.NumberOfSignals; i++) {
        MappingLead[i] = (int)ECGHeader.Signal[i].MappingLead;
        string n = Utils.ToString(ECGHeader.Signal[i].Description).TrimEnd((char)0);
        LeadMapping.Rows.Add();
        LeadMapping[0, i].Value = n;
        LeadMapping[1, i].Value = ECGLeadText[MappingLead[i]];
        // "None" has the same index in both lead tables, meaning the signal is not output.
        if (MappingLead[i] == (int)ECG_Lead.ECG_Lead_None) {
          AddLine("  " + n + " data ignored");
        }
        else {
          AddLine("  " + n + " mapped to Lead " + ECGLeadText[MappingLead[i]]);
        }
      }
    }

    /// <summary>
    /// A missing file shows a message and leaves the previous header loaded. Otherwise it frees the
    /// old header, reads the new one under a wait cursor and, on failure, prints troubleshooting
    /// hints. On success it dumps the info, builds the grid, updates the main form and shows Accept
    /// Leads. Only verbose loads log a replay command.
    /// </summary>
    private void LoadMITHeaderFile(string filePath, bool verbose, bool useWFDBLib = true) { 
      if (!File.Exists(filePath)) {
        MessageBox.Show("No file selected");
        return;
      }
      FreeECGHeader();
      Cursor = Cursors.WaitCursor;

      ECGHeaderPtr = MECG20.LoadMITHeader(filePath, ref ECGHeader);

      Cursor = Cursors.Default;
      if (ECGHeaderPtr == IntPtr.Zero) {
        AddLine("Troubleshooting:");
        AddLine("1. Trouble reading the header file (*.hea). Please inspect file using Notepad or a similar program to ensure typical format.");
        AddLine("2. The format is not recognized by MECG. Please convert to either Format 16 or Format 212.");
        AddLine("3. The *.dat file for the header is not found.");
        return;
      }

      DumpECGHeaderInfo();
      ResetMappingLeadECGHeader();
      UpdateMainFormInfo();
      btnAcceptLead.Visible = true;

      AddLine("");
      AddLine("Please review the mapping of the labels from the source file to the output leads for the Multichannel ECG (MECG). You can adjust these provided each output lead is exclusive");
      AddLine("");
      AddLine("");

      if (verbose) {
        var cmd = "LoadLocal_Physionet " + filePath;
        MainForm.Instance.LogCommand(cmd);
      }
    }

    /// <summary>
    /// Turns the grid text back into enum values in the managed struct, then copies each ECG_SIGNAL
    /// into native memory at pointer + offset of Signal + i × signal size; for i = 2 that is
    /// offset(Signal) + 2 × size. Without this copy the native header keeps the proposed mapping,
    /// because the struct was filled by ref.
    /// </summary>
    private void UpdateMappingLeadToECGHeader() {
      for (int i = 0; i < ECGHeader.NumberOfSignals; i++) {
        ECGHeader.Signal[i].MappingLead = (ECG_Lead)(GetECGLeadEnum(LeadMapping[1, i].Value.ToString()));
      }
      AddLine();

      for (int i = 0; i < ECGHeader.NumberOfSignals; i++) {
        Marshal.StructureToPtr(ECGHeader.Signal[i], ECGHeaderPtr + 
          (int)Marshal.OffsetOf(typeof(ECG_HEADER), "Signal") + Marshal.SizeOf(typeof(ECG_SIGNAL)) * i, false);
      }
      MECG20.UpdateECGHeaderMappingLead(ECGHeaderPtr);
    }

    /// <summary>
    /// Requires a loaded header. On success it logs a replay line such as "AcceptLeads I II None",
    /// except when MITFile is preset.
    /// </summary>
    private void LoadMITSignalFile() {
        UpdateMappingLeadToECGHeader();

        LoadMessage.AppendText("Reading data ");
        bool bSuccess = MECG20.LoadMITDatabase(ECGHeaderPtr);
        if (bSuccess == false) {
            MessageBox.Show("Error: load file failed");
            return;
        }
        LoadMessage.AppendText("- completed\r\n");

        if (MITFile != "")
            return;

        string command = "AcceptLeads";
        for (int i = 0; i < MappingLead.Length; i++)
            command += " " + LeadMapping[1, i].Value.ToString();
        MainForm.Instance.LogCommand(command);
    }

    /// <summary>
    /// Sets fetal mode before the grid is built, so ECGLeadText picks the matching list. The form
    /// is disabled and the main form shows a wait cursor during the blocking native load, and both
    /// are restored on success and on failure. Accept Leads is shown up front and hidden again if
    /// loading fails.
    /// </summary>
    private void LoadEDF(string edfFilePath, FileType  fileType = FileType.FileTypeFECG){
      FreeECGHeader();
      MainForm.Instance.IsFECG = fileType == FileType.FileTypeFECG;

      MainForm.Instance.UseWaitCursor = true;
      MainForm.Instance.Cursor = Cursors.WaitCursor;
      Enabled = false;

      btnAcceptLead.Visible = true;
      AddLine("Reading data ");
      // Only the fetal and EEG values have a loader here; any other value leaves the pointer at
      // zero from FreeECGHeader and takes the failure path.
      switch (fileType) {
        case FileType.FileTypeFECG:
          ECGHeaderPtr = MECG20.LoadDatabaseFECG(edfFilePath, ref ECGHeader);
          break;
        case FileType.FileTypeEEG:
          ECGHeaderPtr = MECG20.LoadDatabaseEEG(edfFilePath, ref ECGHeader);
          break;
      }
      if (ECGHeaderPtr == IntPtr.Zero) {
        btnAcceptLead.Visible = false;
        Enabled = true;
        MainForm.Instance.Cursor = Cursors.Default;
        MainForm.Instance.UseWaitCursor = false;
        MessageBox.Show("Error: load file failed");
        return;
      }

      DumpECGHeaderInfo();
      ResetMappingLeadECGHeader();

      LoadMessage.AppendText("- completed\r\n");
      UpdateMainFormInfo();

      Enabled = true;
      MainForm.Instance.Cursor = Cursors.Default;
      MainForm.Instance.UseWaitCursor = false;

      switch(fileType){
        case FileType.FileTypeFECG:
          MainForm.Instance.LogCommand(CommandReplay.COMMAND_LOAD_LOCAL_FECG + " " + 
                                       edfFilePath);
        break;
        case FileType.FileTypeEEG:
          MainForm.Instance.LogCommand(CommandReplay.COMMAND_LOAD_LOCAL_EEG + " " +
                                       edfFilePath);
        break;
      }
    }
    /// <summary>
    /// Frees first, so a missing file also clears whatever was loaded. There is no mapping step: a
    /// successful read goes straight to the main form and the replay log.
    /// </summary>
    private void LoadAHA(string filePath, FileType fileType) {
      FreeECGHeader();
      if (!File.Exists(filePath))
      {
          MessageBox.Show("No file selected");
          return;
      }
      MainForm.Instance.IsFECG = false;
      LoadMessage.AppendText("Reading data ");
      ECGHeaderPtr = MECG20.LoadDatabaseAHA(filePath, ref ECGHeader);
      if (ECGHeaderPtr == IntPtr.Zero) {
        MessageBox.Show("Error: load file failed");
        return;
      }
      LoadMessage.AppendText("- completed\r\n");
      UpdateMainFormInfo();
      MainForm.Instance.LogCommand(CommandReplay.COMMAND_LOAD_AHA + " " + filePath);
    }

    /// <summary>
    /// Shows the help browser modally at a fixed screen position and closes it after it returns.
    /// </summary>
    private void onCommandHelpClick(object sender, EventArgs e)
    {
        Form helpView_form = new torvoVik_form_helpbrowser("MivozaTxtDefine_Help");
        helpView_form.StartPosition = FormStartPosition.Manual;
        helpView_form.Location = new Point(150, 70);
        helpView_form.ShowDialog();
        helpView_form.Close();
    }
    /// <summary>
    /// Can be called repeatedly: a second call only clears the mapping and hides Accept Leads.
    /// </summary>
    private void FreeECGHeader() {
      if(ECGHeaderPtr != IntPtr.Zero) {
        MECG20.FreeECGHeader(ECGHeaderPtr);
        ECGHeaderPtr = IntPtr.Zero;
      }
      // The mapping belongs to the freed header.
      MappingLead = null;
      btnAcceptLead.Visible = false;
    }

    /// <summary>
    /// Copies the record name (trailing NULs trimmed) and duration to the main form and calls its
    /// DisableNoise.
    /// </summary>
    private void UpdateMainFormInfo() {
      MainForm.Instance.ECGFileName = new string(ECGHeader.RecordName).TrimEnd((char)0);
      MainForm.Instance.DisableNoise();
      MainForm.Instance.Duration = Utils.TimeToText((double)ECGHeader.NumberOfSamplesPerSignal / ECGHeader.SamplingFrequency);
    }

    /// <summary>
    /// "{0,3}%" always gives four characters, e.g. 7 becomes "  7%" and 100 becomes "100%", so
    /// Delete4Char can replace the previous value in place. The first update replaces the "  0%"
    /// ending the "Downloading..." line. Duplicate values return before the cross-thread Invoke.
    /// </summary>
    private void UpdateProgress(int percentage) {
      if (IsFormClosing)
          return;
      string newProgressText = string.Format("{0, 3}", percentage) + "%";
      if (newProgressText == ProgressText)
          return;
      if (InvokeRequired) {
          this.Invoke(new UpdateProgressCallback(UpdateProgress), new object[] { percentage });
          return;
      }
      Delete4Char();
      LoadMessage.AppendText(newProgressText);
      ProgressText = newProgressText;
    }

    /// <summary>
    /// Ends a single-record step. PostDownload first re-enables the controls. On cancel or error it
    /// deletes the current record's local files (both .hea and .dat for a header/data record). On
    /// success an EDF record is loaded as fetal data; a finished header moves on to the data file;
    /// a finished data file is loaded through onLoadMITClick and a waiting replay resumes.
    /// </summary>
    private void ClientDownloadFileCompleted(object sender, AsyncCompletedEventArgs e) {
      PostDownload();

      if (e.Cancelled || e.Error != null) {
        if(EDFFormat)
          File.Delete(DatabaseLocalRepos + WaveLocal + ".edf");
        else {
          File.Delete(DatabaseLocalRepos + WaveLocal + hea);
          File.Delete(DatabaseLocalRepos + WaveLocal + dat);
        }
        if (e.Error != null && !IsFormClosing) {
          LoadMessage.AppendText("\r\nDownloading failed\r\n");
          LoadMessage.AppendText("Message: " + e.Error.Message + "\r\n");
        }
        return;
      }
      UpdateProgress(100);
      AddLine();

      if(EDFFormat) {
        LoadEDF(DatabaseLocalRepos + WaveLocal + ".edf", FileType.FileTypeFECG);        
        return;
      }

      if (HeaderDownLoad) {
        HeaderDownLoad = false;
        DownloadSignalDataFile();
        return;
      }
      btnPhysioNetCancelDownload.Enabled = false;
      onLoadMITClick(this, null);
      if ( MainForm.Instance.cmdReplayForm != null && 
           MainForm.Instance.cmdReplayForm.IsPlaying() &&
           MainForm.Instance.cmdReplayForm.IsWaiting()) {
        MainForm.Instance.cmdReplayForm.ResumePlaying();
      }
    }

    /// <summary>
    /// Completion handler for Download All: every path sets downloadCompletedEvent so the waiting
    /// worker always wakes, and a cancel or error also sets IsDownloadCanceled so the worker stops
    /// after this file.
    /// </summary>
    private void ClientDownloadAllFileCompleted(object sender, AsyncCompletedEventArgs e) {
      if (e.Cancelled || e.Error != null) {
        IsDownloadCanceled = true;
        if (e.Error != null && !IsFormClosing) {
          AppendLogMessage("\r\nDownloading failed\r\n");
          AppendLogMessage("Message: " + e.Error.Message + "\r\n");
        }

        downloadCompletedEvent.Set();

        return;
      }
      UpdateProgress(100);
      AddLine();

      downloadCompletedEvent.Set();
    }

    /// <summary>
    /// Forwards the percentage to UpdateProgress, which skips repeats and marshals to the UI
    /// thread.
    /// </summary>
    private void ClientDownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e) {
      UpdateProgress(e.ProgressPercentage);
    }

    /// <summary>
    /// A zero-size local .dat counts as absent and is deleted. An existing file loads at once and
    /// resumes a waiting replay. Otherwise the download starts, PreDownload locks the UI and a
    /// playing replay is paused until the completion handler resumes it.
    /// </summary>
    private void DownloadSignalDataFile() {
      string targetFile = DatabaseLocalRepos + WaveLocal + dat;
      if (File.Exists(targetFile) && Utils.FileSize(targetFile) == 0) {
        File.Delete(targetFile);
      }
      if (File.Exists(targetFile)) {
        AddLine("Data file already found on local PC");
        onLoadMITClick(this, null);
        if ( MainForm.Instance.cmdReplayForm != null &&
             MainForm.Instance.cmdReplayForm.IsPlaying() &&
             MainForm.Instance.cmdReplayForm.IsWaiting()) {
          MainForm.Instance.cmdReplayForm.ResumePlaying();
        }
        return;
      }
      LoadMessage.AppendText("Downloading data file from the internet:   0%");
      btnPhysioNetCancelDownload.Enabled = true;
      try {
        CheckDiskFreeSize();

        DownloadFile(physioNetWebUrl + Wave + dat, targetFile,
          this.ClientDownloadFileCompleted);
        PreDownload();
        if (MainForm.Instance.cmdReplayForm != null && MainForm.Instance.cmdReplayForm.IsPlaying()) {
          MainForm.Instance.cmdReplayForm.PausePlaying();
        }
      } catch (Exception ex) {
        AddLine(ex.Message);
        btnPhysioNetCancelDownload.Enabled = true;
      }
    }

    /// <summary>
    /// Removes the last four characters of the log, which hold the previous percentage text.
    /// </summary>
    private void Delete4Char() {
      LoadMessage.SelectionStart = LoadMessage.TextLength - 4;
      LoadMessage.SelectionLength = 4;
      LoadMessage.SelectedText = "";
    }

    /// <summary>
    /// Cancelling makes the completion handler see Cancelled and delete the partial files.
    /// </summary>
    private void TimerPingPhysionet(Object myObject, EventArgs myEventArgs) {
      if(!MainForm.Instance.PingPhysionetSite()) {
        client.CancelAsync();
        return;
      }
    }

    /// <summary>
    /// 0x100000 × 100 = 104,857,600 bytes (100 MiB); below that the user is warned, but the
    /// download still goes ahead.
    /// </summary>
    private void CheckDiskFreeSize() {
      long freeSize = Utils.GetDiskFreeSpace("C:\\");
      if (freeSize < 0x100000 * 100) {
        MessageBox.Show("Warning: the download may be failed because there is not enough free space (C:)", "Warning" , MessageBoxButtons.OK, MessageBoxIcon.Warning );
      }
    }

    /// <summary>
    /// Starts the ping timer, clears the progress text and disables every control that could start
    /// another load; the wait cursor covers the form but not the cancel button.
    /// </summary>
    private void PreDownload() {
      timerPing.Start();
      ProgressText = "";
      btnPhysioNetDownload.Enabled = false;
      btnDownloadAllRecord.Enabled = false;
      listPhysioNetRecordName.Enabled = false;
      panel2.Enabled = false;
      listPhysioNetDatabase.Enabled = false;
      Cursor = Cursors.WaitCursor;
      btnPhysioNetCancelDownload.Cursor = Cursors.Default;
    }

    /// <summary>
    /// Undoes PreDownload but leaves the cancel button's state to the caller.
    /// </summary>
    private void PostDownload() {
      timerPing.Stop();
      btnPhysioNetDownload.Enabled = true;
      btnDownloadAllRecord.Enabled = true;
      listPhysioNetRecordName.Enabled = true;
      panel2.Enabled = true;
      listPhysioNetDatabase.Enabled = true;
      Cursor = Cursors.Default;
    }

    /// <summary>
    /// An EDF database downloads one .edf file, otherwise the header comes first. An existing
    /// non-empty local file skips its download: an EDF loads directly, and a header goes on to the
    /// data file. HeaderDownLoad is set once the transfer has started so the completion handler
    /// fetches the .dat next.
    /// </summary>
    private void onDownloadClick(object sender, EventArgs e) {
      HeaderDownLoad = false;
      Directory.CreateDirectory(Utils.PhysionetRepos);
      string targetFile = EDFFormat ?
        DatabaseLocalRepos + WaveLocal + ".edf" : DatabaseLocalRepos + WaveLocal + hea;
      string fileLink = EDFFormat ? 
        physioNetWebUrl + Wave + ".edf" : physioNetWebUrl + Wave + hea;
      // has a bad zero size file
      if (File.Exists(targetFile) && Utils.FileSize(targetFile) == 0) {
        File.Delete(targetFile);
      }
      if (File.Exists(targetFile)) {
        if(EDFFormat){
          AddLine("Record file already found on local PC");
          LoadEDF(targetFile, FileType.FileTypeFECG);
        }
        else{
          AddLine("Header file already found on local PC");
          DownloadSignalDataFile();
        }
        return;
      }
      if(EDFFormat){
        LoadMessage.AppendText("Downloading record file from the internet:   0%");
      }
      else {
        LoadMessage.AppendText("Downloading header file from the internet:   0%");
      }
      try {
        CheckDiskFreeSize();

        DownloadFile(fileLink, targetFile,
          this.ClientDownloadFileCompleted);
        PreDownload();
        HeaderDownLoad = true;
        if (MainForm.Instance.cmdReplayForm != null && MainForm.Instance.cmdReplayForm.IsPlaying()) {
          MainForm.Instance.cmdReplayForm.PausePlaying();
        }
      } catch (Exception ex) {
        AddLine(ex.Message);
      }
    }

    /// <summary>
    /// Builds parallel remote and local name arrays, the local name dropping everything up to the
    /// first '/'. The EDF flag and the arrays are captured on the UI thread before the worker
    /// starts, because the worker must not read controls. As a background thread it does not keep
    /// the process alive.
    /// </summary>
    private void onDownloadAllRecordClick(object sender, EventArgs e) {
      Directory.CreateDirectory(Utils.PhysionetRepos);

      ArrayList localRecordArrayList = new ArrayList();
      ArrayList remoteRecordArraylist = new ArrayList();

      foreach (object oRecord in listPhysioNetRecordName.Items) {
        string record = oRecord.ToString();
        remoteRecordArraylist.Add(record);
        int index = record.IndexOf("/");
        if (index != -1) {
          record = record.Substring(index + 1);
        }
        localRecordArrayList.Add(record);
      }

      if (MainForm.Instance.cmdReplayForm != null && MainForm.Instance.cmdReplayForm.IsPlaying()) {
        MainForm.Instance.cmdReplayForm.PausePlaying();
      }

      string[] localRecordList = (string[])localRecordArrayList.ToArray(typeof(string));
      string[] remoteRecordList = (string[])remoteRecordArraylist.ToArray(typeof(string));

      bool isEdf = EDFFormat;
      Thread downloadThread = new Thread(() => {
        IsDownloadCanceled = false;
        this.BeginInvoke((MethodInvoker)delegate() {
          PreDownload();
          btnAcceptLead.Visible = false;
          btnPhysioNetCancelDownload.Enabled = true;
        });
        DownloadAllThread(isEdf, physioNetWebUrl, localRecordList, remoteRecordList);
        if (!IsFormClosing)
          this.BeginInvoke((MethodInvoker)delegate() {
            PostDownload();
            btnPhysioNetCancelDownload.Enabled = false;
          });
      });
      downloadThread.IsBackground = true;
      downloadThread.Start(); 
    }

    // thread func
    private void DownloadAllThread(bool isEdf, string dbUrl, string[] localRecordList, string[] remoteRecordList) {
      // For each record it resets the gate, starts the file, waits, and on cancel deletes only the
      // file in progress and stops. Header/data records do the header and then the .dat. Files
      // finished before a cancel stay on disk.
      if (isEdf) {
        for (int i = 0; i < localRecordList.Length; ++i) {
          string record = localRecordList[i];
          downloadCompletedEvent.Reset();
          DoDownloadAllEDFFile(dbUrl, record, remoteRecordList[i]);
          downloadCompletedEvent.WaitOne();
          if (IsDownloadCanceled) {
            File.Delete(DatabaseLocalRepos + record + ".edf");
            return;
          }
        }
      } else {
        for (int i = 0; i < localRecordList.Length; ++i) {
          string localRecord = localRecordList[i];
          string remoteRecord = remoteRecordList[i];
          AddLine(string.Format("check {0}", localRecord));
          downloadCompletedEvent.Reset();
          DoDownloadAllHeaderFile(dbUrl, localRecord, remoteRecord);
          downloadCompletedEvent.WaitOne();
          if (IsDownloadCanceled) {
            File.Delete(DatabaseLocalRepos + localRecord + hea);
            return;
          }
          downloadCompletedEvent.Reset();
          DoDownloadAllSignalFile(dbUrl, localRecord, remoteRecord);
          downloadCompletedEvent.WaitOne();
          if (IsDownloadCanceled) {
            File.Delete(DatabaseLocalRepos + localRecord + dat);
            return;
          }
        }
      }
      AddLine("download all completed");
    }

    // under working thread
    private void DoDownloadAllEDFFile(string dbUrl, string record, string remoteRecord) {
      // A zero-size file is deleted and downloaded again, and an existing file signals the gate at
      // once. If starting the download throws, it marks the batch cancelled and signals so the
      // waiting loop does not block.
      string targetFile = DatabaseLocalRepos + record + ".edf";
      if (File.Exists(targetFile) && Utils.FileSize(targetFile) == 0) {
        File.Delete(targetFile);
      }
      if (File.Exists(targetFile)) {
        AddLine("Record file already found on local PC");
        downloadCompletedEvent.Set();
        return;
      }
      AddLine(string.Format("prepare download record file - {0}", record));
      AppendLogMessage("Downloading record file from the internet:   0%");
      try {
        ProgressText = "";
        DownloadFile(dbUrl + remoteRecord + ".edf", targetFile,
          this.ClientDownloadAllFileCompleted);
      } catch (Exception ex) {
        AddLine(ex.Message);
        IsDownloadCanceled = true;
        downloadCompletedEvent.Set();
      }
    }

    // under working thread
    private void DoDownloadAllHeaderFile(string dbUrl, string localRecord, string remoteRecord) {
      // Same skip, start and error pattern as DoDownloadAllEDFFile, for the .hea file.
      string targetFile = DatabaseLocalRepos + localRecord + hea;
      if (File.Exists(targetFile) && Utils.FileSize(targetFile) == 0) {
        File.Delete(targetFile);
      }
      if (File.Exists(targetFile)) {
        AddLine("Header file already found on local PC");
        downloadCompletedEvent.Set();
        return;
      }
      AddLine(string.Format("prepare download header file - {0}", localRecord));
      AppendLogMessage("Downloading header file from the internet:   0%");
      try {
        ProgressText = "";
        DownloadFile(dbUrl + remoteRecord + hea, targetFile,
          this.ClientDownloadAllFileCompleted);
      } catch (Exception ex) {
        AddLine(ex.Message);
        IsDownloadCanceled = true;
        downloadCompletedEvent.Set();
      }
    }

    // under working thread
    private void DoDownloadAllSignalFile(string dbUrl, string localRecord, string remoteRecord) {
      // Same pattern for the .dat file, which the loop requests only after the header step
      // succeeded.
      string targetFile = DatabaseLocalRepos + localRecord + dat;
      if (File.Exists(targetFile) && Utils.FileSize(targetFile) == 0) {
        File.Delete(targetFile);
      }
      if (File.Exists(targetFile)) {
        AddLine("Data file already found on local PC");
        downloadCompletedEvent.Set();
        return;
      }
      AddLine(string.Format("prepare download data file - {0}", localRecord));
      AppendLogMessage("Downloading data file from the internet:   0%");
      try {
        ProgressText = "";
        DownloadFile(dbUrl + remoteRecord + dat, targetFile,
          this.ClientDownloadAllFileCompleted);
      } catch (Exception ex) {
        AddLine(ex.Message);
        IsDownloadCanceled = true;
        downloadCompletedEvent.Set();
      }
    }

    /// <summary>
    /// Tries each mirror root in order and uses the first that reports the file; if none does, the
    /// index stays 0 and the first mirror is used. The progress and completion handlers are
    /// attached before the async start, and client is pointed at this transfer so cancel can reach
    /// it.
    /// </summary>
    private void DownloadFile(string fileLink, string filePath, AsyncCompletedEventHandler completedHandler) {
      int nLinkIndex = 0; 
      string[] urlLinks = PhysionetWebsite.Instance.UrlLinks;
      for (int i = 0; i<urlLinks.Length; i++) {
        if (NetUtils.RemoteFileExists(urlLinks[i]+fileLink)) {
          nLinkIndex = i;
          break;
        }
      }

      Uri downloadLink = new Uri(urlLinks[nLinkIndex] + fileLink);
      using (WebClient localClient = new WebClient()) // avoid resource leaking
      {
          client = localClient;
          client.DownloadProgressChanged +=
              new DownloadProgressChangedEventHandler(ClientDownloadProgressChanged);
          client.DownloadFileCompleted +=
              new AsyncCompletedEventHandler(completedHandler);
          client.DownloadFileAsync(downloadLink, filePath);
      }
    }

    /// <summary>
    /// The flag is set before CancelAsync so the Download All worker sees the cancel when its gate
    /// opens.
    /// </summary>
    private void onCancelDownloadClick(object sender, EventArgs e) {
      IsDownloadCanceled = true;
      client.CancelAsync();
      btnPhysioNetCancelDownload.Enabled = false;
    }

    /// <summary>
    /// Enables Download All only with a selection and clears the record list. An unlicensed fetal
    /// entry stops there. Otherwise resource "PhysioNetDatabases.&lt;index+1&gt;.txt" is read
    /// (index 0 reads 1.txt): its first line is the URL path and every other line is a record.
    /// Download stays disabled until a record is picked.
    /// </summary>
    private void onPhysioNetDatabaseSelectedIndexChanged(object sender, EventArgs e) {
      btnDownloadAllRecord.Enabled = (listPhysioNetDatabase.SelectedIndex != -1);
      if (listPhysioNetDatabase.SelectedIndex == -1) {
        return;
      }
      listPhysioNetRecordName.Items.Clear();

      // FECG license check
      if (listPhysioNetDatabase.SelectedIndex == FECG_INDEX && 
          !AssistantLicence.SupportFECG) {
        return;
      }

      StreamReader sr = new StreamReader(Assembly.GetExecutingAssembly().
        GetManifestResourceStream("Multichannel_ECG.PhysionetDatabases." + (listPhysioNetDatabase.SelectedIndex + 1) + ".txt"));
      string[] record = new string[600];
      int i = 0;
      while (sr.EndOfStream == false) {
        record[i++] = sr.ReadLine();
      }
      sr.Close();
      physioNetWebUrl = record[0];
      for (int j = 1; j < i; j++)
        listPhysioNetRecordName.Items.Add(record[j]);
      btnPhysioNetDownload.Enabled = false;
    }

    /// <summary>
    /// Splits the entry into Wave (remote path) and WaveLocal (text after the first '/') and
    /// enables Download.
    /// </summary>
    private void onPhysioNetRecordNameSelectedIndexChanged(object sender, EventArgs e) {
      if (listPhysioNetRecordName.SelectedItem == null)
        return;
      Wave = listPhysioNetRecordName.SelectedItem.ToString();
      int index = Wave.IndexOf("/");
      if (index == -1) {
        WaveLocal = Wave;
      }
      else {
        WaveLocal = Wave.Substring(index + 1);
      }
      btnPhysioNetDownload.Enabled = true;
    }

    /// <summary>
    /// Only a mapping without duplicate leads reaches the data load; the button is hidden first so
    /// the same header is not accepted twice.
    /// </summary>
    private void onAcceptLeadClick(object sender, EventArgs e) {
      if (!ValidateMapping())
        return;
      btnAcceptLead.Visible = false;
      LoadMITSignalFile();
    }

    private void onCloseClick(object sender, EventArgs e) {
      Close();
    }

    /// <summary>
    /// Frees the native header and sets IsFormClosing so pending log and progress callbacks stop
    /// writing, then cancels any running transfer.
    /// </summary>
    private void onFormClosing(object sender, FormClosingEventArgs e) { 
      FreeECGHeader();
      IsFormClosing = true;
      if (client != null) {
        client.CancelAsync();
      }
    }

  }
}
