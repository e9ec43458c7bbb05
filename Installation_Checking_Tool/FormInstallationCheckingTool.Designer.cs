using System.Windows.Forms;

namespace Installation_Checking_Tool
{
    partial class FormInstallationCheckingTool
    {
        private System.ComponentModel.IContainer components = null;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem toolStripMenuItemLanguage;
        private ToolStripMenuItem aboutToolStripMenuItemAbout;
        private ToolStripMenuItem englishToolStripMenuItem;
        private ToolStripMenuItem japaneseToolStripMenuItem;
        private Label LabelWV;
        private Label LabelWindowsVersion;
        private Label LabelRC;
        private Label LabelR;
        private Label LabelResult;
        private ToolStripMenuItem applicationToolStripMenuItem;
        private ToolStripMenuItem exitToolStripMenuItem;
        private ToolStripMenuItem selectReaderToolStripMenuItem;
        private ToolStripMenuItem refreshToolStripMenuItem;
        private Label LabelDIC;
        private Label LabelDriverName;
        private Label LabelDP;
        private Label LabelDriverPath;
        private RichTextBox RichTextBoxLogPath;
        private Label LabelLP;
        private Label LabelReaderCheck;        
        private DataGridView DataGridViewReaders;
        private DataGridViewTextBoxColumn ColumnReaderName;
        private DataGridViewTextBoxColumn ColumnFirmware;
        private DataGridViewTextBoxColumn ColumnDriver;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormInstallationCheckingTool));
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.applicationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.selectReaderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.refreshToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemLanguage = new System.Windows.Forms.ToolStripMenuItem();
            this.englishToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.japaneseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItemAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.LabelWV = new System.Windows.Forms.Label();
            this.LabelWindowsVersion = new System.Windows.Forms.Label();
            this.LabelRC = new System.Windows.Forms.Label();
            this.LabelR = new System.Windows.Forms.Label();
            this.LabelResult = new System.Windows.Forms.Label();
            this.LabelDIC = new System.Windows.Forms.Label();
            this.LabelDriverName = new System.Windows.Forms.Label();
            this.LabelDP = new System.Windows.Forms.Label();
            this.LabelDriverPath = new System.Windows.Forms.Label();
            this.RichTextBoxLogPath = new System.Windows.Forms.RichTextBox();
            this.LabelLP = new System.Windows.Forms.Label();
            this.LabelReaderCheck = new System.Windows.Forms.Label();
            this.DataGridViewReaders = new System.Windows.Forms.DataGridView();
            this.ColumnReaderName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnFirmware = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnDriver = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.menuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DataGridViewReaders)).BeginInit();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.applicationToolStripMenuItem,
            this.toolStripMenuItemLanguage,
            this.aboutToolStripMenuItemAbout});
            this.menuStrip1.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(498, 24);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // applicationToolStripMenuItem
            // 
            this.applicationToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.selectReaderToolStripMenuItem,
            this.refreshToolStripMenuItem,
            this.exitToolStripMenuItem});
            this.applicationToolStripMenuItem.Name = "applicationToolStripMenuItem";
            this.applicationToolStripMenuItem.Size = new System.Drawing.Size(80, 20);
            this.applicationToolStripMenuItem.Text = "Application";
            // 
            // selectReaderToolStripMenuItem
            // 
            this.selectReaderToolStripMenuItem.Name = "selectReaderToolStripMenuItem";
            this.selectReaderToolStripMenuItem.Size = new System.Drawing.Size(144, 22);
            this.selectReaderToolStripMenuItem.Text = "Select Reader";
            this.selectReaderToolStripMenuItem.Click += new System.EventHandler(this.selectReaderToolStripMenuItem_Click);
            // 
            // refreshToolStripMenuItem
            // 
            this.refreshToolStripMenuItem.Name = "refreshToolStripMenuItem";
            this.refreshToolStripMenuItem.Size = new System.Drawing.Size(144, 22);
            this.refreshToolStripMenuItem.Text = "Refresh";
            this.refreshToolStripMenuItem.Click += new System.EventHandler(this.refreshToolStripMenuItem_Click);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(144, 22);
            this.exitToolStripMenuItem.Text = "Exit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // toolStripMenuItemLanguage
            // 
            this.toolStripMenuItemLanguage.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.englishToolStripMenuItem,
            this.japaneseToolStripMenuItem});
            this.toolStripMenuItemLanguage.Name = "toolStripMenuItemLanguage";
            this.toolStripMenuItemLanguage.Size = new System.Drawing.Size(71, 20);
            this.toolStripMenuItemLanguage.Text = "Language";
            // 
            // englishToolStripMenuItem
            // 
            this.englishToolStripMenuItem.Name = "englishToolStripMenuItem";
            this.englishToolStripMenuItem.Size = new System.Drawing.Size(121, 22);
            this.englishToolStripMenuItem.Text = "English";
            this.englishToolStripMenuItem.Click += new System.EventHandler(this.englishToolStripMenuItem_Click);
            // 
            // japaneseToolStripMenuItem
            // 
            this.japaneseToolStripMenuItem.Checked = true;
            this.japaneseToolStripMenuItem.CheckOnClick = true;
            this.japaneseToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.japaneseToolStripMenuItem.Name = "japaneseToolStripMenuItem";
            this.japaneseToolStripMenuItem.Size = new System.Drawing.Size(121, 22);
            this.japaneseToolStripMenuItem.Text = "Japanese";
            this.japaneseToolStripMenuItem.Click += new System.EventHandler(this.japaneseToolStripMenuItem_Click);
            // 
            // aboutToolStripMenuItemAbout
            // 
            this.aboutToolStripMenuItemAbout.Name = "aboutToolStripMenuItemAbout";
            this.aboutToolStripMenuItemAbout.Size = new System.Drawing.Size(52, 20);
            this.aboutToolStripMenuItemAbout.Text = "About";
            this.aboutToolStripMenuItemAbout.Click += new System.EventHandler(this.aboutToolStripMenuItemAbout_Click);
            // 
            // LabelWV
            // 
            this.LabelWV.AutoSize = true;
            this.LabelWV.Location = new System.Drawing.Point(14, 34);
            this.LabelWV.Name = "LabelWV";
            this.LabelWV.Size = new System.Drawing.Size(92, 13);
            this.LabelWV.TabIndex = 1;
            this.LabelWV.Text = "Windows Version:";
            // 
            // LabelWindowsVersion
            // 
            this.LabelWindowsVersion.AutoSize = true;
            this.LabelWindowsVersion.Location = new System.Drawing.Point(14, 52);
            this.LabelWindowsVersion.Name = "LabelWindowsVersion";
            this.LabelWindowsVersion.Size = new System.Drawing.Size(35, 13);
            this.LabelWindowsVersion.TabIndex = 2;
            this.LabelWindowsVersion.Text = "label2";
            // 
            // LabelRC
            // 
            this.LabelRC.AutoSize = true;
            this.LabelRC.Location = new System.Drawing.Point(14, 123);
            this.LabelRC.Name = "LabelRC";
            this.LabelRC.Size = new System.Drawing.Size(84, 13);
            this.LabelRC.TabIndex = 4;
            this.LabelRC.Text = "Readers Check:";
            // 
            // LabelR
            // 
            this.LabelR.AutoSize = true;
            this.LabelR.Location = new System.Drawing.Point(14, 251);
            this.LabelR.Name = "LabelR";
            this.LabelR.Size = new System.Drawing.Size(40, 13);
            this.LabelR.TabIndex = 5;
            this.LabelR.Text = "Result:";
            // 
            // LabelResult
            // 
            this.LabelResult.AutoSize = true;
            this.LabelResult.Location = new System.Drawing.Point(78, 251);
            this.LabelResult.Name = "LabelResult";
            this.LabelResult.Size = new System.Drawing.Size(35, 13);
            this.LabelResult.TabIndex = 6;
            this.LabelResult.Text = "label4";
            // 
            // LabelDIC
            // 
            this.LabelDIC.AutoSize = true;
            this.LabelDIC.Location = new System.Drawing.Point(14, 77);
            this.LabelDIC.Name = "LabelDIC";
            this.LabelDIC.Size = new System.Drawing.Size(130, 13);
            this.LabelDIC.TabIndex = 7;
            this.LabelDIC.Text = "Drivers Installation Check:";
            // 
            // LabelDriverName
            // 
            this.LabelDriverName.AutoSize = true;
            this.LabelDriverName.Location = new System.Drawing.Point(14, 96);
            this.LabelDriverName.Name = "LabelDriverName";
            this.LabelDriverName.Size = new System.Drawing.Size(35, 13);
            this.LabelDriverName.TabIndex = 8;
            this.LabelDriverName.Text = "label5";
            // 
            // LabelDP
            // 
            this.LabelDP.AutoSize = true;
            this.LabelDP.Location = new System.Drawing.Point(14, 226);
            this.LabelDP.Name = "LabelDP";
            this.LabelDP.Size = new System.Drawing.Size(62, 13);
            this.LabelDP.TabIndex = 9;
            this.LabelDP.Text = "Driver path:";
            // 
            // LabelDriverPath
            // 
            this.LabelDriverPath.AutoSize = true;
            this.LabelDriverPath.Location = new System.Drawing.Point(95, 226);
            this.LabelDriverPath.Name = "LabelDriverPath";
            this.LabelDriverPath.Size = new System.Drawing.Size(35, 13);
            this.LabelDriverPath.TabIndex = 10;
            this.LabelDriverPath.Text = "label6";
            // 
            // RichTextBoxLogPath
            // 
            this.RichTextBoxLogPath.BackColor = System.Drawing.SystemColors.Control;
            this.RichTextBoxLogPath.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.RichTextBoxLogPath.Location = new System.Drawing.Point(16, 295);
            this.RichTextBoxLogPath.Name = "RichTextBoxLogPath";
            this.RichTextBoxLogPath.ReadOnly = true;
            this.RichTextBoxLogPath.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            this.RichTextBoxLogPath.Size = new System.Drawing.Size(470, 45);
            this.RichTextBoxLogPath.TabIndex = 13;
            this.RichTextBoxLogPath.Text = "";
            // 
            // LabelLP
            // 
            this.LabelLP.AutoSize = true;
            this.LabelLP.Location = new System.Drawing.Point(13, 277);
            this.LabelLP.Name = "LabelLP";
            this.LabelLP.Size = new System.Drawing.Size(182, 13);
            this.LabelLP.TabIndex = 14;
            this.LabelLP.Text = "Log Path: The log is stored in the file:";
            // 
            // LabelReaderCheck
            // 
            this.LabelReaderCheck.AutoSize = true;
            this.LabelReaderCheck.Location = new System.Drawing.Point(96, 123);
            this.LabelReaderCheck.Name = "LabelReaderCheck";
            this.LabelReaderCheck.Size = new System.Drawing.Size(35, 13);
            this.LabelReaderCheck.TabIndex = 15;
            this.LabelReaderCheck.Text = "label8";
            // 
            // DataGridViewReaders
            // 
            this.DataGridViewReaders.AllowUserToAddRows = false;
            this.DataGridViewReaders.AllowUserToDeleteRows = false;
            this.DataGridViewReaders.AllowUserToResizeRows = false;
            this.DataGridViewReaders.BackgroundColor = System.Drawing.SystemColors.ButtonHighlight;
            this.DataGridViewReaders.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.DataGridViewReaders.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnReaderName,
            this.ColumnFirmware,
            this.ColumnDriver});
            this.DataGridViewReaders.GridColor = System.Drawing.Color.DarkGray;
            this.DataGridViewReaders.Location = new System.Drawing.Point(17, 144);
            this.DataGridViewReaders.Name = "DataGridViewReaders";
            this.DataGridViewReaders.ReadOnly = true;
            this.DataGridViewReaders.RowHeadersVisible = false;
            this.DataGridViewReaders.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.DataGridViewReaders.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.DataGridViewReaders.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.DataGridViewReaders.Size = new System.Drawing.Size(469, 68);
            this.DataGridViewReaders.TabIndex = 16;
            // 
            // ColumnReaderName
            // 
            this.ColumnReaderName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.ColumnReaderName.HeaderText = "Reader Name";
            this.ColumnReaderName.MinimumWidth = 100;
            this.ColumnReaderName.Name = "ColumnReaderName";
            this.ColumnReaderName.ReadOnly = true;
            this.ColumnReaderName.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // ColumnFirmware
            // 
            this.ColumnFirmware.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.ColumnFirmware.HeaderText = "Firmware";
            this.ColumnFirmware.MinimumWidth = 100;
            this.ColumnFirmware.Name = "ColumnFirmware";
            this.ColumnFirmware.ReadOnly = true;
            this.ColumnFirmware.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // ColumnDriver
            // 
            this.ColumnDriver.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.ColumnDriver.HeaderText = "Driver Version";
            this.ColumnDriver.MinimumWidth = 100;
            this.ColumnDriver.Name = "ColumnDriver";
            this.ColumnDriver.ReadOnly = true;
            this.ColumnDriver.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // FormInstallationCheckingTool
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(498, 347);
            this.Controls.Add(this.DataGridViewReaders);
            this.Controls.Add(this.LabelReaderCheck);
            this.Controls.Add(this.LabelLP);
            this.Controls.Add(this.RichTextBoxLogPath);
            this.Controls.Add(this.LabelDriverPath);
            this.Controls.Add(this.LabelDP);
            this.Controls.Add(this.LabelDriverName);
            this.Controls.Add(this.LabelDIC);
            this.Controls.Add(this.LabelResult);
            this.Controls.Add(this.LabelR);
            this.Controls.Add(this.LabelRC);
            this.Controls.Add(this.LabelWindowsVersion);
            this.Controls.Add(this.LabelWV);
            this.Controls.Add(this.menuStrip1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "FormInstallationCheckingTool";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Installation Check Tool";
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DataGridViewReaders)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

    }
}
