namespace ElreTec.View
{
    partial class TimeConfig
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.mainTable = new NoFlickerTableLayout();
            this.layoutCloudOrLocalButtons = new NoFlickerFlowLayout();
            this.chooseAutoTZ = new System.Windows.Forms.RadioButton();
            this.chooseManualTZ = new System.Windows.Forms.RadioButton();
            this.tabs = new System.Windows.Forms.TabControl();
            this.autoTab = new System.Windows.Forms.TabPage();
            this.autoLayout = new NoFlickerTableLayout();
            this.localTz = new System.Windows.Forms.Label();
            this.lLocalTz = new System.Windows.Forms.Label();
            this.manualTab = new System.Windows.Forms.TabPage();
            this.manualLayout = new NoFlickerTableLayout();
            this.label1 = new System.Windows.Forms.Label();
            this.timezoneMajor = new System.Windows.Forms.ComboBox();
            this.timezoneMinor = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.infoManualTz = new System.Windows.Forms.Label();
            this.mainTable.SuspendLayout();
            this.layoutCloudOrLocalButtons.SuspendLayout();
            this.tabs.SuspendLayout();
            this.autoTab.SuspendLayout();
            this.autoLayout.SuspendLayout();
            this.manualTab.SuspendLayout();
            this.manualLayout.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainTable
            // 
            this.mainTable.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom
            | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.mainTable.ColumnCount = 1;
            this.mainTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.mainTable.Controls.Add(this.layoutCloudOrLocalButtons, 0, 0);
            this.mainTable.Controls.Add(this.tabs, 0, 1);
            this.mainTable.Location = new System.Drawing.Point(0, 0);
            this.mainTable.Name = "mainTable";
            this.mainTable.RowCount = 2;
            this.mainTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 55F));
            this.mainTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.mainTable.Size = new System.Drawing.Size(677, 464);
            this.mainTable.TabIndex = 52;
            // 
            // layoutCloudOrLocalButtons
            // 
            this.layoutCloudOrLocalButtons.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left
            | System.Windows.Forms.AnchorStyles.Right;
            this.layoutCloudOrLocalButtons.Controls.Add(this.chooseAutoTZ);
            this.layoutCloudOrLocalButtons.Controls.Add(this.chooseManualTZ);
            this.layoutCloudOrLocalButtons.Location = new System.Drawing.Point(3, 3);
            this.layoutCloudOrLocalButtons.Name = "layoutCloudOrLocalButtons";
            this.layoutCloudOrLocalButtons.Size = new System.Drawing.Size(671, 49);
            this.layoutCloudOrLocalButtons.TabIndex = 51;
            // 
            // chooseAutoTZ
            // 
            this.chooseAutoTZ.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom
            | System.Windows.Forms.AnchorStyles.Left;
            this.chooseAutoTZ.AutoSize = true;
            this.chooseAutoTZ.Checked = true;
            this.chooseAutoTZ.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.chooseAutoTZ.Location = new System.Drawing.Point(3, 3);
            this.chooseAutoTZ.Name = "chooseAutoTZ";
            this.chooseAutoTZ.Size = new System.Drawing.Size(163, 22);
            this.chooseAutoTZ.TabIndex = 4;
            this.chooseAutoTZ.TabStop = true;
            this.chooseAutoTZ.Text = "Automatic timezone";
            this.chooseAutoTZ.UseVisualStyleBackColor = true;
            this.chooseAutoTZ.CheckedChanged += new System.EventHandler(this.chooseLocal_CheckedChanged);
            // 
            // chooseManualTZ
            // 
            this.chooseManualTZ.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom
            | System.Windows.Forms.AnchorStyles.Left;
            this.chooseManualTZ.AutoSize = true;
            this.chooseManualTZ.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.chooseManualTZ.Location = new System.Drawing.Point(172, 3);
            this.chooseManualTZ.Name = "chooseManualTZ";
            this.chooseManualTZ.Size = new System.Drawing.Size(147, 22);
            this.chooseManualTZ.TabIndex = 5;
            this.chooseManualTZ.Text = "Manual time zone";
            this.chooseManualTZ.UseVisualStyleBackColor = true;
            this.chooseManualTZ.CheckedChanged += new System.EventHandler(this.chooseCloud_CheckedChanged);
            // 
            // tabs
            // 
            this.tabs.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom
            | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.tabs.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
            this.tabs.Controls.Add(this.autoTab);
            this.tabs.Controls.Add(this.manualTab);
            this.tabs.ItemSize = new System.Drawing.Size(0, 1);
            this.tabs.Location = new System.Drawing.Point(3, 58);
            this.tabs.Name = "tabs";
            this.tabs.SelectedIndex = 0;
            this.tabs.Size = new System.Drawing.Size(671, 403);
            this.tabs.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            this.tabs.TabIndex = 45;
            // 
            // autoTab
            // 
            this.autoTab.Controls.Add(this.autoLayout);
            this.autoTab.Location = new System.Drawing.Point(4, 5);
            this.autoTab.Name = "autoTab";
            this.autoTab.Padding = new System.Windows.Forms.Padding(3);
            this.autoTab.Size = new System.Drawing.Size(663, 394);
            this.autoTab.TabIndex = 0;
            this.autoTab.Text = "Automatic";
            this.autoTab.UseVisualStyleBackColor = true;
            // 
            // autoLayout
            // 
            this.autoLayout.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom
            | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.autoLayout.ColumnCount = 2;
            this.autoLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 150F));
            this.autoLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.autoLayout.Controls.Add(this.localTz, 1, 0);
            this.autoLayout.Controls.Add(this.lLocalTz, 0, 0);
            this.autoLayout.Location = new System.Drawing.Point(0, 0);
            this.autoLayout.Name = "autoLayout";
            this.autoLayout.RowCount = 4;
            this.autoLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.autoLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.autoLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.autoLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.autoLayout.Size = new System.Drawing.Size(660, 388);
            this.autoLayout.TabIndex = 2;
            // 
            // localTz
            // 
            this.localTz.AutoSize = true;
            this.localTz.BackColor = System.Drawing.Color.Transparent;
            this.localTz.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.localTz.Location = new System.Drawing.Point(153, 4);
            this.localTz.Margin = new System.Windows.Forms.Padding(3, 4, 3, 10);
            this.localTz.Name = "localTz";
            this.localTz.Size = new System.Drawing.Size(40, 16);
            this.localTz.TabIndex = 52;
            this.localTz.Text = "UTC";
            // 
            // lLocalTz
            // 
            this.lLocalTz.AutoSize = true;
            this.lLocalTz.BackColor = System.Drawing.Color.Transparent;
            this.lLocalTz.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.lLocalTz.Location = new System.Drawing.Point(3, 4);
            this.lLocalTz.Margin = new System.Windows.Forms.Padding(3, 4, 3, 10);
            this.lLocalTz.Name = "lLocalTz";
            this.lLocalTz.Size = new System.Drawing.Size(106, 16);
            this.lLocalTz.TabIndex = 51;
            this.lLocalTz.Text = "PC time zone:";
            // 
            // manualTab
            // 
            this.manualTab.Controls.Add(this.manualLayout);
            this.manualTab.Location = new System.Drawing.Point(4, 5);
            this.manualTab.Name = "manualTab";
            this.manualTab.Padding = new System.Windows.Forms.Padding(3);
            this.manualTab.Size = new System.Drawing.Size(663, 394);
            this.manualTab.TabIndex = 3;
            this.manualTab.Text = "Manual";
            this.manualTab.UseVisualStyleBackColor = true;
            // 
            // manualLayout
            // 
            this.manualLayout.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom
            | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.manualLayout.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.manualLayout.ColumnCount = 2;
            this.manualLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 150F));
            this.manualLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.manualLayout.Controls.Add(this.label1, 0, 0);
            this.manualLayout.Controls.Add(this.timezoneMajor, 1, 0);
            this.manualLayout.Controls.Add(this.timezoneMinor, 1, 1);
            this.manualLayout.Controls.Add(this.infoManualTz, 1, 2);
            this.manualLayout.Controls.Add(this.label2, 0, 2);
            this.manualLayout.Location = new System.Drawing.Point(0, 0);
            this.manualLayout.Name = "manualLayout";
            this.manualLayout.RowCount = 4;
            this.manualLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.manualLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.manualLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.manualLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.manualLayout.Size = new System.Drawing.Size(663, 394);
            this.manualLayout.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.label1.Location = new System.Drawing.Point(3, 4);
            this.label1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 10);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(83, 16);
            this.label1.TabIndex = 52;
            this.label1.Text = "Time zone:";
            // 
            // timezoneMajor
            // 
            this.timezoneMajor.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left
            | System.Windows.Forms.AnchorStyles.Right;
            this.timezoneMajor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.timezoneMajor.FormattingEnabled = true;
            this.timezoneMajor.Location = new System.Drawing.Point(153, 3);
            this.timezoneMajor.Name = "timezoneMajor";
            this.timezoneMajor.Size = new System.Drawing.Size(507, 21);
            this.timezoneMajor.TabIndex = 2;
            this.timezoneMajor.SelectedIndexChanged += new System.EventHandler(this.timezoneMajor_SelectedIndexChanged);
            // 
            // timezoneMinor
            // 
            this.timezoneMinor.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left
            | System.Windows.Forms.AnchorStyles.Right;
            this.timezoneMinor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.timezoneMinor.FormattingEnabled = true;
            this.timezoneMinor.Location = new System.Drawing.Point(153, 33);
            this.timezoneMinor.Name = "timezoneMinor";
            this.timezoneMinor.Size = new System.Drawing.Size(507, 21);
            this.timezoneMinor.TabIndex = 53;
            this.timezoneMinor.SelectedIndexChanged += new System.EventHandler(this.timezoneMinor_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.label2.Location = new System.Drawing.Point(3, 64);
            this.label2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 10);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(87, 16);
            this.label2.TabIndex = 55;
            this.label2.Text = "IANA/Posix";
            // 
            // infoManualTz
            // 
            this.infoManualTz.AutoSize = true;
            this.infoManualTz.BackColor = System.Drawing.Color.Transparent;
            this.infoManualTz.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.infoManualTz.Location = new System.Drawing.Point(153, 64);
            this.infoManualTz.Margin = new System.Windows.Forms.Padding(3, 4, 3, 10);
            this.infoManualTz.Name = "infoManualTz";
            this.infoManualTz.Size = new System.Drawing.Size(0, 16);
            this.infoManualTz.TabIndex = 54;
            // 
            // TimeConfig
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.mainTable);
            this.Name = "TimeConfig";
            this.Size = new System.Drawing.Size(677, 464);
            this.mainTable.ResumeLayout(false);
            this.layoutCloudOrLocalButtons.ResumeLayout(false);
            this.layoutCloudOrLocalButtons.PerformLayout();
            this.tabs.ResumeLayout(false);
            this.autoTab.ResumeLayout(false);
            this.autoLayout.ResumeLayout(false);
            this.autoLayout.PerformLayout();
            this.manualTab.ResumeLayout(false);
            this.manualLayout.ResumeLayout(false);
            this.manualLayout.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ToolTip toolTip1;
        private NoFlickerFlowLayout layoutCloudOrLocalButtons;
        private System.Windows.Forms.RadioButton chooseAutoTZ;
        private System.Windows.Forms.RadioButton chooseManualTZ;
        private System.Windows.Forms.TabControl tabs;
        private NoFlickerTableLayout mainTable;
        private System.Windows.Forms.TabPage autoTab;
        private NoFlickerTableLayout autoLayout;
        private System.Windows.Forms.Label localTz;
        private System.Windows.Forms.Label lLocalTz;
        private System.Windows.Forms.TabPage manualTab;
        private NoFlickerTableLayout manualLayout;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox timezoneMajor;
        private System.Windows.Forms.ComboBox timezoneMinor;
        private System.Windows.Forms.Label infoManualTz;
        private System.Windows.Forms.Label label2;
    }
}
