namespace ElreTec.View
{
    partial class LiveSingle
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LiveSingle));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.lblHeader = new System.Windows.Forms.Label();
            this.realTimeData1 = new ElreTec.View.RealTimeData();
            this.pnlSep2 = new System.Windows.Forms.Panel();
            this.noFlickerTableLayout1 = new ElreTec.View.NoFlickerTableLayout();
            this.btnChart = new System.Windows.Forms.Button();
            this.noFlickerTableLayout2 = new ElreTec.View.NoFlickerTableLayout();
            this.mddShowInChart = new ElreTec.View.MenuDropDown();
            this.mddPeaks = new ElreTec.View.MenuDropDown();
            this.lblUnit = new System.Windows.Forms.Label();
            this.tableLayoutPanel1.SuspendLayout();
            this.noFlickerTableLayout1.SuspendLayout();
            this.noFlickerTableLayout2.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.lblHeader, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.realTimeData1, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.pnlSep2, 0, 5);
            this.tableLayoutPanel1.Controls.Add(this.noFlickerTableLayout1, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.noFlickerTableLayout2, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.lblUnit, 0, 1);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(10, 0);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0, 0, 20, 0);
            this.tableLayoutPanel1.MinimumSize = new System.Drawing.Size(0, 500);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 7;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 18F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(1065, 580);
            this.tableLayoutPanel1.TabIndex = 4;
            // 
            // lblHeader
            // 
            this.lblHeader.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.lblHeader.BackColor = System.Drawing.Color.Transparent;
            this.lblHeader.Font = new System.Drawing.Font("Verdana", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHeader.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.lblHeader.Location = new System.Drawing.Point(25, 0);
            this.lblHeader.Margin = new System.Windows.Forms.Padding(25, 0, 0, 0);
            this.lblHeader.Name = "lblHeader";
            this.lblHeader.Size = new System.Drawing.Size(471, 40);
            this.lblHeader.TabIndex = 17;
            this.lblHeader.Text = "Live Measurement";
            this.lblHeader.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // realTimeData1
            // 
            this.realTimeData1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.realTimeData1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.realTimeData1.BackColor = System.Drawing.Color.Transparent;
            this.realTimeData1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("realTimeData1.BackgroundImage")));
            this.realTimeData1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.realTimeData1.CurrentMeasurement = ElreTec.Shared.Measurements.Measurement.leq60min;
            this.realTimeData1.Location = new System.Drawing.Point(30, 120);
            this.realTimeData1.Margin = new System.Windows.Forms.Padding(30, 0, 0, 22);
            this.realTimeData1.MeasEnd = System.TimeSpan.Parse("23:59:59");
            this.realTimeData1.MeasStart = System.TimeSpan.Parse("00:00:00");
            this.realTimeData1.MinimumSize = new System.Drawing.Size(0, 200);
            this.realTimeData1.Name = "realTimeData1";
            this.realTimeData1.Size = new System.Drawing.Size(1032, 365);
            this.realTimeData1.TabIndex = 23;
            this.realTimeData1.TypeOfView = ElreTec.View.RealTimeData.ViewType.Continous;
            // 
            // pnlSep2
            // 
            this.pnlSep2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlSep2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(58)))), ((int)(((byte)(69)))), ((int)(((byte)(76)))));
            this.pnlSep2.Location = new System.Drawing.Point(30, 567);
            this.pnlSep2.Margin = new System.Windows.Forms.Padding(30, 0, 8, 0);
            this.pnlSep2.Name = "pnlSep2";
            this.pnlSep2.Size = new System.Drawing.Size(1027, 3);
            this.pnlSep2.TabIndex = 21;
            // 
            // noFlickerTableLayout1
            // 
            this.noFlickerTableLayout1.ColumnCount = 2;
            this.noFlickerTableLayout1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 160F));
            this.noFlickerTableLayout1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 192F));
            this.noFlickerTableLayout1.Controls.Add(this.btnChart, 0, 0);
            this.noFlickerTableLayout1.Location = new System.Drawing.Point(30, 80);
            this.noFlickerTableLayout1.Margin = new System.Windows.Forms.Padding(30, 0, 0, 0);
            this.noFlickerTableLayout1.Name = "noFlickerTableLayout1";
            this.noFlickerTableLayout1.RowCount = 1;
            this.noFlickerTableLayout1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.noFlickerTableLayout1.Size = new System.Drawing.Size(352, 40);
            this.noFlickerTableLayout1.TabIndex = 27;
            // 
            // btnChart
            // 
            this.btnChart.FlatAppearance.BorderSize = 0;
            this.btnChart.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnChart.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnChart.Image = global::ElreTec.Properties.Resources.fane_aktiv_154x34;
            this.btnChart.Location = new System.Drawing.Point(0, 0);
            this.btnChart.Margin = new System.Windows.Forms.Padding(0);
            this.btnChart.Name = "btnChart";
            this.btnChart.Size = new System.Drawing.Size(154, 34);
            this.btnChart.TabIndex = 0;
            this.btnChart.Text = "Chart";
            this.btnChart.UseVisualStyleBackColor = true;
            this.btnChart.Click += new System.EventHandler(this.btnChart_Click);
            // 
            // noFlickerTableLayout2
            // 
            this.noFlickerTableLayout2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.noFlickerTableLayout2.AutoSize = true;
            this.noFlickerTableLayout2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.noFlickerTableLayout2.ColumnCount = 3;
            this.noFlickerTableLayout2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 390F));
            this.noFlickerTableLayout2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 644F));
            this.noFlickerTableLayout2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.noFlickerTableLayout2.Controls.Add(this.mddShowInChart, 0, 0);
            this.noFlickerTableLayout2.Controls.Add(this.mddPeaks, 0, 0);
            this.noFlickerTableLayout2.Location = new System.Drawing.Point(30, 510);
            this.noFlickerTableLayout2.Margin = new System.Windows.Forms.Padding(30, 3, 3, 3);
            this.noFlickerTableLayout2.Name = "noFlickerTableLayout2";
            this.noFlickerTableLayout2.RowCount = 1;
            this.noFlickerTableLayout2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.noFlickerTableLayout2.Size = new System.Drawing.Size(1032, 39);
            this.noFlickerTableLayout2.TabIndex = 28;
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
            this.mddShowInChart.Location = new System.Drawing.Point(390, 3);
            this.mddShowInChart.Margin = new System.Windows.Forms.Padding(0, 3, 6, 3);
            this.mddShowInChart.MaxHeight = 500;
            this.mddShowInChart.MenuControl = null;
            this.mddShowInChart.MenuPadding = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.mddShowInChart.MenuPopup = null;
            this.mddShowInChart.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(63)))), ((int)(((byte)(74)))), ((int)(((byte)(81)))));
            this.mddShowInChart.Name = "mddShowInChart";
            this.mddShowInChart.ShowIcon = global::ElreTec.Properties.Resources.down_black;
            this.mddShowInChart.Size = new System.Drawing.Size(638, 33);
            this.mddShowInChart.TabIndex = 2;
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
            this.mddPeaks.Location = new System.Drawing.Point(0, 3);
            this.mddPeaks.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this.mddPeaks.MaxHeight = 500;
            this.mddPeaks.MenuControl = null;
            this.mddPeaks.MenuPadding = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.mddPeaks.MenuPopup = null;
            this.mddPeaks.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(63)))), ((int)(((byte)(74)))), ((int)(((byte)(81)))));
            this.mddPeaks.Name = "mddPeaks";
            this.mddPeaks.ShowIcon = global::ElreTec.Properties.Resources.down_black;
            this.mddPeaks.Size = new System.Drawing.Size(390, 33);
            this.mddPeaks.TabIndex = 1;
            this.mddPeaks.Title = "Chart statistics";
            this.mddPeaks.Underline = true;
            // 
            // lblUnit
            // 
            this.lblUnit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.lblUnit.AutoSize = true;
            this.lblUnit.BackColor = System.Drawing.Color.Transparent;
            this.lblUnit.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblUnit.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.lblUnit.Location = new System.Drawing.Point(25, 40);
            this.lblUnit.Margin = new System.Windows.Forms.Padding(25, 0, 0, 0);
            this.lblUnit.Name = "lblUnit";
            this.lblUnit.Size = new System.Drawing.Size(19, 40);
            this.lblUnit.TabIndex = 29;
            this.lblUnit.Text = "-";
            this.lblUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // LiveSingle
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "LiveSingle";
            this.Size = new System.Drawing.Size(1085, 580);
            this.SizeChanged += new System.EventHandler(this.LiveSingle_SizeChanged);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.noFlickerTableLayout1.ResumeLayout(false);
            this.noFlickerTableLayout2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label lblHeader;
        private RealTimeData realTimeData1;
        private System.Windows.Forms.Panel pnlSep2;
        private NoFlickerTableLayout noFlickerTableLayout1;
        private System.Windows.Forms.Button btnChart;
        private NoFlickerTableLayout noFlickerTableLayout2;
        private MenuDropDown mddShowInChart;
        private MenuDropDown mddPeaks;
        private System.Windows.Forms.Label lblUnit;
    }
}
