namespace ElreTec.View {
    partial class LibrarySelect {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LibrarySelect));
            this.btnReport = new System.Windows.Forms.Button();
            this.noFlickerTableLayout1 = new NoFlickerTableLayout();
            this.mddDevices = new MenuDropDown();
            this.libraryChart1 = new LibraryChart();
            this.mddDateStart = new MenuDropDown();
            this.pnlSep2 = new System.Windows.Forms.Panel();
            this.mddSelectTime = new MenuDropDown();
            this.btnLoad = new System.Windows.Forms.Button();
            this.noFlickerTableLayout2 = new NoFlickerTableLayout();
            this.lblHeader = new System.Windows.Forms.Label();
            this.noFlickerTableLayout1.SuspendLayout();
            this.noFlickerTableLayout2.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnReport
            // 
            this.btnReport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnReport.BackgroundImage = global::ElreTec.Properties.Resources.report;
            this.btnReport.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnReport.Enabled = false;
            this.btnReport.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
            this.btnReport.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.btnReport.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnReport.Location = new System.Drawing.Point(1002, 10);
            this.btnReport.Name = "btnReport";
            this.btnReport.Size = new System.Drawing.Size(45, 54);
            this.btnReport.TabIndex = 25;
            this.btnReport.UseVisualStyleBackColor = true;
            this.btnReport.Click += new System.EventHandler(this.BtnReport_Click);
            // 
            // noFlickerTableLayout1
            // 
            this.noFlickerTableLayout1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.noFlickerTableLayout1.ColumnCount = 4;
            this.noFlickerTableLayout1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 205F));
            this.noFlickerTableLayout1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 180F));
            this.noFlickerTableLayout1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 205F));
            this.noFlickerTableLayout1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.noFlickerTableLayout1.Controls.Add(this.mddDevices, 0, 0);
            this.noFlickerTableLayout1.Controls.Add(this.libraryChart1, 0, 2);
            this.noFlickerTableLayout1.Controls.Add(this.mddDateStart, 1, 0);
            this.noFlickerTableLayout1.Controls.Add(this.pnlSep2, 0, 1);
            this.noFlickerTableLayout1.Controls.Add(this.mddSelectTime, 2, 0);
            this.noFlickerTableLayout1.Controls.Add(this.btnLoad, 3, 0);
            this.noFlickerTableLayout1.Location = new System.Drawing.Point(0, 45);
            this.noFlickerTableLayout1.Name = "noFlickerTableLayout1";
            this.noFlickerTableLayout1.RowCount = 4;
            this.noFlickerTableLayout1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.noFlickerTableLayout1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.noFlickerTableLayout1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.noFlickerTableLayout1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 2F));
            this.noFlickerTableLayout1.Size = new System.Drawing.Size(1055, 606);
            this.noFlickerTableLayout1.TabIndex = 24;
            // 
            // mddDevices
            // 
            this.mddDevices.BackColor = System.Drawing.Color.Transparent;
            this.mddDevices.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.mddDevices.BorderWhenExpanded = false;
            this.mddDevices.ButtonFont = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mddDevices.ButtonFrame = true;
            this.mddDevices.ButtonImage = null;
            this.mddDevices.ButtonSelectedColor = System.Drawing.Color.Black;
            this.mddDevices.ButtonUnselectedColor = System.Drawing.Color.Black;
            this.mddDevices.ButtonWidth = 165;
            this.mddDevices.HeaderVisible = true;
            this.mddDevices.HelpText = "Select which devices to show here";
            this.mddDevices.HideIcon = global::ElreTec.Properties.Resources.up_black;
            this.mddDevices.Highlight = true;
            this.mddDevices.IconAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.mddDevices.IsPopup = false;
            this.mddDevices.Location = new System.Drawing.Point(30, 3);
            this.mddDevices.Margin = new System.Windows.Forms.Padding(30, 3, 3, 3);
            this.mddDevices.MaxHeight = 500;
            this.mddDevices.MenuControl = null;
            this.mddDevices.MenuPadding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.mddDevices.MenuPopup = null;
            this.mddDevices.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.mddDevices.Name = "mddDevices";
            this.mddDevices.ShowIcon = global::ElreTec.Properties.Resources.down_black;
            this.mddDevices.Size = new System.Drawing.Size(167, 37);
            this.mddDevices.TabIndex = 1;
            this.mddDevices.Tag = "libSelect";
            this.mddDevices.Title = "Select device(s)";
            this.mddDevices.Underline = false;
            // 
            // libraryChart1
            // 
            this.libraryChart1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.libraryChart1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.libraryChart1.BackColor = System.Drawing.Color.White;
            this.libraryChart1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("libraryChart1.BackgroundImage")));
            this.libraryChart1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.noFlickerTableLayout1.SetColumnSpan(this.libraryChart1, 4);
            this.libraryChart1.CurrentMeasurement = ElreTec.Shared.Measurements.Measurement.leq1min;
            this.libraryChart1.IsActive = false;
            this.libraryChart1.LeqSliderValue = 1;
            this.libraryChart1.Location = new System.Drawing.Point(0, 63);
            this.libraryChart1.Margin = new System.Windows.Forms.Padding(0);
            this.libraryChart1.Name = "libraryChart1";
            this.libraryChart1.Size = new System.Drawing.Size(1077, 541);
            this.libraryChart1.TabIndex = 23;
            // 
            // mddDateStart
            // 
            this.mddDateStart.BackColor = System.Drawing.Color.Transparent;
            this.mddDateStart.BorderWhenExpanded = false;
            this.mddDateStart.ButtonFont = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mddDateStart.ButtonFrame = true;
            this.mddDateStart.ButtonImage = null;
            this.mddDateStart.ButtonSelectedColor = System.Drawing.Color.Black;
            this.mddDateStart.ButtonUnselectedColor = System.Drawing.Color.Black;
            this.mddDateStart.ButtonWidth = 165;
            this.mddDateStart.HeaderVisible = true;
            this.mddDateStart.HelpText = "Select dates to show here";
            this.mddDateStart.HideIcon = global::ElreTec.Properties.Resources.up_black;
            this.mddDateStart.Highlight = false;
            this.mddDateStart.IconAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.mddDateStart.IsPopup = false;
            this.mddDateStart.Location = new System.Drawing.Point(208, 3);
            this.mddDateStart.MaxHeight = 500;
            this.mddDateStart.MenuControl = null;
            this.mddDateStart.MenuPadding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.mddDateStart.MenuPopup = null;
            this.mddDateStart.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.mddDateStart.Name = "mddDateStart";
            this.mddDateStart.ShowIcon = global::ElreTec.Properties.Resources.down_black;
            this.mddDateStart.Size = new System.Drawing.Size(174, 37);
            this.mddDateStart.TabIndex = 4;
            this.mddDateStart.Tag = "libSelect";
            this.mddDateStart.Title = "Select date";
            this.mddDateStart.Underline = false;
            // 
            // pnlSep2
            // 
            this.pnlSep2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlSep2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(58)))), ((int)(((byte)(69)))), ((int)(((byte)(76)))));
            this.noFlickerTableLayout1.SetColumnSpan(this.pnlSep2, 4);
            this.pnlSep2.Location = new System.Drawing.Point(30, 43);
            this.pnlSep2.Margin = new System.Windows.Forms.Padding(30, 0, 30, 0);
            this.pnlSep2.Name = "pnlSep2";
            this.pnlSep2.Size = new System.Drawing.Size(1017, 3);
            this.pnlSep2.TabIndex = 22;
            // 
            // mddSelectTime
            // 
            this.mddSelectTime.BackColor = System.Drawing.Color.Transparent;
            this.mddSelectTime.BorderWhenExpanded = false;
            this.mddSelectTime.ButtonFont = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mddSelectTime.ButtonFrame = true;
            this.mddSelectTime.ButtonImage = null;
            this.mddSelectTime.ButtonSelectedColor = System.Drawing.Color.Black;
            this.mddSelectTime.ButtonUnselectedColor = System.Drawing.Color.Black;
            this.mddSelectTime.ButtonWidth = 165;
            this.mddSelectTime.HeaderVisible = true;
            this.mddSelectTime.HelpText = "Select the time interval of measurements here";
            this.mddSelectTime.HideIcon = global::ElreTec.Properties.Resources.up_black;
            this.mddSelectTime.Highlight = false;
            this.mddSelectTime.IconAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.mddSelectTime.IsPopup = false;
            this.mddSelectTime.Location = new System.Drawing.Point(388, 3);
            this.mddSelectTime.MaxHeight = 500;
            this.mddSelectTime.MenuControl = null;
            this.mddSelectTime.MenuPadding = new System.Windows.Forms.Padding(0);
            this.mddSelectTime.MenuPopup = null;
            this.mddSelectTime.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.mddSelectTime.Name = "mddSelectTime";
            this.mddSelectTime.ShowIcon = global::ElreTec.Properties.Resources.down_black;
            this.mddSelectTime.Size = new System.Drawing.Size(167, 37);
            this.mddSelectTime.TabIndex = 6;
            this.mddSelectTime.Tag = "libSelect";
            this.mddSelectTime.Title = "Select time";
            this.mddSelectTime.Underline = false;
            // 
            // btnLoad
            // 
            this.btnLoad.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnLoad.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnLoad.Image = global::ElreTec.Properties.Resources.right;
            this.btnLoad.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnLoad.Location = new System.Drawing.Point(593, 3);
            this.btnLoad.Name = "btnLoad";
            this.btnLoad.Size = new System.Drawing.Size(123, 37);
            this.btnLoad.TabIndex = 25;
            this.btnLoad.Text = "Show...";
            this.btnLoad.UseVisualStyleBackColor = true;
            this.btnLoad.Click += new System.EventHandler(this.BtnLoad_Click);
            // 
            // noFlickerTableLayout2
            // 
            this.noFlickerTableLayout2.ColumnCount = 2;
            this.noFlickerTableLayout2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 71.81208F));
            this.noFlickerTableLayout2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 28.18792F));
            this.noFlickerTableLayout2.Controls.Add(this.lblHeader, 0, 0);
            this.noFlickerTableLayout2.Location = new System.Drawing.Point(0, 0);
            this.noFlickerTableLayout2.Name = "noFlickerTableLayout2";
            this.noFlickerTableLayout2.RowCount = 1;
            this.noFlickerTableLayout2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.noFlickerTableLayout2.Size = new System.Drawing.Size(447, 42);
            this.noFlickerTableLayout2.TabIndex = 0;
            // 
            // lblHeader
            // 
            this.lblHeader.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblHeader.AutoSize = true;
            this.lblHeader.BackColor = System.Drawing.Color.Transparent;
            this.lblHeader.Font = new System.Drawing.Font("Verdana", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHeader.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.lblHeader.Location = new System.Drawing.Point(25, 0);
            this.lblHeader.Margin = new System.Windows.Forms.Padding(25, 0, 0, 0);
            this.lblHeader.Name = "lblHeader";
            this.lblHeader.Size = new System.Drawing.Size(295, 42);
            this.lblHeader.TabIndex = 18;
            this.lblHeader.Text = "Library";
            this.lblHeader.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // LibrarySelect
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.btnReport);
            this.Controls.Add(this.noFlickerTableLayout1);
            this.Controls.Add(this.noFlickerTableLayout2);
            this.DoubleBuffered = true;
            this.Name = "LibrarySelect";
            this.Size = new System.Drawing.Size(1061, 654);
            this.Load += new System.EventHandler(this.LibrarySelect_Load);
            this.noFlickerTableLayout1.ResumeLayout(false);
            this.noFlickerTableLayout2.ResumeLayout(false);
            this.noFlickerTableLayout2.PerformLayout();
            this.ResumeLayout(false);

        }

        private NoFlickerTableLayout noFlickerTableLayout2;
        private System.Windows.Forms.Label lblHeader;
        private System.Windows.Forms.Panel pnlSep2;
        private MenuDropDown mddDevices;
        private MenuDropDown mddDateStart;
        private MenuDropDown mddSelectTime;
        private LibraryChart libraryChart1;
        private NoFlickerTableLayout noFlickerTableLayout1;
        private System.Windows.Forms.Button btnLoad;
        private System.Windows.Forms.Button btnReport;
    }
}
