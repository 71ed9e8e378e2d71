namespace ElreTec.View
{
    partial class LiveMultiple
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label lblHeader;
        private NoFlickerTableLayout noFlickerTableLayout1;
        private MenuDropDown mddDevices;
        private System.Windows.Forms.Panel pnlSep2;
        private NoFlickerTableLayout noFlickerTableLayout2;
        private MenuDropDown mddPeaks;
        private MenuDropDown mddShowInChart;
        public RealtimeMultiple realtimeMultiple1;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Label lblHelp;

        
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LiveMultiple));
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.noFlickerTableLayout1 = new NoFlickerTableLayout();
            this.mddDevices = new MenuDropDown();
            this.pnlSep2 = new System.Windows.Forms.Panel();
            this.realtimeMultiple1 = new RealtimeMultiple();
            this.mddShowInChart = new MenuDropDown();
            this.mddPeaks = new MenuDropDown();
            this.lblHelp = new System.Windows.Forms.Label();
            this.noFlickerTableLayout2 = new NoFlickerTableLayout();
            this.lblHeader = new System.Windows.Forms.Label();
            this.noFlickerTableLayout1.SuspendLayout();
            this.noFlickerTableLayout2.SuspendLayout();
            this.SuspendLayout();
            // 
            // noFlickerTableLayout1
            // 
            this.noFlickerTableLayout1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.noFlickerTableLayout1.ColumnCount = 2;
            this.noFlickerTableLayout1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 450F));
            this.noFlickerTableLayout1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.noFlickerTableLayout1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.noFlickerTableLayout1.Controls.Add(this.mddDevices, 0, 0);
            this.noFlickerTableLayout1.Controls.Add(this.pnlSep2, 0, 2);
            this.noFlickerTableLayout1.Controls.Add(this.realtimeMultiple1, 0, 3);
            this.noFlickerTableLayout1.Controls.Add(this.mddShowInChart, 1, 4);
            this.noFlickerTableLayout1.Controls.Add(this.mddPeaks, 0, 4);
            this.noFlickerTableLayout1.Controls.Add(this.lblHelp, 0, 1);
            this.noFlickerTableLayout1.Location = new System.Drawing.Point(3, 45);
            this.noFlickerTableLayout1.Name = "noFlickerTableLayout1";
            this.noFlickerTableLayout1.RowCount = 5;
            this.noFlickerTableLayout1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.noFlickerTableLayout1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.noFlickerTableLayout1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.noFlickerTableLayout1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.noFlickerTableLayout1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.noFlickerTableLayout1.Size = new System.Drawing.Size(1042, 606);
            this.noFlickerTableLayout1.TabIndex = 26;
            // 
            // mddDevices
            // 
            this.mddDevices.BackColor = System.Drawing.Color.Transparent;
            this.mddDevices.BorderWhenExpanded = false;
            this.mddDevices.ButtonFont = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mddDevices.ButtonFrame = true;
            this.mddDevices.ButtonImage = null;
            this.mddDevices.ButtonSelectedColor = System.Drawing.Color.Black;
            this.mddDevices.ButtonUnselectedColor = System.Drawing.Color.Black;
            this.mddDevices.ButtonWidth = 185;
            this.mddDevices.HeaderVisible = true;
            this.mddDevices.HelpText = "";
            this.mddDevices.HideIcon = global::ElreTec.Properties.Resources.up_black;
            this.mddDevices.Highlight = false;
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
            this.mddDevices.Size = new System.Drawing.Size(229, 37);
            this.mddDevices.TabIndex = 1;
            this.mddDevices.Tag = "libSelect";
            this.mddDevices.Title = "Select device(s)";
            this.mddDevices.Underline = false;
            // 
            // pnlSep2
            // 
            this.pnlSep2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlSep2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(58)))), ((int)(((byte)(69)))), ((int)(((byte)(76)))));
            this.noFlickerTableLayout1.SetColumnSpan(this.pnlSep2, 2);
            this.pnlSep2.Location = new System.Drawing.Point(30, 93);
            this.pnlSep2.Margin = new System.Windows.Forms.Padding(30, 0, 0, 0);
            this.pnlSep2.Name = "pnlSep2";
            this.pnlSep2.Size = new System.Drawing.Size(1012, 3);
            this.pnlSep2.TabIndex = 22;
            // 
            // realtimeMultiple1
            // 
            this.realtimeMultiple1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.realtimeMultiple1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.realtimeMultiple1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("realtimeMultiple1.BackgroundImage")));
            this.realtimeMultiple1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.noFlickerTableLayout1.SetColumnSpan(this.realtimeMultiple1, 2);
            this.realtimeMultiple1.Location = new System.Drawing.Point(30, 116);
            this.realtimeMultiple1.Margin = new System.Windows.Forms.Padding(30, 3, 3, 3);
            this.realtimeMultiple1.Name = "realtimeMultiple1";
            this.realtimeMultiple1.Size = new System.Drawing.Size(1000, 448);
            this.realtimeMultiple1.TabIndex = 26;
            // 
            // mddShowInChart
            // 
            this.mddShowInChart.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mddShowInChart.BackColor = System.Drawing.Color.Transparent;
            this.mddShowInChart.BorderWhenExpanded = false;
            this.mddShowInChart.ButtonFont = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mddShowInChart.ButtonFrame = false;
            this.mddShowInChart.ButtonImage = global::ElreTec.Properties.Resources.Fane_pasiv_154x34;
            this.mddShowInChart.ButtonSelectedColor = System.Drawing.Color.Black;
            this.mddShowInChart.ButtonUnselectedColor = System.Drawing.Color.White;
            this.mddShowInChart.ButtonWidth = 220;
            this.mddShowInChart.HeaderVisible = true;
            this.mddShowInChart.HelpText = "";
            this.mddShowInChart.HideIcon = global::ElreTec.Properties.Resources.up_black;
            this.mddShowInChart.Highlight = false;
            this.mddShowInChart.IconAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.mddShowInChart.IsPopup = false;
            this.mddShowInChart.Location = new System.Drawing.Point(450, 570);
            this.mddShowInChart.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.mddShowInChart.MaxHeight = 500;
            this.mddShowInChart.MenuControl = null;
            this.mddShowInChart.MenuPadding = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.mddShowInChart.MenuPopup = null;
            this.mddShowInChart.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(63)))), ((int)(((byte)(74)))), ((int)(((byte)(81)))));
            this.mddShowInChart.Name = "mddShowInChart";
            this.mddShowInChart.ShowIcon = global::ElreTec.Properties.Resources.down_black;
            this.mddShowInChart.Size = new System.Drawing.Size(592, 33);
            this.mddShowInChart.TabIndex = 25;
            this.mddShowInChart.Title = "Show in chart";
            this.mddShowInChart.Underline = true;
            // 
            // mddPeaks
            // 
            this.mddPeaks.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mddPeaks.BackColor = System.Drawing.Color.Transparent;
            this.mddPeaks.BorderWhenExpanded = false;
            this.mddPeaks.ButtonFont = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mddPeaks.ButtonFrame = false;
            this.mddPeaks.ButtonImage = global::ElreTec.Properties.Resources.Fane_pasiv_154x34;
            this.mddPeaks.ButtonSelectedColor = System.Drawing.Color.Black;
            this.mddPeaks.ButtonUnselectedColor = System.Drawing.Color.White;
            this.mddPeaks.ButtonWidth = 220;
            this.mddPeaks.HeaderVisible = true;
            this.mddPeaks.HelpText = "";
            this.mddPeaks.HideIcon = global::ElreTec.Properties.Resources.up_black;
            this.mddPeaks.Highlight = false;
            this.mddPeaks.IconAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.mddPeaks.IsPopup = false;
            this.mddPeaks.Location = new System.Drawing.Point(30, 570);
            this.mddPeaks.Margin = new System.Windows.Forms.Padding(30, 3, 0, 3);
            this.mddPeaks.MaxHeight = 500;
            this.mddPeaks.MenuControl = null;
            this.mddPeaks.MenuPadding = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.mddPeaks.MenuPopup = null;
            this.mddPeaks.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(63)))), ((int)(((byte)(74)))), ((int)(((byte)(81)))));
            this.mddPeaks.Name = "mddPeaks";
            this.mddPeaks.ShowIcon = global::ElreTec.Properties.Resources.down_black;
            this.mddPeaks.Size = new System.Drawing.Size(420, 33);
            this.mddPeaks.TabIndex = 24;
            this.mddPeaks.Title = "Chart statistics";
            this.mddPeaks.Underline = true;
            // 
            // lblHelp
            // 
            this.lblHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblHelp.AutoSize = true;
            this.noFlickerTableLayout1.SetColumnSpan(this.lblHelp, 2);
            this.lblHelp.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHelp.Location = new System.Drawing.Point(30, 70);
            this.lblHelp.Margin = new System.Windows.Forms.Padding(30, 0, 3, 5);
            this.lblHelp.Name = "lblHelp";
            this.lblHelp.Size = new System.Drawing.Size(13, 18);
            this.lblHelp.TabIndex = 28;
            this.lblHelp.Text = "-";
            // 
            // noFlickerTableLayout2
            // 
            this.noFlickerTableLayout2.ColumnCount = 2;
            this.noFlickerTableLayout2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 64.42953F));
            this.noFlickerTableLayout2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 35.57047F));
            this.noFlickerTableLayout2.Controls.Add(this.lblHeader, 0, 0);
            this.noFlickerTableLayout2.Location = new System.Drawing.Point(3, 3);
            this.noFlickerTableLayout2.Name = "noFlickerTableLayout2";
            this.noFlickerTableLayout2.RowCount = 1;
            this.noFlickerTableLayout2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.noFlickerTableLayout2.Size = new System.Drawing.Size(1042, 37);
            this.noFlickerTableLayout2.TabIndex = 25;
            // 
            // lblHeader
            // 
            this.lblHeader.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblHeader.BackColor = System.Drawing.Color.Transparent;
            this.lblHeader.Font = new System.Drawing.Font("Verdana", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHeader.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.lblHeader.Location = new System.Drawing.Point(25, 0);
            this.lblHeader.Margin = new System.Windows.Forms.Padding(25, 0, 0, 0);
            this.lblHeader.Name = "lblHeader";
            this.lblHeader.Size = new System.Drawing.Size(646, 37);
            this.lblHeader.TabIndex = 18;
            this.lblHeader.Text = "Live wireless";
            this.lblHeader.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // LiveMultiple
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.noFlickerTableLayout1);
            this.Controls.Add(this.noFlickerTableLayout2);
            this.Name = "LiveMultiple";
            this.Size = new System.Drawing.Size(1061, 654);
            this.Resize += new System.EventHandler(this.LiveMultiple_Resize);
            this.noFlickerTableLayout1.ResumeLayout(false);
            this.noFlickerTableLayout1.PerformLayout();
            this.noFlickerTableLayout2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
