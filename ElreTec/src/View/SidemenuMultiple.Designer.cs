namespace ElreTec.View
{
    partial class SidemenuMultiple
    {
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SidemenuMultiple));
            this.noFlickerTableLayout1 = new NoFlickerTableLayout();
            this.btnCloud = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.mddDevices = new MenuDropDown();
            this.btnDefineSettings = new System.Windows.Forms.Button();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.mddMeasurement = new MenuDropDown();
            this.mddSetup = new MenuDropDown();
            this.panel4 = new System.Windows.Forms.Panel();
            this.noFlickerTableLayout1.SuspendLayout();
            this.SuspendLayout();
            // 
            // noFlickerTableLayout1
            // 
            this.noFlickerTableLayout1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.noFlickerTableLayout1.ColumnCount = 1;
            this.noFlickerTableLayout1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.noFlickerTableLayout1.Controls.Add(this.btnCloud, 0, 11);
            this.noFlickerTableLayout1.Controls.Add(this.panel2, 0, 8);
            this.noFlickerTableLayout1.Controls.Add(this.mddDevices, 0, 9);
            this.noFlickerTableLayout1.Controls.Add(this.btnDefineSettings, 0, 2);
            this.noFlickerTableLayout1.Controls.Add(this.panel3, 0, 6);
            this.noFlickerTableLayout1.Controls.Add(this.panel1, 0, 4);
            this.noFlickerTableLayout1.Controls.Add(this.mddMeasurement, 0, 5);
            this.noFlickerTableLayout1.Controls.Add(this.mddSetup, 0, 7);
            this.noFlickerTableLayout1.Controls.Add(this.panel4, 0, 1);
            this.noFlickerTableLayout1.Location = new System.Drawing.Point(1, 0);
            this.noFlickerTableLayout1.Margin = new System.Windows.Forms.Padding(0);
            this.noFlickerTableLayout1.Name = "noFlickerTableLayout1";
            this.noFlickerTableLayout1.RowCount = 12;
            this.noFlickerTableLayout1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.noFlickerTableLayout1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.noFlickerTableLayout1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.noFlickerTableLayout1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.noFlickerTableLayout1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.noFlickerTableLayout1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.noFlickerTableLayout1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.noFlickerTableLayout1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.noFlickerTableLayout1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.noFlickerTableLayout1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.noFlickerTableLayout1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 2F));
            this.noFlickerTableLayout1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.noFlickerTableLayout1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.noFlickerTableLayout1.Size = new System.Drawing.Size(270, 616);
            this.noFlickerTableLayout1.TabIndex = 2;
            this.noFlickerTableLayout1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.noFlickerTableLayout1_MouseClick);
            // 
            // btnCloud
            // 
            this.btnCloud.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.btnCloud.BackgroundImage = global::ElreTec.Properties.Resources._212x26_menu_pasiv;
            this.btnCloud.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnCloud.FlatAppearance.BorderSize = 0;
            this.btnCloud.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCloud.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCloud.ForeColor = System.Drawing.Color.White;
            this.btnCloud.Location = new System.Drawing.Point(30, 585);
            this.btnCloud.Margin = new System.Windows.Forms.Padding(30, 3, 3, 5);
            this.btnCloud.Name = "btnCloud";
            this.btnCloud.Size = new System.Drawing.Size(212, 26);
            this.btnCloud.TabIndex = 41;
            this.btnCloud.Text = "Disconnect local broker...";
            this.btnCloud.UseVisualStyleBackColor = true;
            this.btnCloud.Click += new System.EventHandler(this.btnCloud_Click);
            // 
            // panel2
            // 
            this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(153)))), ((int)(((byte)(153)))));
            this.panel2.Location = new System.Drawing.Point(0, 268);
            this.panel2.Margin = new System.Windows.Forms.Padding(0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(270, 1);
            this.panel2.TabIndex = 39;
            // 
            // mddDevices
            // 
            this.mddDevices.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(58)))), ((int)(((byte)(69)))), ((int)(((byte)(76)))));
            this.mddDevices.BorderWhenExpanded = false;
            this.mddDevices.ButtonFont = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mddDevices.ButtonFrame = false;
            this.mddDevices.ButtonImage = null;
            this.mddDevices.ButtonSelectedColor = System.Drawing.Color.White;
            this.mddDevices.ButtonUnselectedColor = System.Drawing.Color.White;
            this.mddDevices.ButtonWidth = 230;
            this.mddDevices.HeaderVisible = true;
            this.mddDevices.HelpText = "";
            this.mddDevices.HideIcon = ((System.Drawing.Image)(resources.GetObject("mddDevices.HideIcon")));
            this.mddDevices.Highlight = false;
            this.mddDevices.IconAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.mddDevices.IsPopup = false;
            this.mddDevices.Location = new System.Drawing.Point(3, 284);
            this.mddDevices.Margin = new System.Windows.Forms.Padding(3, 15, 3, 15);
            this.mddDevices.MaxHeight = 220;
            this.mddDevices.MenuControl = null;
            this.mddDevices.MenuPadding = new System.Windows.Forms.Padding(30, 0, 0, 0);
            this.mddDevices.MenuPopup = null;
            this.mddDevices.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(63)))), ((int)(((byte)(74)))), ((int)(((byte)(81)))));
            this.mddDevices.Name = "mddDevices";
            this.mddDevices.ShowIcon = ((System.Drawing.Image)(resources.GetObject("mddDevices.ShowIcon")));
            this.mddDevices.Size = new System.Drawing.Size(264, 33);
            this.mddDevices.TabIndex = 38;
            this.mddDevices.Title = "DEVICES";
            this.mddDevices.Underline = false;
            // 
            // btnDefineSettings
            // 
            this.btnDefineSettings.BackgroundImage = global::ElreTec.Properties.Resources._212x26_menu_pasiv;
            this.btnDefineSettings.FlatAppearance.BorderSize = 0;
            this.btnDefineSettings.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDefineSettings.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnDefineSettings.ForeColor = System.Drawing.Color.White;
            this.btnDefineSettings.Location = new System.Drawing.Point(30, 80);
            this.btnDefineSettings.Margin = new System.Windows.Forms.Padding(30, 20, 3, 9);
            this.btnDefineSettings.Name = "btnDefineSettings";
            this.btnDefineSettings.Size = new System.Drawing.Size(212, 26);
            this.btnDefineSettings.TabIndex = 37;
            this.btnDefineSettings.Text = "Device Settings";
            this.btnDefineSettings.UseVisualStyleBackColor = true;
            this.btnDefineSettings.Click += new System.EventHandler(this.btnDefineSettings_Click);
            // 
            // panel3
            // 
            this.panel3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(153)))), ((int)(((byte)(153)))));
            this.panel3.Location = new System.Drawing.Point(0, 195);
            this.panel3.Margin = new System.Windows.Forms.Padding(0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(270, 1);
            this.panel3.TabIndex = 32;
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(153)))), ((int)(((byte)(153)))));
            this.panel1.Location = new System.Drawing.Point(0, 122);
            this.panel1.Margin = new System.Windows.Forms.Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(270, 1);
            this.panel1.TabIndex = 30;
            // 
            // mddMeasurement
            // 
            this.mddMeasurement.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(58)))), ((int)(((byte)(69)))), ((int)(((byte)(76)))));
            this.mddMeasurement.BorderWhenExpanded = false;
            this.mddMeasurement.ButtonFont = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mddMeasurement.ButtonFrame = false;
            this.mddMeasurement.ButtonImage = null;
            this.mddMeasurement.ButtonSelectedColor = System.Drawing.Color.White;
            this.mddMeasurement.ButtonUnselectedColor = System.Drawing.Color.White;
            this.mddMeasurement.ButtonWidth = 270;
            this.mddMeasurement.HeaderVisible = true;
            this.mddMeasurement.HelpText = "";
            this.mddMeasurement.HideIcon = ((System.Drawing.Image)(resources.GetObject("mddMeasurement.HideIcon")));
            this.mddMeasurement.Highlight = false;
            this.mddMeasurement.IconAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.mddMeasurement.IsPopup = false;
            this.mddMeasurement.Location = new System.Drawing.Point(3, 138);
            this.mddMeasurement.Margin = new System.Windows.Forms.Padding(3, 15, 3, 15);
            this.mddMeasurement.MaxHeight = 500;
            this.mddMeasurement.MenuControl = null;
            this.mddMeasurement.MenuPadding = new System.Windows.Forms.Padding(30, 0, 0, 0);
            this.mddMeasurement.MenuPopup = null;
            this.mddMeasurement.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(63)))), ((int)(((byte)(74)))), ((int)(((byte)(81)))));
            this.mddMeasurement.Name = "mddMeasurement";
            this.mddMeasurement.ShowIcon = ((System.Drawing.Image)(resources.GetObject("mddMeasurement.ShowIcon")));
            this.mddMeasurement.Size = new System.Drawing.Size(264, 33);
            this.mddMeasurement.TabIndex = 0;
            this.mddMeasurement.Title = "MEASUREMENTS";
            this.mddMeasurement.Underline = false;
            // 
            // mddSetup
            // 
            this.mddSetup.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(58)))), ((int)(((byte)(69)))), ((int)(((byte)(76)))));
            this.mddSetup.BorderWhenExpanded = false;
            this.mddSetup.ButtonFont = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mddSetup.ButtonFrame = false;
            this.mddSetup.ButtonImage = null;
            this.mddSetup.ButtonSelectedColor = System.Drawing.Color.White;
            this.mddSetup.ButtonUnselectedColor = System.Drawing.Color.White;
            this.mddSetup.ButtonWidth = 270;
            this.mddSetup.HeaderVisible = true;
            this.mddSetup.HelpText = "";
            this.mddSetup.HideIcon = ((System.Drawing.Image)(resources.GetObject("mddSetup.HideIcon")));
            this.mddSetup.Highlight = false;
            this.mddSetup.IconAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.mddSetup.IsPopup = false;
            this.mddSetup.Location = new System.Drawing.Point(3, 211);
            this.mddSetup.Margin = new System.Windows.Forms.Padding(3, 15, 3, 15);
            this.mddSetup.MaxHeight = 500;
            this.mddSetup.MenuControl = null;
            this.mddSetup.MenuPadding = new System.Windows.Forms.Padding(30, 0, 0, 0);
            this.mddSetup.MenuPopup = null;
            this.mddSetup.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(63)))), ((int)(((byte)(74)))), ((int)(((byte)(81)))));
            this.mddSetup.Name = "mddSetup";
            this.mddSetup.ShowIcon = ((System.Drawing.Image)(resources.GetObject("mddSetup.ShowIcon")));
            this.mddSetup.Size = new System.Drawing.Size(264, 33);
            this.mddSetup.TabIndex = 2;
            this.mddSetup.Title = "SETUP";
            this.mddSetup.Underline = false;
            // 
            // panel4
            // 
            this.panel4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(153)))), ((int)(((byte)(153)))));
            this.panel4.Location = new System.Drawing.Point(0, 59);
            this.panel4.Margin = new System.Windows.Forms.Padding(0);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(270, 1);
            this.panel4.TabIndex = 36;
            // 
            // SidemenuMultiple
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(58)))), ((int)(((byte)(69)))), ((int)(((byte)(76)))));
            this.Controls.Add(this.noFlickerTableLayout1);
            this.DoubleBuffered = true;
            this.Name = "SidemenuMultiple";
            this.Size = new System.Drawing.Size(273, 616);
            this.noFlickerTableLayout1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private NoFlickerTableLayout noFlickerTableLayout1;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel1;
        private MenuDropDown mddSetup;
        private MenuDropDown mddMeasurement;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Button btnDefineSettings;
        private System.Windows.Forms.Panel panel2;
        private MenuDropDown mddDevices;
        private System.Windows.Forms.Button btnCloud;
    }
}
