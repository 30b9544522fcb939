namespace MECG
{
    partial class SignalGraphForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SignalGraphForm));
            this.panelControl = new System.Windows.Forms.Panel();
            this.numYMax = new System.Windows.Forms.NumericUpDown();
            this.labelYMax = new System.Windows.Forms.Label();
            this.numYMin = new System.Windows.Forms.NumericUpDown();
            this.labelYMin = new System.Windows.Forms.Label();
            this.numDuration = new System.Windows.Forms.NumericUpDown();
            this.labelDuration = new System.Windows.Forms.Label();
            this.numStart = new System.Windows.Forms.NumericUpDown();
            this.labelStart = new System.Windows.Forms.Label();
            this.comboLead = new System.Windows.Forms.ComboBox();
            this.labelLead = new System.Windows.Forms.Label();
            this.panelGraph = new System.Windows.Forms.Panel();
            this.panelControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numYMax)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numYMin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numDuration)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numStart)).BeginInit();
            this.SuspendLayout();
            // 
            // panelControl
            // 
            this.panelControl.Controls.Add(this.numYMax);
            this.panelControl.Controls.Add(this.labelYMax);
            this.panelControl.Controls.Add(this.numYMin);
            this.panelControl.Controls.Add(this.labelYMin);
            this.panelControl.Controls.Add(this.numDuration);
            this.panelControl.Controls.Add(this.labelDuration);
            this.panelControl.Controls.Add(this.numStart);
            this.panelControl.Controls.Add(this.labelStart);
            this.panelControl.Controls.Add(this.comboLead);
            this.panelControl.Controls.Add(this.labelLead);
            this.panelControl.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelControl.Location = new System.Drawing.Point(0, 405);
            this.panelControl.Name = "panelControl";
            this.panelControl.Size = new System.Drawing.Size(684, 37);
            this.panelControl.TabIndex = 0;
            // 
            // numYMax
            // 
            this.numYMax.DecimalPlaces = 2;
            this.numYMax.Increment = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            this.numYMax.Location = new System.Drawing.Point(591, 6);
            this.numYMax.Maximum = new decimal(new int[] {
            6,
            0,
            0,
            0});
            this.numYMax.Minimum = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            this.numYMax.Name = "numYMax";
            this.numYMax.Size = new System.Drawing.Size(63, 25);
            this.numYMax.TabIndex = 9;
            this.numYMax.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numYMax.Value = new decimal(new int[] {
            55,
            0,
            0,
            65536});
            this.numYMax.ValueChanged += new System.EventHandler(this.onYMaxValueChanged);
            // 
            // labelYMax
            // 
            this.labelYMax.Location = new System.Drawing.Point(536, 6);
            this.labelYMax.Name = "labelYMax";
            this.labelYMax.Size = new System.Drawing.Size(53, 25);
            this.labelYMax.TabIndex = 8;
            this.labelYMax.Text = "Y Max:";
            this.labelYMax.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // numYMin
            // 
            this.numYMin.DecimalPlaces = 2;
            this.numYMin.Increment = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            this.numYMin.Location = new System.Drawing.Point(470, 6);
            this.numYMin.Maximum = new decimal(new int[] {
            5,
            0,
            0,
            -2147418112});
            this.numYMin.Minimum = new decimal(new int[] {
            6,
            0,
            0,
            -2147483648});
            this.numYMin.Name = "numYMin";
            this.numYMin.Size = new System.Drawing.Size(63, 25);
            this.numYMin.TabIndex = 7;
            this.numYMin.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numYMin.Value = new decimal(new int[] {
            55,
            0,
            0,
            -2147418112});
            this.numYMin.ValueChanged += new System.EventHandler(this.onYMinValueChanged);
            // 
            // labelYMin
            // 
            this.labelYMin.Location = new System.Drawing.Point(404, 6);
            this.labelYMin.Name = "labelYMin";
            this.labelYMin.Size = new System.Drawing.Size(64, 25);
            this.labelYMin.TabIndex = 6;
            this.labelYMin.Text = "Y Min:";
            this.labelYMin.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // numDuration
            // 
            this.numDuration.Location = new System.Drawing.Point(335, 6);
            this.numDuration.Maximum = new decimal(new int[] {
            60,
            0,
            0,
            0});
            this.numDuration.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numDuration.Name = "numDuration";
            this.numDuration.Size = new System.Drawing.Size(63, 25);
            this.numDuration.TabIndex = 5;
            this.numDuration.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numDuration.Value = new decimal(new int[] {
            8,
            0,
            0,
            0});
            this.numDuration.ValueChanged += new System.EventHandler(this.onDurationValueChanged);
            // 
            // labelDuration
            // 
            this.labelDuration.Location = new System.Drawing.Point(269, 6);
            this.labelDuration.Name = "labelDuration";
            this.labelDuration.Size = new System.Drawing.Size(64, 25);
            this.labelDuration.TabIndex = 4;
            this.labelDuration.Text = "Duration:";
            this.labelDuration.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // numStart
            // 
            this.numStart.Location = new System.Drawing.Point(200, 6);
            this.numStart.Maximum = new decimal(new int[] {
            7200,
            0,
            0,
            0});
            this.numStart.Name = "numStart";
            this.numStart.Size = new System.Drawing.Size(63, 25);
            this.numStart.TabIndex = 3;
            this.numStart.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numStart.ValueChanged += new System.EventHandler(this.onStartValueChanged);
            // 
            // labelStart
            // 
            this.labelStart.Location = new System.Drawing.Point(154, 6);
            this.labelStart.Name = "labelStart";
            this.labelStart.Size = new System.Drawing.Size(44, 25);
            this.labelStart.TabIndex = 2;
            this.labelStart.Text = "Start:";
            this.labelStart.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // comboLead
            // 
            this.comboLead.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboLead.FormattingEnabled = true;
            this.comboLead.Items.AddRange(new object[] {
            "I",
            "II",
            "III",
            "aVR",
            "aVL",
            "aVF",
            "V1",
            "V2",
            "V3",
            "V4",
            "V5",
            "V6"});
            this.comboLead.Location = new System.Drawing.Point(62, 6);
            this.comboLead.Name = "comboLead";
            this.comboLead.Size = new System.Drawing.Size(83, 25);
            this.comboLead.TabIndex = 1;
            this.comboLead.SelectedIndexChanged += new System.EventHandler(this.onLeadSelectedIndexChanged);
            // 
            // labelLead
            // 
            this.labelLead.Location = new System.Drawing.Point(6, 6);
            this.labelLead.Name = "labelLead";
            this.labelLead.Size = new System.Drawing.Size(54, 25);
            this.labelLead.TabIndex = 0;
            this.labelLead.Text = "Lead:";
            this.labelLead.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // panelGraph
            // 
            this.panelGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelGraph.Location = new System.Drawing.Point(0, 0);
            this.panelGraph.Name = "panelGraph";
            this.panelGraph.Size = new System.Drawing.Size(684, 405);
            this.panelGraph.TabIndex = 1;
            // 
            // SignalGraphForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(684, 442);
            this.Controls.Add(this.panelGraph);
            this.Controls.Add(this.panelControl);
            this.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.MinimumSize = new System.Drawing.Size(700, 450);
            this.Name = "SignalGraphForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ECG Signal";
            this.panelControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numYMax)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numYMin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numDuration)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numStart)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panelControl;
        private System.Windows.Forms.Label labelLead;
        private System.Windows.Forms.ComboBox comboLead;
        private System.Windows.Forms.Label labelStart;
        private System.Windows.Forms.NumericUpDown numStart;
        private System.Windows.Forms.NumericUpDown numDuration;
        private System.Windows.Forms.Label labelDuration;
        private System.Windows.Forms.NumericUpDown numYMin;
        private System.Windows.Forms.Label labelYMin;
        private System.Windows.Forms.NumericUpDown numYMax;
        private System.Windows.Forms.Label labelYMax;
        private System.Windows.Forms.Panel panelGraph;
    }
}
