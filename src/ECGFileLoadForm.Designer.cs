namespace MECG {
  partial class ECGFileLoadForm {
    private System.ComponentModel.IContainer components = null;

    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent() {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ECGFileLoadForm));
      this.LoadMessage = new System.Windows.Forms.TextBox();
      this.label1 = new System.Windows.Forms.Label();
      this.btnLoadMITFile = new System.Windows.Forms.Button();
      this.btnPhysioNetDownload = new System.Windows.Forms.Button();
      this.label2 = new System.Windows.Forms.Label();
      this.panel1 = new System.Windows.Forms.Panel();
      this.btnDownloadAllRecord = new System.Windows.Forms.Button();
      this.btnPhysioNetCancelDownload = new System.Windows.Forms.Button();
      this.listPhysioNetRecordName = new System.Windows.Forms.ListBox();
      this.label3 = new System.Windows.Forms.Label();
      this.LeadMapping = new System.Windows.Forms.DataGridView();
      this.label4 = new System.Windows.Forms.Label();
      this.btnAcceptLead = new System.Windows.Forms.Button();
      this.btnLoadAHAFileECGVersion = new System.Windows.Forms.Button();
      this.panel2 = new System.Windows.Forms.Panel();
      this.btnLoadEDFFile = new System.Windows.Forms.Button();
      this.btn_command_help = new System.Windows.Forms.Button();
      this.btnLoadMivoZaDefineRowData = new System.Windows.Forms.Button();
      this.btnLoadCSE = new System.Windows.Forms.Button();
      this.label5 = new System.Windows.Forms.Label();
      this.btnClose = new System.Windows.Forms.Button();
      this.listPhysioNetDatabase = new ListBoxEx();
      this.SLabel = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.MLead = new System.Windows.Forms.DataGridViewComboBoxColumn();
      this.panel1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.LeadMapping)).BeginInit();
      this.panel2.SuspendLayout();
      this.SuspendLayout();
      // 
      // LoadMessage
      // 
      this.LoadMessage.AcceptsReturn = true;
      this.LoadMessage.AcceptsTab = true;
      this.LoadMessage.BackColor = System.Drawing.Color.White;
      this.LoadMessage.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.LoadMessage.Location = new System.Drawing.Point(332, 23);
      this.LoadMessage.Multiline = true;
      this.LoadMessage.Name = "LoadMessage";
      this.LoadMessage.ReadOnly = true;
      this.LoadMessage.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
      this.LoadMessage.Size = new System.Drawing.Size(379, 356);
      this.LoadMessage.TabIndex = 0;
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.Location = new System.Drawing.Point(329, 7);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(104, 14);
      this.label1.TabIndex = 1;
      this.label1.Text = "Import Message Log";
      // 
      // btnLoadMITFile
      // 
      this.btnLoadMITFile.Location = new System.Drawing.Point(5, 23);
      this.btnLoadMITFile.Name = "btnLoadMITFile";
      this.btnLoadMITFile.Size = new System.Drawing.Size(104, 23);
      this.btnLoadMITFile.TabIndex = 2;
      this.btnLoadMITFile.Text = "Physionet (*.hea)";
      this.btnLoadMITFile.UseVisualStyleBackColor = true;
      this.btnLoadMITFile.Click += new System.EventHandler(this.onLoadMITClick);
      // 
      // btnPhysioNetDownload
      // 
      this.btnPhysioNetDownload.Enabled = false;
      this.btnPhysioNetDownload.Location = new System.Drawing.Point(216, 227);
      this.btnPhysioNetDownload.Name = "btnPhysioNetDownload";
      this.btnPhysioNetDownload.Size = new System.Drawing.Size(105, 23);
      this.btnPhysioNetDownload.TabIndex = 4;
      this.btnPhysioNetDownload.Text = "Download/Read";
      this.btnPhysioNetDownload.UseVisualStyleBackColor = true;
      this.btnPhysioNetDownload.Click += new System.EventHandler(this.onDownloadClick);
      // 
      // label2
      // 
      this.label2.AutoSize = true;
      this.label2.Location = new System.Drawing.Point(14, 125);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(57, 14);
      this.label2.TabIndex = 1;
      this.label2.Text = "Waveform";
      // 
      // panel1
      // 
      this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.panel1.Controls.Add(this.btnDownloadAllRecord);
      this.panel1.Controls.Add(this.btnPhysioNetCancelDownload);
      this.panel1.Controls.Add(this.listPhysioNetRecordName);
      this.panel1.Controls.Add(this.listPhysioNetDatabase);
      this.panel1.Controls.Add(this.btnPhysioNetDownload);
      this.panel1.Controls.Add(this.label3);
      this.panel1.Controls.Add(this.label2);
      this.panel1.Location = new System.Drawing.Point(2, 92);
      this.panel1.Name = "panel1";
      this.panel1.Size = new System.Drawing.Size(324, 258);
      this.panel1.TabIndex = 6;
      // 
      // btnDownloadAllRecord
      // 
      this.btnDownloadAllRecord.Enabled = false;
      this.btnDownloadAllRecord.Location = new System.Drawing.Point(4, 227);
      this.btnDownloadAllRecord.Name = "btnDownloadAllRecord";
      this.btnDownloadAllRecord.Size = new System.Drawing.Size(105, 23);
      this.btnDownloadAllRecord.TabIndex = 10;
      this.btnDownloadAllRecord.Text = "Download All";
      this.btnDownloadAllRecord.UseVisualStyleBackColor = true;
      this.btnDownloadAllRecord.Click += new System.EventHandler(this.onDownloadAllRecordClick);
      // 
      // btnPhysioNetCancelDownload
      // 
      this.btnPhysioNetCancelDownload.Enabled = false;
      this.btnPhysioNetCancelDownload.Location = new System.Drawing.Point(110, 227);
      this.btnPhysioNetCancelDownload.Name = "btnPhysioNetCancelDownload";
      this.btnPhysioNetCancelDownload.Size = new System.Drawing.Size(105, 23);
      this.btnPhysioNetCancelDownload.TabIndex = 9;
      this.btnPhysioNetCancelDownload.Text = "Cancel Download";
      this.btnPhysioNetCancelDownload.UseVisualStyleBackColor = true;
      this.btnPhysioNetCancelDownload.Click += new System.EventHandler(this.onCancelDownloadClick);
      // 
      // listPhysioNetRecordName
      // 
      this.listPhysioNetRecordName.FormattingEnabled = true;
      this.listPhysioNetRecordName.ItemHeight = 14;
      this.listPhysioNetRecordName.Location = new System.Drawing.Point(95, 125);
      this.listPhysioNetRecordName.Name = "listPhysioNetRecordName";
      this.listPhysioNetRecordName.Size = new System.Drawing.Size(226, 88);
      this.listPhysioNetRecordName.TabIndex = 8;
      this.listPhysioNetRecordName.SelectedIndexChanged += new System.EventHandler(this.onPhysioNetRecordNameSelectedIndexChanged);
      // 
      // label3
      // 
      this.label3.AutoSize = true;
      this.label3.Location = new System.Drawing.Point(3, 4);
      this.label3.Name = "label3";
      this.label3.Size = new System.Drawing.Size(133, 14);
      this.label3.TabIndex = 1;
      this.label3.Text = "Download From Physionet";
      // 
      // LeadMapping
      // 
      this.LeadMapping.AllowUserToAddRows = false;
      this.LeadMapping.AllowUserToDeleteRows = false;
      this.LeadMapping.AllowUserToResizeColumns = false;
      this.LeadMapping.AllowUserToResizeRows = false;
      this.LeadMapping.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      this.LeadMapping.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.SLabel,
            this.MLead});
      this.LeadMapping.Location = new System.Drawing.Point(717, 23);
      this.LeadMapping.Name = "LeadMapping";
      this.LeadMapping.RowHeadersVisible = false;
      this.LeadMapping.Size = new System.Drawing.Size(206, 356);
      this.LeadMapping.TabIndex = 7;
      // 
      // label4
      // 
      this.label4.AutoSize = true;
      this.label4.Location = new System.Drawing.Point(714, 7);
      this.label4.Name = "label4";
      this.label4.Size = new System.Drawing.Size(115, 14);
      this.label4.TabIndex = 1;
      this.label4.Text = "Label to Lead mapping";
      // 
      // btnAcceptLead
      // 
      this.btnAcceptLead.Location = new System.Drawing.Point(570, 320);
      this.btnAcceptLead.Name = "btnAcceptLead";
      this.btnAcceptLead.Size = new System.Drawing.Size(115, 23);
      this.btnAcceptLead.TabIndex = 8;
      this.btnAcceptLead.Text = "Accept Leads";
      this.btnAcceptLead.UseVisualStyleBackColor = true;
      this.btnAcceptLead.Visible = false;
      this.btnAcceptLead.Click += new System.EventHandler(this.onAcceptLeadClick);
      // 
      // btnLoadAHAFileECGVersion
      // 
      this.btnLoadAHAFileECGVersion.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.btnLoadAHAFileECGVersion.Location = new System.Drawing.Point(115, 52);
      this.btnLoadAHAFileECGVersion.Name = "btnLoadAHAFileECGVersion";
      this.btnLoadAHAFileECGVersion.Size = new System.Drawing.Size(92, 23);
      this.btnLoadAHAFileECGVersion.TabIndex = 9;
      this.btnLoadAHAFileECGVersion.Text = "AHA";
      this.btnLoadAHAFileECGVersion.UseVisualStyleBackColor = true;
      this.btnLoadAHAFileECGVersion.Click += new System.EventHandler(this.onLoadAHAFileECGVersionClick);
      // 
      // panel2
      // 
      this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.panel2.Controls.Add(this.btnLoadEDFFile);
      this.panel2.Controls.Add(this.btn_command_help);
      this.panel2.Controls.Add(this.btnLoadMivoZaDefineRowData);
      this.panel2.Controls.Add(this.btnLoadCSE);
      this.panel2.Controls.Add(this.btnLoadAHAFileECGVersion);
      this.panel2.Controls.Add(this.btnLoadMITFile);
      this.panel2.Controls.Add(this.label5);
      this.panel2.Location = new System.Drawing.Point(3, 4);
      this.panel2.Name = "panel2";
      this.panel2.Size = new System.Drawing.Size(323, 81);
      this.panel2.TabIndex = 10;
      // 
      // btnLoadEDFFile
      // 
      this.btnLoadEDFFile.Location = new System.Drawing.Point(5, 52);
      this.btnLoadEDFFile.Name = "btnLoadEDFFile";
      this.btnLoadEDFFile.Size = new System.Drawing.Size(104, 23);
      this.btnLoadEDFFile.TabIndex = 54;
      this.btnLoadEDFFile.Text = "EDF";
      this.btnLoadEDFFile.UseVisualStyleBackColor = true;
      this.btnLoadEDFFile.Click += new System.EventHandler(this.onLoadEDFClick);
      // 
      // btn_command_help
      // 
      this.btn_command_help.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
      this.btn_command_help.Image = ((System.Drawing.Image)(resources.GetObject("btn_command_help.Image")));
      this.btn_command_help.Location = new System.Drawing.Point(187, 26);
      this.btn_command_help.Name = "btn_command_help";
      this.btn_command_help.Size = new System.Drawing.Size(17, 17);
      this.btn_command_help.TabIndex = 53;
      this.btn_command_help.UseVisualStyleBackColor = true;
      this.btn_command_help.Click += new System.EventHandler(this.onCommandHelpClick);
      // 
      // btnLoadMivoZaDefineRowData
      // 
      this.btnLoadMivoZaDefineRowData.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.btnLoadMivoZaDefineRowData.Location = new System.Drawing.Point(115, 23);
      this.btnLoadMivoZaDefineRowData.Name = "btnLoadMivoZaDefineRowData";
      this.btnLoadMivoZaDefineRowData.Size = new System.Drawing.Size(92, 23);
      this.btnLoadMivoZaDefineRowData.TabIndex = 12;
      this.btnLoadMivoZaDefineRowData.Text = "MivoZa  ";
      this.btnLoadMivoZaDefineRowData.UseVisualStyleBackColor = true;
      this.btnLoadMivoZaDefineRowData.Click += new System.EventHandler(this.onLoadMivoZaDefineRowDataClick);
      // 
      // btnLoadCSE
      // 
      this.btnLoadCSE.Location = new System.Drawing.Point(215, 52);
      this.btnLoadCSE.Name = "btnLoadCSE";
      this.btnLoadCSE.Size = new System.Drawing.Size(85, 23);
      this.btnLoadCSE.TabIndex = 10;
      this.btnLoadCSE.Text = "CSE";
      this.btnLoadCSE.UseVisualStyleBackColor = true;
      this.btnLoadCSE.Click += new System.EventHandler(this.onLoadCSEClick);
      // 
      // label5
      // 
      this.label5.AutoSize = true;
      this.label5.Location = new System.Drawing.Point(5, 4);
      this.label5.Name = "label5";
      this.label5.Size = new System.Drawing.Size(140, 14);
      this.label5.TabIndex = 1;
      this.label5.Text = "Open file stored on local PC";
      // 
      // btnClose
      // 
      this.btnClose.Location = new System.Drawing.Point(3, 356);
      this.btnClose.Name = "btnClose";
      this.btnClose.Size = new System.Drawing.Size(75, 23);
      this.btnClose.TabIndex = 11;
      this.btnClose.Text = "Close";
      this.btnClose.UseVisualStyleBackColor = true;
      this.btnClose.Click += new System.EventHandler(this.onCloseClick);
      // 
      // listPhysioNetDatabase
      // 
      this.listPhysioNetDatabase.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
      this.listPhysioNetDatabase.FormattingEnabled = true;
      this.listPhysioNetDatabase.ItemHeight = 14;
      this.listPhysioNetDatabase.Location = new System.Drawing.Point(3, 20);
      this.listPhysioNetDatabase.Name = "listPhysioNetDatabase";
      this.listPhysioNetDatabase.Size = new System.Drawing.Size(318, 88);
      this.listPhysioNetDatabase.TabIndex = 7;
      this.listPhysioNetDatabase.SelectedIndexChanged += new System.EventHandler(this.onPhysioNetDatabaseSelectedIndexChanged);
      // 
      // SLabel
      // 
      this.SLabel.HeaderText = "Source Label";
      this.SLabel.Name = "SLabel";
      this.SLabel.ReadOnly = true;
      this.SLabel.Resizable = System.Windows.Forms.DataGridViewTriState.True;
      this.SLabel.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
      // 
      // MLead
      // 
      this.MLead.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
      this.MLead.HeaderText = "MECG Lead";
      this.MLead.Items.AddRange(new object[] {
            "I",
            "II",
            "V1",
            "V2",
            "V3",
            "V4",
            "V5",
            "V6",
            "None"});
      this.MLead.Name = "MLead";
      // 
      // ECGFileLoadForm
      // 
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
      this.ClientSize = new System.Drawing.Size(935, 384);
      this.Controls.Add(this.btnClose);
      this.Controls.Add(this.panel2);
      this.Controls.Add(this.btnAcceptLead);
      this.Controls.Add(this.LeadMapping);
      this.Controls.Add(this.panel1);
      this.Controls.Add(this.label4);
      this.Controls.Add(this.label1);
      this.Controls.Add(this.LoadMessage);
      this.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.MaximizeBox = false;
      this.Name = "ECGFileLoadForm";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "ECG File Load";
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.onFormClosing);
      this.Load += new System.EventHandler(this.onFormLoad);
      this.panel1.ResumeLayout(false);
      this.panel1.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.LeadMapping)).EndInit();
      this.panel2.ResumeLayout(false);
      this.panel2.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    private System.Windows.Forms.TextBox LoadMessage;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.Button btnLoadMITFile;
    private System.Windows.Forms.Button btnPhysioNetDownload;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.Panel panel1;
    private System.Windows.Forms.Label label3;
    private ListBoxEx listPhysioNetDatabase;
    private System.Windows.Forms.ListBox listPhysioNetRecordName;
    private System.Windows.Forms.Button btnPhysioNetCancelDownload;
    private System.Windows.Forms.DataGridView LeadMapping;
    private System.Windows.Forms.Label label4;
    private System.Windows.Forms.Button btnAcceptLead;
    private System.Windows.Forms.Button btnLoadAHAFileECGVersion;
    private System.Windows.Forms.Panel panel2;
    private System.Windows.Forms.Label label5;
    private System.Windows.Forms.Button btnLoadCSE;
    private System.Windows.Forms.Button btnLoadMivoZaDefineRowData;
    private System.Windows.Forms.Button btn_command_help;
    private System.Windows.Forms.Button btnLoadEDFFile;
    private System.Windows.Forms.Button btnClose;
    private System.Windows.Forms.Button btnDownloadAllRecord;
    private System.Windows.Forms.DataGridViewTextBoxColumn SLabel;
    private System.Windows.Forms.DataGridViewComboBoxColumn MLead;
  }
}
