namespace ElreTec.View
{
    partial class DefineSettings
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

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.lblName = new System.Windows.Forms.Label();
            this.noFlickerTableLayout1 = new NoFlickerTableLayout();
            this.mddSelectDevices = new MenuDropDown();
            this.pnlSep2 = new System.Windows.Forms.Panel();
            this.noFlickerTableLayout2 = new NoFlickerTableLayout();
            this.btnNoise = new System.Windows.Forms.Button();
            this.btnNight = new System.Windows.Forms.Button();
            this.btnLight = new System.Windows.Forms.Button();
            this.btnAlarm = new System.Windows.Forms.Button();
            this.btnDisplay = new System.Windows.Forms.Button();
            this.btnWifi = new System.Windows.Forms.Button();
            this.btnModbus = new System.Windows.Forms.Button();
            this.btnDosimeter = new System.Windows.Forms.Button();
            this.btnExport = new System.Windows.Forms.Button();
            this.btnTime = new System.Windows.Forms.Button();
            this.noFlickerTableLayout1.SuspendLayout();
            this.noFlickerTableLayout2.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font("Verdana", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.label1.Location = new System.Drawing.Point(25, 15);
            this.label1.Margin = new System.Windows.Forms.Padding(25, 0, 3, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(192, 25);
            this.label1.TabIndex = 15;
            this.label1.Text = "Device settings";
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.BackColor = System.Drawing.Color.Transparent;
            this.lblName.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblName.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.lblName.Location = new System.Drawing.Point(30, 45);
            this.lblName.Margin = new System.Windows.Forms.Padding(30, 5, 0, 0);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(306, 18);
            this.lblName.TabIndex = 16;
            this.lblName.Text = "(Please attach a device to change settings)";
            // 
            // noFlickerTableLayout1
            // 
            this.noFlickerTableLayout1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.noFlickerTableLayout1.ColumnCount = 1;
            this.noFlickerTableLayout1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.noFlickerTableLayout1.Controls.Add(this.label1, 0, 0);
            this.noFlickerTableLayout1.Controls.Add(this.lblName, 0, 1);
            this.noFlickerTableLayout1.Controls.Add(this.mddSelectDevices, 0, 2);
            this.noFlickerTableLayout1.Controls.Add(this.pnlSep2, 0, 3);
            this.noFlickerTableLayout1.Controls.Add(this.noFlickerTableLayout2, 0, 4);
            this.noFlickerTableLayout1.Location = new System.Drawing.Point(3, 3);
            this.noFlickerTableLayout1.Name = "noFlickerTableLayout1";
            this.noFlickerTableLayout1.RowCount = 6;
            this.noFlickerTableLayout1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.noFlickerTableLayout1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 34F));
            this.noFlickerTableLayout1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.noFlickerTableLayout1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.noFlickerTableLayout1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 41F));
            this.noFlickerTableLayout1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 19F));
            this.noFlickerTableLayout1.Size = new System.Drawing.Size(1286, 574);
            this.noFlickerTableLayout1.TabIndex = 17;
            // 
            // mddSelectDevices
            // 
            this.mddSelectDevices.BackColor = System.Drawing.Color.Transparent;
            this.mddSelectDevices.BorderWhenExpanded = false;
            this.mddSelectDevices.ButtonFont = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mddSelectDevices.ButtonFrame = true;
            this.mddSelectDevices.ButtonImage = null;
            this.mddSelectDevices.ButtonSelectedColor = System.Drawing.Color.Black;
            this.mddSelectDevices.ButtonUnselectedColor = System.Drawing.Color.Black;
            this.mddSelectDevices.ButtonWidth = 155;
            this.mddSelectDevices.HeaderVisible = true;
            this.mddSelectDevices.HelpText = "";
            this.mddSelectDevices.HideIcon = global::ElreTec.Properties.Resources.up_black;
            this.mddSelectDevices.Highlight = false;
            this.mddSelectDevices.IconAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.mddSelectDevices.IsPopup = false;
            this.mddSelectDevices.Location = new System.Drawing.Point(30, 77);
            this.mddSelectDevices.Margin = new System.Windows.Forms.Padding(30, 3, 3, 3);
            this.mddSelectDevices.MaxHeight = 500;
            this.mddSelectDevices.MenuControl = null;
            this.mddSelectDevices.MenuPadding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.mddSelectDevices.MenuPopup = null;
            this.mddSelectDevices.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.mddSelectDevices.Name = "mddSelectDevices";
            this.mddSelectDevices.ShowIcon = global::ElreTec.Properties.Resources.down_black;
            this.mddSelectDevices.Size = new System.Drawing.Size(183, 35);
            this.mddSelectDevices.TabIndex = 18;
            this.mddSelectDevices.Tag = "";
            this.mddSelectDevices.Title = "Select device(s)";
            this.mddSelectDevices.Underline = false;
            // 
            // pnlSep2
            // 
            this.pnlSep2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(58)))), ((int)(((byte)(69)))), ((int)(((byte)(76)))));
            this.noFlickerTableLayout1.SetColumnSpan(this.pnlSep2, 2);
            this.pnlSep2.Location = new System.Drawing.Point(30, 115);
            this.pnlSep2.Margin = new System.Windows.Forms.Padding(30, 0, 30, 30);
            this.pnlSep2.Name = "pnlSep2";
            this.pnlSep2.Size = new System.Drawing.Size(1019, 3);
            this.pnlSep2.TabIndex = 23;
            // 
            // noFlickerTableLayout2
            // 
            this.noFlickerTableLayout2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.noFlickerTableLayout2.ColumnCount = 11;
            this.noFlickerTableLayout2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.noFlickerTableLayout2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.noFlickerTableLayout2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.noFlickerTableLayout2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.noFlickerTableLayout2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.noFlickerTableLayout2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.noFlickerTableLayout2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.noFlickerTableLayout2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.noFlickerTableLayout2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.noFlickerTableLayout2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.noFlickerTableLayout2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.noFlickerTableLayout2.Controls.Add(this.btnNoise, 0, 0);
            this.noFlickerTableLayout2.Controls.Add(this.btnNight, 1, 0);
            this.noFlickerTableLayout2.Controls.Add(this.btnLight, 2, 0);
            this.noFlickerTableLayout2.Controls.Add(this.btnAlarm, 3, 0);
            this.noFlickerTableLayout2.Controls.Add(this.btnDisplay, 4, 0);
            this.noFlickerTableLayout2.Controls.Add(this.btnWifi, 5, 0);
            this.noFlickerTableLayout2.Controls.Add(this.btnModbus, 6, 0);
            this.noFlickerTableLayout2.Controls.Add(this.btnDosimeter, 7, 0);
            this.noFlickerTableLayout2.Controls.Add(this.btnExport, 8, 0);
            this.noFlickerTableLayout2.Controls.Add(this.btnTime, 9, 0);
            this.noFlickerTableLayout2.Location = new System.Drawing.Point(30, 148);
            this.noFlickerTableLayout2.Margin = new System.Windows.Forms.Padding(30, 0, 0, 0);
            this.noFlickerTableLayout2.Name = "noFlickerTableLayout2";
            this.noFlickerTableLayout2.RowCount = 1;
            this.noFlickerTableLayout2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.noFlickerTableLayout2.Size = new System.Drawing.Size(1256, 41);
            this.noFlickerTableLayout2.TabIndex = 17;
            // 
            // btnNoise
            // 
            this.btnNoise.FlatAppearance.BorderSize = 0;
            this.btnNoise.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnNoise.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnNoise.Image = global::ElreTec.Properties.Resources.fane_aktiv_154x34;
            this.btnNoise.Location = new System.Drawing.Point(0, 0);
            this.btnNoise.Margin = new System.Windows.Forms.Padding(0, 0, 5, 0);
            this.btnNoise.Name = "btnNoise";
            this.btnNoise.Size = new System.Drawing.Size(114, 39);
            this.btnNoise.TabIndex = 19;
            this.btnNoise.Tag = "NoiseLevels";
            this.btnNoise.Text = "Noise Levels";
            this.btnNoise.UseVisualStyleBackColor = true;
            this.btnNoise.Click += new System.EventHandler(this.Btn_Click);
            // 
            // btnNight
            // 
            this.btnNight.FlatAppearance.BorderSize = 0;
            this.btnNight.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnNight.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnNight.Image = global::ElreTec.Properties.Resources.fane_aktiv_154x34;
            this.btnNight.Location = new System.Drawing.Point(119, 0);
            this.btnNight.Margin = new System.Windows.Forms.Padding(0, 0, 5, 0);
            this.btnNight.Name = "btnNight";
            this.btnNight.Size = new System.Drawing.Size(114, 39);
            this.btnNight.TabIndex = 2;
            this.btnNight.Tag = "LightNight";
            this.btnNight.Text = "Light - Night";
            this.btnNight.UseVisualStyleBackColor = true;
            this.btnNight.Click += new System.EventHandler(this.Btn_Click);
            // 
            // btnLight
            // 
            this.btnLight.FlatAppearance.BorderSize = 0;
            this.btnLight.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnLight.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnLight.Image = global::ElreTec.Properties.Resources.fane_aktiv_154x34;
            this.btnLight.Location = new System.Drawing.Point(238, 0);
            this.btnLight.Margin = new System.Windows.Forms.Padding(0, 0, 5, 0);
            this.btnLight.Name = "btnLight";
            this.btnLight.Size = new System.Drawing.Size(114, 39);
            this.btnLight.TabIndex = 1;
            this.btnLight.Tag = "LightDay";
            this.btnLight.Text = "Light - Day";
            this.btnLight.UseVisualStyleBackColor = true;
            this.btnLight.Click += new System.EventHandler(this.Btn_Click);
            // 
            // btnAlarm
            // 
            this.btnAlarm.FlatAppearance.BorderSize = 0;
            this.btnAlarm.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAlarm.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnAlarm.Image = global::ElreTec.Properties.Resources.fane_aktiv_154x34;
            this.btnAlarm.Location = new System.Drawing.Point(357, 0);
            this.btnAlarm.Margin = new System.Windows.Forms.Padding(0, 0, 5, 0);
            this.btnAlarm.Name = "btnAlarm";
            this.btnAlarm.Size = new System.Drawing.Size(114, 39);
            this.btnAlarm.TabIndex = 3;
            this.btnAlarm.Tag = "Alarm";
            this.btnAlarm.Text = "Alarm";
            this.btnAlarm.UseVisualStyleBackColor = true;
            this.btnAlarm.Click += new System.EventHandler(this.Btn_Click);
            // 
            // btnDisplay
            // 
            this.btnDisplay.FlatAppearance.BorderSize = 0;
            this.btnDisplay.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDisplay.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnDisplay.Image = global::ElreTec.Properties.Resources.fane_aktiv_154x34;
            this.btnDisplay.Location = new System.Drawing.Point(476, 0);
            this.btnDisplay.Margin = new System.Windows.Forms.Padding(0, 0, 5, 0);
            this.btnDisplay.Name = "btnDisplay";
            this.btnDisplay.Size = new System.Drawing.Size(114, 39);
            this.btnDisplay.TabIndex = 4;
            this.btnDisplay.Tag = "Display";
            this.btnDisplay.Text = "Display";
            this.btnDisplay.UseVisualStyleBackColor = true;
            this.btnDisplay.Click += new System.EventHandler(this.Btn_Click);
            // 
            // btnWifi
            // 
            this.btnWifi.FlatAppearance.BorderSize = 0;
            this.btnWifi.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnWifi.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnWifi.Image = global::ElreTec.Properties.Resources.fane_aktiv_154x34;
            this.btnWifi.Location = new System.Drawing.Point(595, 0);
            this.btnWifi.Margin = new System.Windows.Forms.Padding(0, 0, 5, 0);
            this.btnWifi.Name = "btnWifi";
            this.btnWifi.Size = new System.Drawing.Size(114, 39);
            this.btnWifi.TabIndex = 20;
            this.btnWifi.Tag = "Connectivity";
            this.btnWifi.Text = "Connectivity";
            this.btnWifi.UseVisualStyleBackColor = true;
            this.btnWifi.Click += new System.EventHandler(this.Btn_Click);
            // 
            // btnModbus
            // 
            this.btnModbus.FlatAppearance.BorderSize = 0;
            this.btnModbus.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnModbus.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnModbus.Image = global::ElreTec.Properties.Resources.fane_aktiv_154x34;
            this.btnModbus.Location = new System.Drawing.Point(833, 0);
            this.btnModbus.Margin = new System.Windows.Forms.Padding(0, 0, 5, 0);
            this.btnModbus.Name = "btnModbus";
            this.btnModbus.Size = new System.Drawing.Size(114, 39);
            this.btnModbus.TabIndex = 20;
            this.btnModbus.Tag = "Modbus";
            this.btnModbus.Text = "Modbus";
            this.btnModbus.UseVisualStyleBackColor = true;
            this.btnModbus.Click += new System.EventHandler(this.Btn_Click);
            // 
            // btnDosimeter
            // 
            this.btnDosimeter.FlatAppearance.BorderSize = 0;
            this.btnDosimeter.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDosimeter.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnDosimeter.Image = global::ElreTec.Properties.Resources.fane_aktiv_154x34;
            this.btnDosimeter.Location = new System.Drawing.Point(952, 0);
            this.btnDosimeter.Margin = new System.Windows.Forms.Padding(0, 0, 5, 0);
            this.btnDosimeter.Name = "btnDosimeter";
            this.btnDosimeter.Size = new System.Drawing.Size(114, 39);
            this.btnDosimeter.TabIndex = 19;
            this.btnDosimeter.Tag = "Dosimeter";
            this.btnDosimeter.Text = "Dosimeter";
            this.btnDosimeter.UseVisualStyleBackColor = true;
            this.btnDosimeter.Click += new System.EventHandler(this.Btn_Click);
            // 
            // btnExport
            // 
            this.btnExport.FlatAppearance.BorderSize = 0;
            this.btnExport.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnExport.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnExport.Image = global::ElreTec.Properties.Resources.fane_aktiv_210x34_pix;
            this.btnExport.Location = new System.Drawing.Point(1071, 0);
            this.btnExport.Margin = new System.Windows.Forms.Padding(0, 0, 5, 0);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(114, 39);
            this.btnExport.TabIndex = 18;
            this.btnExport.Tag = "";
            this.btnExport.Text = "Export";
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new System.EventHandler(this.Btn_Click);
            // 
            // btnTime
            // 
            this.btnTime.FlatAppearance.BorderSize = 0;
            this.btnTime.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnTime.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnTime.Image = global::ElreTec.Properties.Resources.fane_aktiv_210x34_pix;
            this.btnTime.Location = new System.Drawing.Point(1190, 0);
            this.btnTime.Margin = new System.Windows.Forms.Padding(0, 0, 5, 0);
            this.btnTime.Name = "btnTime";
            this.btnTime.Size = new System.Drawing.Size(114, 39);
            this.btnTime.TabIndex = 21;
            this.btnTime.Tag = "";
            this.btnTime.Text = "Time";
            this.btnTime.UseVisualStyleBackColor = true;
            this.btnTime.Click += new System.EventHandler(this.Btn_Click);
            // 
            // DefineSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.noFlickerTableLayout1);
            this.Name = "DefineSettings";
            this.Size = new System.Drawing.Size(1292, 580); 
            this.noFlickerTableLayout1.ResumeLayout(false);
            this.noFlickerTableLayout1.PerformLayout();
            this.noFlickerTableLayout2.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lblName;
        private NoFlickerTableLayout noFlickerTableLayout1;
        private NoFlickerTableLayout noFlickerTableLayout2;
        private System.Windows.Forms.Button btnAlarm;
        private System.Windows.Forms.Button btnNight;
        private System.Windows.Forms.Button btnLight;
        private System.Windows.Forms.Button btnDisplay;
        private System.Windows.Forms.Button btnExport;
        private System.Windows.Forms.Button btnNoise;
        private System.Windows.Forms.Button btnDosimeter;
        private MenuDropDown mddSelectDevices;
        private System.Windows.Forms.Panel pnlSep2;
        private System.Windows.Forms.Button btnWifi;
        private System.Windows.Forms.Button btnModbus;
        private System.Windows.Forms.Button btnTime;
    }
}
