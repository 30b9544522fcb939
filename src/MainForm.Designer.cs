namespace MECG
{
    partial class MainForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelRecord = new System.Windows.Forms.Label();
            this.lblECGFileName = new System.Windows.Forms.Label();
            this.labelDuration = new System.Windows.Forms.Label();
            this.lblDuration = new System.Windows.Forms.Label();
            this.btnLoadECGFile = new System.Windows.Forms.Button();
            this.btnSignalGraph = new System.Windows.Forms.Button();
            this.btnReplay = new System.Windows.Forms.Button();
            this.labelCommandLog = new System.Windows.Forms.Label();
            this.txtCommandLog = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // labelRecord
            // 
            this.labelRecord.AutoSize = true;
            this.labelRecord.Location = new System.Drawing.Point(12, 12);
            this.labelRecord.Name = "labelRecord";
            this.labelRecord.Size = new System.Drawing.Size(45, 14);
            this.labelRecord.TabIndex = 0;
            this.labelRecord.Text = "Record:";
            // 
            // lblECGFileName
            // 
            this.lblECGFileName.Location = new System.Drawing.Point(80, 12);
            this.lblECGFileName.Name = "lblECGFileName";
            this.lblECGFileName.Size = new System.Drawing.Size(400, 14);
            this.lblECGFileName.TabIndex = 1;
            // 
            // labelDuration
            // 
            this.labelDuration.AutoSize = true;
            this.labelDuration.Location = new System.Drawing.Point(12, 34);
            this.labelDuration.Name = "labelDuration";
            this.labelDuration.Size = new System.Drawing.Size(52, 14);
            this.labelDuration.TabIndex = 2;
            this.labelDuration.Text = "Duration:";
            // 
            // lblDuration
            // 
            this.lblDuration.Location = new System.Drawing.Point(80, 34);
            this.lblDuration.Name = "lblDuration";
            this.lblDuration.Size = new System.Drawing.Size(400, 14);
            this.lblDuration.TabIndex = 3;
            // 
            // btnLoadECGFile
            // 
            this.btnLoadECGFile.Location = new System.Drawing.Point(12, 60);
            this.btnLoadECGFile.Name = "btnLoadECGFile";
            this.btnLoadECGFile.Size = new System.Drawing.Size(120, 23);
            this.btnLoadECGFile.TabIndex = 4;
            this.btnLoadECGFile.Text = "Load ECG File...";
            this.btnLoadECGFile.UseVisualStyleBackColor = true;
            this.btnLoadECGFile.Click += new System.EventHandler(this.onLoadECGFileClick);
            // 
            // btnSignalGraph
            // 
            this.btnSignalGraph.Location = new System.Drawing.Point(138, 60);
            this.btnSignalGraph.Name = "btnSignalGraph";
            this.btnSignalGraph.Size = new System.Drawing.Size(120, 23);
            this.btnSignalGraph.TabIndex = 5;
            this.btnSignalGraph.Text = "Signal Graph...";
            this.btnSignalGraph.UseVisualStyleBackColor = true;
            this.btnSignalGraph.Click += new System.EventHandler(this.onSignalGraphClick);
            // 
            // btnReplay
            // 
            this.btnReplay.Location = new System.Drawing.Point(264, 60);
            this.btnReplay.Name = "btnReplay";
            this.btnReplay.Size = new System.Drawing.Size(120, 23);
            this.btnReplay.TabIndex = 6;
            this.btnReplay.Text = "Replay...";
            this.btnReplay.UseVisualStyleBackColor = true;
            this.btnReplay.Click += new System.EventHandler(this.onReplayClick);
            // 
            // labelCommandLog
            // 
            this.labelCommandLog.AutoSize = true;
            this.labelCommandLog.Location = new System.Drawing.Point(12, 94);
            this.labelCommandLog.Name = "labelCommandLog";
            this.labelCommandLog.Size = new System.Drawing.Size(78, 14);
            this.labelCommandLog.TabIndex = 7;
            this.labelCommandLog.Text = "Command Log";
            // 
            // txtCommandLog
            // 
            this.txtCommandLog.AcceptsReturn = true;
            this.txtCommandLog.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtCommandLog.Location = new System.Drawing.Point(12, 111);
            this.txtCommandLog.Multiline = true;
            this.txtCommandLog.Name = "txtCommandLog";
            this.txtCommandLog.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtCommandLog.Size = new System.Drawing.Size(480, 200);
            this.txtCommandLog.TabIndex = 8;
            this.txtCommandLog.WordWrap = false;
            // 
            // MainForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(504, 323);
            this.Controls.Add(this.txtCommandLog);
            this.Controls.Add(this.labelCommandLog);
            this.Controls.Add(this.btnReplay);
            this.Controls.Add(this.btnSignalGraph);
            this.Controls.Add(this.btnLoadECGFile);
            this.Controls.Add(this.lblDuration);
            this.Controls.Add(this.labelDuration);
            this.Controls.Add(this.lblECGFileName);
            this.Controls.Add(this.labelRecord);
            this.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "MivoZa MECG";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label labelRecord;
        private System.Windows.Forms.Label lblECGFileName;
        private System.Windows.Forms.Label labelDuration;
        private System.Windows.Forms.Label lblDuration;
        private System.Windows.Forms.Button btnLoadECGFile;
        private System.Windows.Forms.Button btnSignalGraph;
        private System.Windows.Forms.Button btnReplay;
        private System.Windows.Forms.Label labelCommandLog;
        private System.Windows.Forms.TextBox txtCommandLog;
    }
}
