namespace ElreTec.View
{
    partial class SidemenuDefault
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
            this.button1 = new System.Windows.Forms.Button();
            this.noFlickerTableLayout1 = new ElreTec.View.NoFlickerTableLayout();
            this.label1 = new System.Windows.Forms.Label();
            this.menuButton1 = new ElreTec.View.MenuButton();
            this.menuButton2 = new ElreTec.View.MenuButton();
            this.menuButton3 = new ElreTec.View.MenuButton();
            this.mbtnUserManual3 = new ElreTec.View.MenuButton();
            this.mbtnUserManual4 = new ElreTec.View.MenuButton();
            this.panel6 = new System.Windows.Forms.Panel();
            this.menuButton13 = new ElreTec.View.MenuButton();
            this.menuButton12 = new ElreTec.View.MenuButton();
            this.panel2 = new System.Windows.Forms.Panel();
            this.lblAdvanced = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.panel5 = new System.Windows.Forms.Panel();
            this.menuButton7 = new ElreTec.View.MenuButton();
            this.menuButton8 = new ElreTec.View.MenuButton();
            this.menuButton10 = new ElreTec.View.MenuButton();
            this.panel3 = new System.Windows.Forms.Panel();
            this.lblLightSettings = new System.Windows.Forms.Label();
            this.lblDisplay = new System.Windows.Forms.Label();
            this.panel4 = new System.Windows.Forms.Panel();
            this.menuButton9 = new ElreTec.View.MenuButton();
            this.panel7 = new System.Windows.Forms.Panel();
            this.menuButton6 = new ElreTec.View.MenuButton();
            this.menuButton11 = new ElreTec.View.MenuButton();
            this.noFlickerTableLayout1.SuspendLayout();
            this.SuspendLayout();
            // 
            // button1
            // 
            this.button1.BackgroundImage = global::ElreTec.Properties.Resources._212x26_menu_pasiv;
            this.button1.FlatAppearance.BorderSize = 0;
            this.button1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button1.ForeColor = System.Drawing.Color.White;
            this.button1.Location = new System.Drawing.Point(21, 579);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(212, 26);
            this.button1.TabIndex = 25;
            this.button1.Text = "Factory setting";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // noFlickerTableLayout1
            // 
            this.noFlickerTableLayout1.ColumnCount = 1;
            this.noFlickerTableLayout1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.noFlickerTableLayout1.Controls.Add(this.label1, 0, 1);
            this.noFlickerTableLayout1.Controls.Add(this.menuButton1, 0, 2);
            this.noFlickerTableLayout1.Controls.Add(this.menuButton2, 0, 3);
            this.noFlickerTableLayout1.Controls.Add(this.menuButton3, 0, 4);
            this.noFlickerTableLayout1.Controls.Add(this.menuButton11, 0, 5);
            this.noFlickerTableLayout1.Controls.Add(this.panel2, 0, 6);
            this.noFlickerTableLayout1.Controls.Add(this.label2, 0, 7);
            this.noFlickerTableLayout1.Controls.Add(this.menuButton7, 0, 8);
            this.noFlickerTableLayout1.Controls.Add(this.menuButton8, 0, 9);
            this.noFlickerTableLayout1.Controls.Add(this.panel3, 0, 10);
            this.noFlickerTableLayout1.Controls.Add(this.lblDisplay, 0, 11);
            this.noFlickerTableLayout1.Controls.Add(this.menuButton9, 0, 12);
            this.noFlickerTableLayout1.Controls.Add(this.panel4, 0, 13);
            this.noFlickerTableLayout1.Controls.Add(this.lblLightSettings, 0, 14);
            this.noFlickerTableLayout1.Controls.Add(this.menuButton10, 0, 15);
            this.noFlickerTableLayout1.Controls.Add(this.panel5, 0, 16);
            this.noFlickerTableLayout1.Controls.Add(this.lblAdvanced, 0, 17);
            this.noFlickerTableLayout1.Controls.Add(this.menuButton12, 0, 18);
            this.noFlickerTableLayout1.Controls.Add(this.menuButton13, 0, 19);
            this.noFlickerTableLayout1.Controls.Add(this.panel6, 0, 20);
            this.noFlickerTableLayout1.Controls.Add(this.mbtnUserManual3, 0, 21);
            this.noFlickerTableLayout1.Controls.Add(this.mbtnUserManual4, 0, 22);
            this.noFlickerTableLayout1.Controls.Add(this.menuButton6, 0, 23);
            this.noFlickerTableLayout1.Controls.Add(this.panel7, 0, 24);
            this.noFlickerTableLayout1.Location = new System.Drawing.Point(0, 0);
            this.noFlickerTableLayout1.Margin = new System.Windows.Forms.Padding(0);
            this.noFlickerTableLayout1.Name = "noFlickerTableLayout1";
            this.noFlickerTableLayout1.RowCount = 25;
            this.noFlickerTableLayout1.Size = new System.Drawing.Size(270, 574);
            this.noFlickerTableLayout1.TabIndex = 27;
            this.noFlickerTableLayout1.Paint += new System.Windows.Forms.PaintEventHandler(this.noFlickerTableLayout1_Paint);
            this.noFlickerTableLayout1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.noFlickerTableLayout1_MouseUp);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Segoe UI Semibold", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(30, 20);
            this.label1.Margin = new System.Windows.Forms.Padding(30, 0, 0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(128, 24);
            this.label1.TabIndex = 2;
            this.label1.Text = "QUICK SETUP";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // menuButton1
            // 
            this.menuButton1.BackgroundImage = global::ElreTec.Properties.Resources._20x20_bag_menu_aktiv;
            this.menuButton1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.menuButton1.ButtonImage = global::ElreTec.Properties.Resources._20x20_bag_menu_aktiv;
            this.menuButton1.ButtonText = "Live Measurement";
            this.menuButton1.Location = new System.Drawing.Point(0, 44);
            this.menuButton1.Margin = new System.Windows.Forms.Padding(0);
            this.menuButton1.Name = "menuButton1";
            this.menuButton1.Size = new System.Drawing.Size(270, 20);
            this.menuButton1.TabIndex = 3;
            // 
            // menuButton2
            // 
            this.menuButton2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.menuButton2.ButtonImage = null;
            this.menuButton2.ButtonText = "Open Measurement";
            this.menuButton2.Location = new System.Drawing.Point(0, 68);
            this.menuButton2.Margin = new System.Windows.Forms.Padding(0);
            this.menuButton2.Name = "menuButton2";
            this.menuButton2.Size = new System.Drawing.Size(270, 20);
            this.menuButton2.TabIndex = 4;
            // 
            // menuButton3
            // 
            this.menuButton3.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.menuButton3.ButtonImage = null;
            this.menuButton3.ButtonText = "Import from USB";
            this.menuButton3.Location = new System.Drawing.Point(0, 92);
            this.menuButton3.Margin = new System.Windows.Forms.Padding(0);
            this.menuButton3.Name = "menuButton3";
            this.menuButton3.Size = new System.Drawing.Size(270, 20);
            this.menuButton3.TabIndex = 5;
            // 
            // mbtnUserManual3
            // 
            this.mbtnUserManual3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.mbtnUserManual3.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.mbtnUserManual3.ButtonImage = null;
            this.mbtnUserManual3.ButtonText = "AlnoTor3 User Manual";
            this.mbtnUserManual3.Location = new System.Drawing.Point(0, 507);
            this.mbtnUserManual3.Margin = new System.Windows.Forms.Padding(0);
            this.mbtnUserManual3.Name = "mbtnUserManual3";
            this.mbtnUserManual3.Size = new System.Drawing.Size(270, 10);
            this.mbtnUserManual3.TabIndex = 24;
            // 
            // mbtnUserManual4
            // 
            this.mbtnUserManual4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.mbtnUserManual4.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.mbtnUserManual4.ButtonImage = null;
            this.mbtnUserManual4.ButtonText = "AlnoTor4 User Manual";
            this.mbtnUserManual4.Location = new System.Drawing.Point(0, 507);
            this.mbtnUserManual4.Margin = new System.Windows.Forms.Padding(0);
            this.mbtnUserManual4.Name = "mbtnUserManual4";
            this.mbtnUserManual4.Size = new System.Drawing.Size(270, 10);
            this.mbtnUserManual4.TabIndex = 24;
            // 
            // panel6
            // 
            this.panel6.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.panel6.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(153)))), ((int)(((byte)(153)))));
            this.panel6.Location = new System.Drawing.Point(3, 491);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(264, 1);
            this.panel6.TabIndex = 19;
            // 
            // menuButton13
            // 
            this.menuButton13.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.menuButton13.ButtonImage = null;
            this.menuButton13.ButtonText = "Microphone Calibration";
            this.menuButton13.Location = new System.Drawing.Point(0, 456);
            this.menuButton13.Margin = new System.Windows.Forms.Padding(0);
            this.menuButton13.Name = "menuButton13";
            this.menuButton13.Size = new System.Drawing.Size(270, 20);
            this.menuButton13.TabIndex = 22;
            // 
            // menuButton12
            // 
            this.menuButton12.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.menuButton12.ButtonImage = null;
            this.menuButton12.ButtonText = "Analog Output";
            this.menuButton12.Location = new System.Drawing.Point(0, 432);
            this.menuButton12.Margin = new System.Windows.Forms.Padding(0);
            this.menuButton12.Name = "menuButton12";
            this.menuButton12.Size = new System.Drawing.Size(270, 20);
            this.menuButton12.TabIndex = 21;
            // 
            // panel2
            // 
            this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.panel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(153)))), ((int)(((byte)(153)))));
            this.panel2.Location = new System.Drawing.Point(0, 154);
            this.panel2.Margin = new System.Windows.Forms.Padding(0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(270, 1);
            this.panel2.TabIndex = 9;
            // 
            // lblAdvanced
            // 
            this.lblAdvanced.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblAdvanced.AutoSize = true;
            this.lblAdvanced.Font = new System.Drawing.Font("Arial Narrow", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAdvanced.ForeColor = System.Drawing.Color.White;
            this.lblAdvanced.Location = new System.Drawing.Point(30, 409);
            this.lblAdvanced.Margin = new System.Windows.Forms.Padding(30, 0, 0, 0);
            this.lblAdvanced.Name = "lblAdvanced";
            this.lblAdvanced.Size = new System.Drawing.Size(177, 20);
            this.lblAdvanced.TabIndex = 20;
            this.lblAdvanced.Text = "ADVANCED SETTINGS";
            this.lblAdvanced.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Arial Narrow", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = System.Drawing.Color.White;
            this.label2.Location = new System.Drawing.Point(30, 155);
            this.label2.Margin = new System.Windows.Forms.Padding(30, 0, 0, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(133, 34);
            this.label2.TabIndex = 10;
            this.label2.Text = "LOG / SETTINGS";
            this.label2.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // panel5
            // 
            this.panel5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.panel5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(153)))), ((int)(((byte)(153)))));
            this.panel5.Location = new System.Drawing.Point(3, 394);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(264, 1);
            this.panel5.TabIndex = 15;
            // 
            // menuButton7
            // 
            this.menuButton7.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.menuButton7.ButtonImage = null;
            this.menuButton7.ButtonText = "Device Info";
            this.menuButton7.Location = new System.Drawing.Point(0, 189);
            this.menuButton7.Margin = new System.Windows.Forms.Padding(0);
            this.menuButton7.Name = "menuButton7";
            this.menuButton7.Size = new System.Drawing.Size(270, 20);
            this.menuButton7.TabIndex = 11;
            // 
            // menuButton8
            // 
            this.menuButton8.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.menuButton8.ButtonImage = null;
            this.menuButton8.ButtonText = "Log Settings";
            this.menuButton8.Location = new System.Drawing.Point(0, 213);
            this.menuButton8.Margin = new System.Windows.Forms.Padding(0);
            this.menuButton8.Name = "menuButton8";
            this.menuButton8.Size = new System.Drawing.Size(270, 20);
            this.menuButton8.TabIndex = 12;
            // 
            // menuButton10
            // 
            this.menuButton10.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.menuButton10.ButtonImage = null;
            this.menuButton10.ButtonText = "Standard / Night";
            this.menuButton10.Location = new System.Drawing.Point(0, 359);
            this.menuButton10.Margin = new System.Windows.Forms.Padding(0);
            this.menuButton10.Name = "menuButton10";
            this.menuButton10.Size = new System.Drawing.Size(270, 20);
            this.menuButton10.TabIndex = 17;
            // 
            // panel3
            // 
            this.panel3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.panel3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(153)))), ((int)(((byte)(153)))));
            this.panel3.Location = new System.Drawing.Point(0, 251);
            this.panel3.Margin = new System.Windows.Forms.Padding(0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(270, 1);
            this.panel3.TabIndex = 10;
            // 
            // lblLightSettings
            // 
            this.lblLightSettings.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblLightSettings.AutoSize = true;
            this.lblLightSettings.Font = new System.Drawing.Font("Arial Narrow", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLightSettings.ForeColor = System.Drawing.Color.White;
            this.lblLightSettings.Location = new System.Drawing.Point(30, 336);
            this.lblLightSettings.Margin = new System.Windows.Forms.Padding(30, 0, 0, 0);
            this.lblLightSettings.Name = "lblLightSettings";
            this.lblLightSettings.Size = new System.Drawing.Size(138, 20);
            this.lblLightSettings.TabIndex = 16;
            this.lblLightSettings.Text = "LIGHT SETTINGS";
            this.lblLightSettings.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblDisplay
            // 
            this.lblDisplay.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.lblDisplay.AutoSize = true;
            this.lblDisplay.Font = new System.Drawing.Font("Arial Narrow", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDisplay.ForeColor = System.Drawing.Color.White;
            this.lblDisplay.Location = new System.Drawing.Point(30, 252);
            this.lblDisplay.Margin = new System.Windows.Forms.Padding(30, 0, 0, 0);
            this.lblDisplay.Name = "lblDisplay";
            this.lblDisplay.Size = new System.Drawing.Size(76, 34);
            this.lblDisplay.TabIndex = 13;
            this.lblDisplay.Text = "DISPLAY";
            this.lblDisplay.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // panel4
            // 
            this.panel4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.panel4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(153)))), ((int)(((byte)(153)))));
            this.panel4.Location = new System.Drawing.Point(3, 321);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(264, 1);
            this.panel4.TabIndex = 11;
            // 
            // menuButton9
            // 
            this.menuButton9.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.menuButton9.ButtonImage = null;
            this.menuButton9.ButtonText = "Display Settings";
            this.menuButton9.Location = new System.Drawing.Point(0, 286);
            this.menuButton9.Margin = new System.Windows.Forms.Padding(0);
            this.menuButton9.Name = "menuButton9";
            this.menuButton9.Size = new System.Drawing.Size(270, 20);
            this.menuButton9.TabIndex = 14;
            // 
            // panel7
            // 
            this.panel7.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.panel7.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(153)))), ((int)(((byte)(153)))));
            this.panel7.Location = new System.Drawing.Point(3, 566);
            this.panel7.Name = "panel7";
            this.panel7.Size = new System.Drawing.Size(264, 1);
            this.panel7.TabIndex = 23;
            // 
            // menuButton6
            // 
            this.menuButton6.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.menuButton6.ButtonImage = null;
            this.menuButton6.ButtonText = "About AlnoTor3";
            this.menuButton6.Location = new System.Drawing.Point(0, 529);
            this.menuButton6.Margin = new System.Windows.Forms.Padding(0);
            this.menuButton6.Name = "menuButton6";
            this.menuButton6.Size = new System.Drawing.Size(270, 20);
            this.menuButton6.TabIndex = 8;
            // 
            // menuButton11
            // 
            this.menuButton11.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.menuButton11.ButtonImage = null;
            this.menuButton11.ButtonText = "Save Settings";
            this.menuButton11.Location = new System.Drawing.Point(0, 116);
            this.menuButton11.Margin = new System.Windows.Forms.Padding(0);
            this.menuButton11.Name = "menuButton11";
            this.menuButton11.Size = new System.Drawing.Size(270, 20);
            this.menuButton11.TabIndex = 25;
            // 
            // SidemenuDefault
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(58)))), ((int)(((byte)(69)))), ((int)(((byte)(76)))));
            this.Controls.Add(this.noFlickerTableLayout1);
            this.Controls.Add(this.button1);
            this.DoubleBuffered = true;
            this.Name = "SidemenuDefault";
            this.Size = new System.Drawing.Size(273, 616);
            this.Load += new System.EventHandler(this.Sidemenu_Load);
            this.noFlickerTableLayout1.ResumeLayout(false);
            this.noFlickerTableLayout1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private MenuButton menuButton1;
        private MenuButton menuButton2;
        private MenuButton menuButton3;
        private MenuButton menuButton6;
        private System.Windows.Forms.Panel panel2;
        private MenuButton menuButton8;
        private MenuButton menuButton7;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Panel panel3;
        private MenuButton menuButton9;
        private System.Windows.Forms.Label lblDisplay;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Panel panel5;
        private MenuButton menuButton10;
        private System.Windows.Forms.Label lblLightSettings;
        private System.Windows.Forms.Panel panel6;
        private MenuButton menuButton13;
        private MenuButton menuButton12;
        private System.Windows.Forms.Label lblAdvanced;
        private System.Windows.Forms.Panel panel7;
        private MenuButton mbtnUserManual3;
        private MenuButton mbtnUserManual4;
        private System.Windows.Forms.Button button1;
        private NoFlickerTableLayout noFlickerTableLayout1;
        private MenuButton menuButton11;
    }
}
