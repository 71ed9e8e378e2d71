namespace ElreTec.View
{
    partial class Tester
    {
        private System.ComponentModel.IContainer components;

        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.lblHeader = new System.Windows.Forms.Label();
            this.btnFinish = new System.Windows.Forms.Button();
            this.btnGetResults = new System.Windows.Forms.Button();
            this.btnLedsOk = new System.Windows.Forms.Button();
            this.btnStartTest = new System.Windows.Forms.Button();
            this.btnProgram = new System.Windows.Forms.Button();
            this.btnSelectFolder = new System.Windows.Forms.Button();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.lblStatus = new System.Windows.Forms.Label();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 6;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel1.Controls.Add(this.lblHeader, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnSelectFolder, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.btnProgram, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.btnStartTest, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.btnLedsOk, 3, 1);
            this.tableLayoutPanel1.Controls.Add(this.btnGetResults, 4, 1);
            this.tableLayoutPanel1.Controls.Add(this.btnFinish, 5, 1);
            this.tableLayoutPanel1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(20, 0);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(20, 0, 0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 36F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 54F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(1022, 91);
            this.tableLayoutPanel1.TabIndex = 13;
            // 
            // lblHeader
            // 
            this.lblHeader.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblHeader.AutoSize = true;
            this.lblHeader.BackColor = System.Drawing.Color.Transparent;
            this.lblHeader.Font = new System.Drawing.Font("Verdana", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHeader.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.lblHeader.Location = new System.Drawing.Point(0, 11);
            this.lblHeader.Margin = new System.Windows.Forms.Padding(0);
            this.lblHeader.Name = "lblHeader";
            this.lblHeader.Size = new System.Drawing.Size(196, 25);
            this.lblHeader.TabIndex = 17;
            this.lblHeader.Text = "Production Test";
            this.lblHeader.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnFinish
            // 
            this.btnFinish.FlatAppearance.BorderSize = 0;
            this.btnFinish.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnFinish.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnFinish.Image = global::ElreTec.Properties.Resources.fane_aktiv_154x34;
            this.btnFinish.Location = new System.Drawing.Point(795, 0);
            this.btnFinish.Margin = new System.Windows.Forms.Padding(0, 0, 5, 0);
            this.btnFinish.Name = "btnFinish";
            this.btnFinish.Size = new System.Drawing.Size(154, 39);
            this.btnFinish.TabIndex = 5;
            this.btnFinish.Tag = "Reboot";
            this.btnFinish.Text = "Reboot";
            this.btnFinish.UseVisualStyleBackColor = true;
            this.btnFinish.Click += new System.EventHandler(this.ButtonReboot_Click);
            // 
            // btnGetResults
            // 
            this.btnGetResults.FlatAppearance.BorderSize = 0;
            this.btnGetResults.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnGetResults.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnGetResults.Image = global::ElreTec.Properties.Resources.fane_aktiv_154x34;
            this.btnGetResults.Location = new System.Drawing.Point(795, 0);
            this.btnGetResults.Margin = new System.Windows.Forms.Padding(0, 0, 5, 0);
            this.btnGetResults.Name = "btnGetResults";
            this.btnGetResults.Size = new System.Drawing.Size(154, 39);
            this.btnGetResults.TabIndex = 4;
            this.btnGetResults.Tag = "Get Test Report";
            this.btnGetResults.Text = "Get Test Report";
            this.btnGetResults.UseVisualStyleBackColor = true;
            this.btnGetResults.Click += new System.EventHandler(this.ButtonGetResults_Click);
            // 
            // btnLedsOk
            // 
            this.btnLedsOk.FlatAppearance.BorderSize = 0;
            this.btnLedsOk.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnLedsOk.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnLedsOk.Image = global::ElreTec.Properties.Resources.fane_aktiv_154x34;
            this.btnLedsOk.Location = new System.Drawing.Point(795, 0);
            this.btnLedsOk.Margin = new System.Windows.Forms.Padding(0, 0, 5, 0);
            this.btnLedsOk.Name = "btnLedsOk";
            this.btnLedsOk.Size = new System.Drawing.Size(154, 39);
            this.btnLedsOk.TabIndex = 3;
            this.btnLedsOk.Tag = "Leds OK";
            this.btnLedsOk.Text = "Leds OK";
            this.btnLedsOk.UseVisualStyleBackColor = true;
            this.btnLedsOk.Click += new System.EventHandler(this.ButtonLedsOk_Click);
            // 
            // btnStartTest
            // 
            this.btnStartTest.FlatAppearance.BorderSize = 0;
            this.btnStartTest.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnStartTest.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnStartTest.Image = global::ElreTec.Properties.Resources.fane_aktiv_154x34;
            this.btnStartTest.Location = new System.Drawing.Point(795, 0);
            this.btnStartTest.Margin = new System.Windows.Forms.Padding(0, 0, 5, 0);
            this.btnStartTest.Name = "btnStartTest";
            this.btnStartTest.Size = new System.Drawing.Size(154, 39);
            this.btnStartTest.TabIndex = 2;
            this.btnStartTest.Tag = "Start Test";
            this.btnStartTest.Text = "Start Test";
            this.btnStartTest.UseVisualStyleBackColor = true;
            this.btnStartTest.Click += new System.EventHandler(this.ButtonStart_Click);
            // 
            // btnProgram
            // 
            this.btnProgram.FlatAppearance.BorderSize = 0;
            this.btnProgram.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnProgram.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnProgram.Image = global::ElreTec.Properties.Resources.fane_aktiv_154x34;
            this.btnProgram.Location = new System.Drawing.Point(795, 0);
            this.btnProgram.Margin = new System.Windows.Forms.Padding(0, 0, 5, 0);
            this.btnProgram.Name = "btnProgram";
            this.btnProgram.Size = new System.Drawing.Size(154, 39);
            this.btnProgram.TabIndex = 2;
            this.btnProgram.Tag = "Program";
            this.btnProgram.Text = "Program";
            this.btnProgram.UseVisualStyleBackColor = true;
            this.btnProgram.Click += new System.EventHandler(this.ButtonProgram_Click);
            // 
            // btnSelectFolder
            // 
            this.btnSelectFolder.FlatAppearance.BorderSize = 0;
            this.btnSelectFolder.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSelectFolder.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSelectFolder.Image = global::ElreTec.Properties.Resources.fane_aktiv_154x34;
            this.btnSelectFolder.Location = new System.Drawing.Point(795, 0);
            this.btnSelectFolder.Margin = new System.Windows.Forms.Padding(0, 0, 5, 0);
            this.btnSelectFolder.Name = "btnSelectFolder";
            this.btnSelectFolder.Size = new System.Drawing.Size(154, 39);
            this.btnSelectFolder.TabIndex = 1;
            this.btnSelectFolder.Tag = "Select Folder";
            this.btnSelectFolder.Text = "Select Folder";
            this.btnSelectFolder.UseVisualStyleBackColor = true;
            this.btnSelectFolder.Click += new System.EventHandler(this.ButtonSetResultsPath_Click);
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(20, 94);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBox1.Size = new System.Drawing.Size(1022, 374);
            this.textBox1.TabIndex = 14;
            this.textBox1.TabStop = false;
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(20, 474);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(1022, 23);
            this.progressBar1.TabIndex = 15;
            // 
            // lblStatus
            // 
            this.lblStatus.AutoSize = true;
            this.lblStatus.Location = new System.Drawing.Point(20, 500);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(0, 13);
            this.lblStatus.TabIndex = 16;
            // 
            // Tester
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.tableLayoutPanel1);
            this.DoubleBuffered = true;
            this.Name = "Tester";
            this.Size = new System.Drawing.Size(1097, 520);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label lblHeader;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Button btnStartTest;
        private System.Windows.Forms.Button btnProgram;
        private System.Windows.Forms.Button btnLedsOk;
        private System.Windows.Forms.Button btnGetResults;
        private System.Windows.Forms.Button btnFinish;
        private System.Windows.Forms.Button btnSelectFolder;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Label lblStatus;
    }
}
