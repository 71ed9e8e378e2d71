namespace ElreTec.View
{
    partial class DisplayConfig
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DisplayConfig));
            this.cmbDB1 = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.configButton1 = new ElreTec.View.ConfigButton();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.chkLock = new ElreTec.View.SEcheckBox();
            this.panel4 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.localLayout = new ElreTec.View.NoFlickerTableLayout();
            this.noFlickerFlowLayout1 = new ElreTec.View.NoFlickerFlowLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.localLayout.SuspendLayout();
            this.noFlickerFlowLayout1.SuspendLayout();
            this.SuspendLayout();
            // 
            // cmbDB1
            // 
            this.cmbDB1.BackColor = System.Drawing.Color.White;
            this.cmbDB1.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbDB1.ForeColor = System.Drawing.Color.Black;
            this.cmbDB1.FormattingEnabled = true;
            this.cmbDB1.Items.AddRange(new object[] {
            "LAeq,1s",
            "Alarm level",
            "Clock",
            "Off"});
            this.cmbDB1.Location = new System.Drawing.Point(153, 3);
            this.cmbDB1.Name = "cmbDB1";
            this.cmbDB1.Size = new System.Drawing.Size(203, 26);
            this.cmbDB1.TabIndex = 0;
            this.cmbDB1.Text = "LAeq,1s";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = System.Drawing.Color.Black;
            this.label2.Location = new System.Drawing.Point(3, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(125, 18);
            this.label2.TabIndex = 8;
            this.label2.Text = "Show on display:";
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(58)))), ((int)(((byte)(69)))), ((int)(((byte)(76)))));
            this.panel2.Location = new System.Drawing.Point(31, 84);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(1010, 1);
            this.panel2.TabIndex = 16;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.ForeColor = System.Drawing.Color.Black;
            this.label3.Location = new System.Drawing.Point(3, 30);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(117, 18);
            this.label3.TabIndex = 18;
            this.label3.Text = "Locked display:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.BackColor = System.Drawing.Color.Transparent;
            this.label4.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.ForeColor = System.Drawing.Color.Black;
            this.label4.Location = new System.Drawing.Point(36, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(549, 18);
            this.label4.TabIndex = 19;
            this.label4.Text = "When locked the display cannot be changed manually on the AlnoTor Device";
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(58)))), ((int)(((byte)(69)))), ((int)(((byte)(76)))));
            this.panel3.Location = new System.Drawing.Point(29, 335);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(1010, 3);
            this.panel3.TabIndex = 20;
            // 
            // configButton1
            // 
            this.configButton1.ButtonImage = ((System.Drawing.Image)(resources.GetObject("configButton1.ButtonImage")));
            this.configButton1.Enabled = false;
            this.configButton1.ForeColor = System.Drawing.Color.PaleGreen;
            this.configButton1.Location = new System.Drawing.Point(847, 366);
            this.configButton1.Margin = new System.Windows.Forms.Padding(0);
            this.configButton1.Name = "configButton1";
            this.configButton1.Size = new System.Drawing.Size(192, 40);
            this.configButton1.TabIndex = 3;
            this.configButton1.Title = "Configure";
            this.configButton1.Click += new System.EventHandler(this.button1_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::ElreTec.Properties.Resources._140x34_display;
            this.pictureBox1.Location = new System.Drawing.Point(31, 28);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(140, 34);
            this.pictureBox1.TabIndex = 22;
            this.pictureBox1.TabStop = false;
            // 
            // chkLock
            // 
            this.chkLock.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("chkLock.BackgroundImage")));
            this.chkLock.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.chkLock.Checked = false;
            this.chkLock.Location = new System.Drawing.Point(3, 3);
            this.chkLock.Name = "chkLock";
            this.chkLock.Size = new System.Drawing.Size(27, 27);
            this.chkLock.TabIndex = 1;
            // 
            // panel4
            // 
            this.panel4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(58)))), ((int)(((byte)(69)))), ((int)(((byte)(76)))));
            this.panel4.Location = new System.Drawing.Point(30, 3);
            this.panel4.Margin = new System.Windows.Forms.Padding(0);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(1010, 3);
            this.panel4.TabIndex = 28;
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Verdana", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(179, 28);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(219, 34);
            this.label1.TabIndex = 33;
            this.label1.Text = "Display setting";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // localLayout
            // 
            this.localLayout.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.localLayout.ColumnCount = 2;
            this.localLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 150F));
            this.localLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.localLayout.Controls.Add(this.label2, 0, 0);
            this.localLayout.Controls.Add(this.label3, 0, 1);
            this.localLayout.Controls.Add(this.cmbDB1, 1, 0);
            this.localLayout.Controls.Add(this.noFlickerFlowLayout1, 1, 1);
            this.localLayout.Location = new System.Drawing.Point(32, 91);
            this.localLayout.Name = "localLayout";
            this.localLayout.RowCount = 4;
            this.localLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.localLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.localLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.localLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.localLayout.Size = new System.Drawing.Size(1007, 238);
            this.localLayout.TabIndex = 34;
            // 
            // noFlickerFlowLayout1
            // 
            this.noFlickerFlowLayout1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.noFlickerFlowLayout1.Controls.Add(this.chkLock);
            this.noFlickerFlowLayout1.Controls.Add(this.label4);
            this.noFlickerFlowLayout1.Location = new System.Drawing.Point(153, 33);
            this.noFlickerFlowLayout1.Name = "noFlickerFlowLayout1";
            this.noFlickerFlowLayout1.Size = new System.Drawing.Size(851, 34);
            this.noFlickerFlowLayout1.TabIndex = 19;
            // 
            // DisplayConfig
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.localLayout);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.panel4);
            this.Controls.Add(this.configButton1);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel2);
            this.Name = "DisplayConfig";
            this.Size = new System.Drawing.Size(1064, 451);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.localLayout.ResumeLayout(false);
            this.localLayout.PerformLayout();
            this.noFlickerFlowLayout1.ResumeLayout(false);
            this.noFlickerFlowLayout1.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.ComboBox cmbDB1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Panel panel2;
        private SEcheckBox chkLock;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.PictureBox pictureBox1;
        private ConfigButton configButton1;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Label label1;
        private NoFlickerTableLayout localLayout;
        private NoFlickerFlowLayout noFlickerFlowLayout1;
    }
}
