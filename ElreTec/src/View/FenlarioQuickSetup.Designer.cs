namespace ElreTec.View
{
    partial class FenlarioQuickSetup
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FenlarioQuickSetup));
            this.panel2 = new System.Windows.Forms.Panel();
            this.lblTitle = new System.Windows.Forms.Label();
            this.lblOffice = new System.Windows.Forms.Label();
            this.lblLower = new System.Windows.Forms.Label();
            this.lblUpper = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.btnExport = new System.Windows.Forms.Button();
            this.noFlickerPanel1 = new NoFlickerPanel();
            this.configButton1 = new ConfigButton();
            this.SuspendLayout();
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(58)))), ((int)(((byte)(69)))), ((int)(((byte)(76)))));
            this.panel2.Location = new System.Drawing.Point(37, 425);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(700, 3);
            this.panel2.TabIndex = 21;
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.BackColor = System.Drawing.Color.Transparent;
            this.lblTitle.Font = new System.Drawing.Font("Verdana", 27.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.lblTitle.Location = new System.Drawing.Point(24, 89);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(290, 45);
            this.lblTitle.TabIndex = 20;
            this.lblTitle.Text = "Normal Office:";
            // 
            // lblOffice
            // 
            this.lblOffice.AutoSize = true;
            this.lblOffice.BackColor = System.Drawing.Color.Transparent;
            this.lblOffice.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblOffice.ForeColor = System.Drawing.Color.Black;
            this.lblOffice.Location = new System.Drawing.Point(33, 385);
            this.lblOffice.Name = "lblOffice";
            this.lblOffice.Size = new System.Drawing.Size(112, 19);
            this.lblOffice.TabIndex = 25;
            this.lblOffice.Text = "Normal Office";
            // 
            // lblLower
            // 
            this.lblLower.AutoSize = true;
            this.lblLower.BackColor = System.Drawing.Color.Transparent;
            this.lblLower.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLower.ForeColor = System.Drawing.Color.Black;
            this.lblLower.Location = new System.Drawing.Point(251, 385);
            this.lblLower.Name = "lblLower";
            this.lblLower.Size = new System.Drawing.Size(27, 19);
            this.lblLower.TabIndex = 26;
            this.lblLower.Text = "55";
            // 
            // lblUpper
            // 
            this.lblUpper.AutoSize = true;
            this.lblUpper.BackColor = System.Drawing.Color.Transparent;
            this.lblUpper.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblUpper.ForeColor = System.Drawing.Color.Black;
            this.lblUpper.Location = new System.Drawing.Point(496, 385);
            this.lblUpper.Name = "lblUpper";
            this.lblUpper.Size = new System.Drawing.Size(27, 19);
            this.lblUpper.TabIndex = 27;
            this.lblUpper.Text = "65";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.BackColor = System.Drawing.Color.Transparent;
            this.label5.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.ForeColor = System.Drawing.Color.Black;
            this.label5.Location = new System.Drawing.Point(685, 385);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(52, 19);
            this.label5.TabIndex = 28;
            this.label5.Text = "dB(A)";
            // 
            // btnExport
            // 
            this.btnExport.BackgroundImage = global::ElreTec.Properties.Resources._212x26_knap_pasiv;
            this.btnExport.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnExport.FlatAppearance.BorderSize = 0;
            this.btnExport.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnExport.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnExport.ForeColor = System.Drawing.Color.White;
            this.btnExport.Location = new System.Drawing.Point(37, 453);
            this.btnExport.Margin = new System.Windows.Forms.Padding(0);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(192, 40);
            this.btnExport.TabIndex = 29;
            this.btnExport.Text = "Export setup to USB";
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // noFlickerPanel1
            // 
            this.noFlickerPanel1.BackgroundImage = global::ElreTec.Properties.Resources._700x210_quick_guide_visning;
            this.noFlickerPanel1.Location = new System.Drawing.Point(37, 158);
            this.noFlickerPanel1.Name = "noFlickerPanel1";
            this.noFlickerPanel1.Size = new System.Drawing.Size(700, 210);
            this.noFlickerPanel1.TabIndex = 23;
            // 
            // configButton1
            // 
            this.configButton1.ButtonImage = ((System.Drawing.Image)(resources.GetObject("configButton1.ButtonImage")));
            this.configButton1.Enabled = false;
            this.configButton1.ForeColor = System.Drawing.Color.PaleGreen;
            this.configButton1.Location = new System.Drawing.Point(527, 453);
            this.configButton1.Margin = new System.Windows.Forms.Padding(0);
            this.configButton1.Name = "configButton1";
            this.configButton1.Size = new System.Drawing.Size(210, 40);
            this.configButton1.TabIndex = 22;
            this.configButton1.Title = "Configure";
            this.configButton1.Click += new System.EventHandler(this.configButton1_Click);
            // 
            // FenlarioQuickSetup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.btnExport);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.lblUpper);
            this.Controls.Add(this.lblLower);
            this.Controls.Add(this.lblOffice);
            this.Controls.Add(this.noFlickerPanel1);
            this.Controls.Add(this.configButton1);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.lblTitle);
            this.DoubleBuffered = true;
            this.Name = "FenlarioQuickSetup";
            this.Size = new System.Drawing.Size(804, 540);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label lblTitle;
        private NoFlickerPanel noFlickerPanel1;
        private System.Windows.Forms.Label lblOffice;
        private System.Windows.Forms.Label lblLower;
        private System.Windows.Forms.Label lblUpper;
        private System.Windows.Forms.Label label5;
        private ConfigButton configButton1;
        private System.Windows.Forms.Button btnExport;
    }
}
