namespace ElreTec.View {
    partial class ConnectivityConfigInternet {
        ///<summary>
        /// Required designer variable.
        ///</summary>
        private System.ComponentModel.IContainer components = null;

        ///<summary>
        /// Clean up any resources being used.
        ///</summary>
        ///<param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            tabs = new System.Windows.Forms.TabControl();
            noInternet = new System.Windows.Forms.TabPage();
            layoutN = new NoFlickerTableLayout();
            staticIp = new System.Windows.Forms.TabPage();
            layoutS = new NoFlickerTableLayout();
            tblGateway = new NoFlickerTableLayout();
            numGw4 = new System.Windows.Forms.NumericUpDown();
            numGw3 = new System.Windows.Forms.NumericUpDown();
            numGw2 = new System.Windows.Forms.NumericUpDown();
            numGw1 = new System.Windows.Forms.NumericUpDown();
            tblSubnet = new NoFlickerTableLayout();
            numSub4 = new System.Windows.Forms.NumericUpDown();
            numSub3 = new System.Windows.Forms.NumericUpDown();
            numSub2 = new System.Windows.Forms.NumericUpDown();
            numSub1 = new System.Windows.Forms.NumericUpDown();
            tblIp = new NoFlickerTableLayout();
            numIp1 = new System.Windows.Forms.NumericUpDown();
            numIp2 = new System.Windows.Forms.NumericUpDown();
            numIp3 = new System.Windows.Forms.NumericUpDown();
            numIp4 = new System.Windows.Forms.NumericUpDown();
            lSubnet = new System.Windows.Forms.Label();
            lIp = new System.Windows.Forms.Label();
            lGw = new System.Windows.Forms.Label();
            lHostnameS = new System.Windows.Forms.Label();
            hostnameS = new System.Windows.Forms.TextBox();
            dhcpIp = new System.Windows.Forms.TabPage();
            layutD = new NoFlickerTableLayout();
            lHostNameD = new System.Windows.Forms.Label();
            hostnameD = new System.Windows.Forms.TextBox();
            tabs.SuspendLayout();
            noInternet.SuspendLayout();
            staticIp.SuspendLayout();
            layoutS.SuspendLayout();
            tblGateway.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)numGw4).BeginInit();
            ((System.ComponentModel.ISupportInitialize)numGw3).BeginInit();
            ((System.ComponentModel.ISupportInitialize)numGw2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)numGw1).BeginInit();
            tblSubnet.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)numSub4).BeginInit();
            ((System.ComponentModel.ISupportInitialize)numSub3).BeginInit();
            ((System.ComponentModel.ISupportInitialize)numSub2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)numSub1).BeginInit();
            tblIp.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)numIp1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)numIp2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)numIp3).BeginInit();
            ((System.ComponentModel.ISupportInitialize)numIp4).BeginInit();
            dhcpIp.SuspendLayout();
            layutD.SuspendLayout();
            SuspendLayout();
            // 
            // tabs
            // 
            tabs.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            tabs.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
            tabs.Controls.Add(noInternet);
            tabs.Controls.Add(staticIp);
            tabs.Controls.Add(dhcpIp);
            tabs.ItemSize = new System.Drawing.Size(0, 1);
            tabs.Location = new System.Drawing.Point(0, 0);
            tabs.Name = "tabs";
            tabs.SelectedIndex = 0;
            tabs.Size = new System.Drawing.Size(728, 277);
            tabs.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            tabs.TabIndex = 2;
            // 
            // noInternet
            // 
            noInternet.Controls.Add(layoutN);
            noInternet.Location = new System.Drawing.Point(4, 5);
            noInternet.Name = "noInternet";
            noInternet.Padding = new System.Windows.Forms.Padding(3);
            noInternet.Size = new System.Drawing.Size(720, 268);
            noInternet.TabIndex = 0;
            noInternet.Text = "No IP";
            noInternet.UseVisualStyleBackColor = true;
            // 
            // layoutN
            // 
            layoutN.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            layoutN.AutoSize = true;
            layoutN.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            layoutN.ColumnCount = 2;
            layoutN.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 150F));
            layoutN.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            layoutN.Location = new System.Drawing.Point(0, 0);
            layoutN.Name = "layoutN";
            layoutN.RowCount = 5;
            layoutN.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            layoutN.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            layoutN.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            layoutN.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            layoutN.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            layoutN.Size = new System.Drawing.Size(720, 150);
            layoutN.TabIndex = 2;
            // 
            // staticIp
            // 
            staticIp.Controls.Add(layoutS);
            staticIp.Location = new System.Drawing.Point(4, 5);
            staticIp.Name = "staticIp";
            staticIp.Padding = new System.Windows.Forms.Padding(3);
            staticIp.Size = new System.Drawing.Size(720, 268);
            staticIp.TabIndex = 1;
            staticIp.Text = "Static IP";
            staticIp.UseVisualStyleBackColor = true;
            // 
            // layoutS
            // 
            layoutS.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            layoutS.AutoSize = true;
            layoutS.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            layoutS.ColumnCount = 2;
            layoutS.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 200F));
            layoutS.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            layoutS.Controls.Add(tblGateway, 1, 2);
            layoutS.Controls.Add(tblSubnet, 1, 1);
            layoutS.Controls.Add(tblIp, 1, 0);
            layoutS.Controls.Add(lSubnet, 0, 1);
            layoutS.Controls.Add(lIp, 0, 0);
            layoutS.Controls.Add(lGw, 0, 2);
            layoutS.Controls.Add(lHostnameS, 0, 3);
            layoutS.Controls.Add(hostnameS, 1, 3);
            layoutS.Location = new System.Drawing.Point(0, 0);
            layoutS.Name = "layoutS";
            layoutS.RowCount = 5;
            layoutS.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            layoutS.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            layoutS.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            layoutS.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            layoutS.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            layoutS.Size = new System.Drawing.Size(776, 150);
            layoutS.TabIndex = 1;
            // 
            // tblGateway
            // 
            tblGateway.AutoSize = true;
            tblGateway.ColumnCount = 4;
            tblGateway.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tblGateway.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tblGateway.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tblGateway.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tblGateway.Controls.Add(numGw4, 3, 0);
            tblGateway.Controls.Add(numGw3, 2, 0);
            tblGateway.Controls.Add(numGw2, 1, 0);
            tblGateway.Controls.Add(numGw1, 0, 0);
            tblGateway.Location = new System.Drawing.Point(200, 60);
            tblGateway.Margin = new System.Windows.Forms.Padding(0);
            tblGateway.Name = "tblGateway";
            tblGateway.RowCount = 1;
            tblGateway.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tblGateway.Size = new System.Drawing.Size(204, 26);
            tblGateway.TabIndex = 52;
            // 
            // numGw4
            // 
            numGw4.Location = new System.Drawing.Point(156, 3);
            numGw4.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            numGw4.Name = "numGw4";
            numGw4.Size = new System.Drawing.Size(45, 20);
            numGw4.TabIndex = 3;
            numGw4.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // numGw3
            // 
            numGw3.Location = new System.Drawing.Point(105, 3);
            numGw3.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            numGw3.Name = "numGw3";
            numGw3.Size = new System.Drawing.Size(45, 20);
            numGw3.TabIndex = 2;
            // 
            // numGw2
            // 
            numGw2.Location = new System.Drawing.Point(54, 3);
            numGw2.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            numGw2.Name = "numGw2";
            numGw2.Size = new System.Drawing.Size(45, 20);
            numGw2.TabIndex = 1;
            numGw2.Value = new decimal(new int[] { 168, 0, 0, 0 });
            // 
            // numGw1
            // 
            numGw1.Location = new System.Drawing.Point(3, 3);
            numGw1.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            numGw1.Name = "numGw1";
            numGw1.Size = new System.Drawing.Size(45, 20);
            numGw1.TabIndex = 0;
            numGw1.Value = new decimal(new int[] { 192, 0, 0, 0 });
            // 
            // tblSubnet
            // 
            tblSubnet.AutoSize = true;
            tblSubnet.ColumnCount = 4;
            tblSubnet.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tblSubnet.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tblSubnet.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tblSubnet.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tblSubnet.Controls.Add(numSub4, 3, 0);
            tblSubnet.Controls.Add(numSub3, 2, 0);
            tblSubnet.Controls.Add(numSub2, 1, 0);
            tblSubnet.Controls.Add(numSub1, 0, 0);
            tblSubnet.Location = new System.Drawing.Point(200, 30);
            tblSubnet.Margin = new System.Windows.Forms.Padding(0);
            tblSubnet.Name = "tblSubnet";
            tblSubnet.RowCount = 1;
            tblSubnet.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tblSubnet.Size = new System.Drawing.Size(204, 26);
            tblSubnet.TabIndex = 51;
            // 
            // numSub4
            // 
            numSub4.Location = new System.Drawing.Point(156, 3);
            numSub4.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            numSub4.Name = "numSub4";
            numSub4.Size = new System.Drawing.Size(45, 20);
            numSub4.TabIndex = 3;
            // 
            // numSub3
            // 
            numSub3.Location = new System.Drawing.Point(105, 3);
            numSub3.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            numSub3.Name = "numSub3";
            numSub3.Size = new System.Drawing.Size(45, 20);
            numSub3.TabIndex = 2;
            numSub3.Value = new decimal(new int[] { 255, 0, 0, 0 });
            // 
            // numSub2
            // 
            numSub2.Location = new System.Drawing.Point(54, 3);
            numSub2.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            numSub2.Name = "numSub2";
            numSub2.Size = new System.Drawing.Size(45, 20);
            numSub2.TabIndex = 1;
            numSub2.Value = new decimal(new int[] { 255, 0, 0, 0 });
            // 
            // numSub1
            // 
            numSub1.Location = new System.Drawing.Point(3, 3);
            numSub1.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            numSub1.Name = "numSub1";
            numSub1.Size = new System.Drawing.Size(45, 20);
            numSub1.TabIndex = 0;
            numSub1.Value = new decimal(new int[] { 255, 0, 0, 0 });
            // 
            // tblIp
            // 
            tblIp.AutoSize = true;
            tblIp.ColumnCount = 4;
            tblIp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tblIp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tblIp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tblIp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tblIp.Controls.Add(numIp1, 0, 0);
            tblIp.Controls.Add(numIp2, 1, 0);
            tblIp.Controls.Add(numIp3, 2, 0);
            tblIp.Controls.Add(numIp4, 3, 0);
            tblIp.Location = new System.Drawing.Point(200, 0);
            tblIp.Margin = new System.Windows.Forms.Padding(0);
            tblIp.Name = "tblIp";
            tblIp.RowCount = 1;
            tblIp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tblIp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            tblIp.Size = new System.Drawing.Size(204, 26);
            tblIp.TabIndex = 50;
            // 
            // numIp1
            // 
            numIp1.Location = new System.Drawing.Point(3, 3);
            numIp1.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            numIp1.Name = "numIp1";
            numIp1.Size = new System.Drawing.Size(45, 20);
            numIp1.TabIndex = 0;
            numIp1.Value = new decimal(new int[] { 192, 0, 0, 0 });
            // 
            // numIp2
            // 
            numIp2.Location = new System.Drawing.Point(54, 3);
            numIp2.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            numIp2.Name = "numIp2";
            numIp2.Size = new System.Drawing.Size(45, 20);
            numIp2.TabIndex = 1;
            numIp2.Value = new decimal(new int[] { 168, 0, 0, 0 });
            // 
            // numIp3
            // 
            numIp3.Location = new System.Drawing.Point(105, 3);
            numIp3.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            numIp3.Name = "numIp3";
            numIp3.Size = new System.Drawing.Size(45, 20);
            numIp3.TabIndex = 2;
            // 
            // numIp4
            // 
            numIp4.Location = new System.Drawing.Point(156, 3);
            numIp4.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            numIp4.Name = "numIp4";
            numIp4.Size = new System.Drawing.Size(45, 20);
            numIp4.TabIndex = 3;
            numIp4.Value = new decimal(new int[] { 2, 0, 0, 0 });
            // 
            // lSubnet
            // 
            lSubnet.AutoSize = true;
            lSubnet.BackColor = System.Drawing.Color.Transparent;
            lSubnet.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            lSubnet.Location = new System.Drawing.Point(3, 34);
            lSubnet.Margin = new System.Windows.Forms.Padding(3, 4, 3, 10);
            lSubnet.Name = "lSubnet";
            lSubnet.Size = new System.Drawing.Size(103, 16);
            lSubnet.TabIndex = 47;
            lSubnet.Text = "Subnet mask:";
            // 
            // lIp
            // 
            lIp.AutoSize = true;
            lIp.BackColor = System.Drawing.Color.Transparent;
            lIp.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            lIp.Location = new System.Drawing.Point(3, 4);
            lIp.Margin = new System.Windows.Forms.Padding(3, 4, 3, 10);
            lIp.Name = "lIp";
            lIp.Size = new System.Drawing.Size(87, 16);
            lIp.TabIndex = 46;
            lIp.Text = "IP address:";
            // 
            // lGw
            // 
            lGw.AutoSize = true;
            lGw.BackColor = System.Drawing.Color.Transparent;
            lGw.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            lGw.Location = new System.Drawing.Point(3, 64);
            lGw.Margin = new System.Windows.Forms.Padding(3, 4, 3, 10);
            lGw.Name = "lGw";
            lGw.Size = new System.Drawing.Size(73, 16);
            lGw.TabIndex = 48;
            lGw.Text = "Gateway:";
            // 
            // lHostnameS
            // 
            lHostnameS.AutoSize = true;
            lHostnameS.BackColor = System.Drawing.Color.Transparent;
            lHostnameS.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            lHostnameS.Location = new System.Drawing.Point(3, 94);
            lHostnameS.Margin = new System.Windows.Forms.Padding(3, 4, 3, 10);
            lHostnameS.Name = "lHostnameS";
            lHostnameS.Size = new System.Drawing.Size(165, 16);
            lHostnameS.TabIndex = 45;
            lHostnameS.Text = "Noisemeter hostname:";
            // 
            // hostnameS
            // 
            hostnameS.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            hostnameS.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            hostnameS.Location = new System.Drawing.Point(203, 93);
            hostnameS.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            hostnameS.MaxLength = 15;
            hostnameS.Name = "hostnameS";
            hostnameS.Size = new System.Drawing.Size(573, 22);
            hostnameS.TabIndex = 49;
            // 
            // dhcpIp
            // 
            dhcpIp.Controls.Add(layutD);
            dhcpIp.Location = new System.Drawing.Point(4, 5);
            dhcpIp.Name = "dhcpIp";
            dhcpIp.Padding = new System.Windows.Forms.Padding(3);
            dhcpIp.Size = new System.Drawing.Size(720, 268);
            dhcpIp.TabIndex = 3;
            dhcpIp.Text = "DHCP";
            dhcpIp.UseVisualStyleBackColor = true;
            // 
            // layutD
            // 
            layutD.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            layutD.AutoSize = true;
            layutD.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            layutD.ColumnCount = 2;
            layutD.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 200F));
            layutD.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            layutD.Controls.Add(lHostNameD, 0, 0);
            layutD.Controls.Add(hostnameD, 1, 0);
            layutD.Location = new System.Drawing.Point(0, 0);
            layutD.Name = "layutD";
            layutD.RowCount = 5;
            layutD.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            layutD.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            layutD.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            layutD.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            layutD.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            layutD.Size = new System.Drawing.Size(720, 150);
            layutD.TabIndex = 3;
            // 
            // lHostNameD
            // 
            lHostNameD.AutoSize = true;
            lHostNameD.BackColor = System.Drawing.Color.Transparent;
            lHostNameD.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            lHostNameD.Location = new System.Drawing.Point(3, 4);
            lHostNameD.Margin = new System.Windows.Forms.Padding(3, 4, 3, 10);
            lHostNameD.Name = "lHostNameD";
            lHostNameD.Size = new System.Drawing.Size(165, 16);
            lHostNameD.TabIndex = 50;
            lHostNameD.Text = "Noisemeter hostname:";
            // 
            // hostnameD
            // 
            hostnameD.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            hostnameD.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            hostnameD.Location = new System.Drawing.Point(203, 3);
            hostnameD.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            hostnameD.MaxLength = 15;
            hostnameD.Name = "hostnameD";
            hostnameD.Size = new System.Drawing.Size(517, 22);
            hostnameD.TabIndex = 51;
            // 
            // ConnectivityConfigInternet
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(tabs);
            Name = "ConnectivityConfigInternet";
            Size = new System.Drawing.Size(728, 277);
            tabs.ResumeLayout(false);
            noInternet.ResumeLayout(false);
            noInternet.PerformLayout();
            staticIp.ResumeLayout(false);
            staticIp.PerformLayout();
            layoutS.ResumeLayout(false);
            layoutS.PerformLayout();
            tblGateway.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)numGw4).EndInit();
            ((System.ComponentModel.ISupportInitialize)numGw3).EndInit();
            ((System.ComponentModel.ISupportInitialize)numGw2).EndInit();
            ((System.ComponentModel.ISupportInitialize)numGw1).EndInit();
            tblSubnet.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)numSub4).EndInit();
            ((System.ComponentModel.ISupportInitialize)numSub3).EndInit();
            ((System.ComponentModel.ISupportInitialize)numSub2).EndInit();
            ((System.ComponentModel.ISupportInitialize)numSub1).EndInit();
            tblIp.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)numIp1).EndInit();
            ((System.ComponentModel.ISupportInitialize)numIp2).EndInit();
            ((System.ComponentModel.ISupportInitialize)numIp3).EndInit();
            ((System.ComponentModel.ISupportInitialize)numIp4).EndInit();
            dhcpIp.ResumeLayout(false);
            dhcpIp.PerformLayout();
            layutD.ResumeLayout(false);
            layutD.PerformLayout();
            ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TabControl tabs;
        private System.Windows.Forms.TabPage noInternet;
        private NoFlickerTableLayout layoutN;
        private System.Windows.Forms.TabPage staticIp;
        private NoFlickerTableLayout layoutS;
        private System.Windows.Forms.TabPage dhcpIp;
        private NoFlickerTableLayout layutD;
        private System.Windows.Forms.Label lHostnameS;
        private System.Windows.Forms.Label lGw;
        private System.Windows.Forms.Label lSubnet;
        private System.Windows.Forms.Label lIp;
        private System.Windows.Forms.TextBox hostnameS;
        private NoFlickerTableLayout tblIp;
        private System.Windows.Forms.NumericUpDown numIp1;
        private System.Windows.Forms.NumericUpDown numIp2;
        private System.Windows.Forms.NumericUpDown numIp3;
        private System.Windows.Forms.NumericUpDown numIp4;
        private NoFlickerTableLayout tblSubnet;
        private System.Windows.Forms.NumericUpDown numSub4;
        private System.Windows.Forms.NumericUpDown numSub3;
        private System.Windows.Forms.NumericUpDown numSub2;
        private System.Windows.Forms.NumericUpDown numSub1;
        private NoFlickerTableLayout tblGateway;
        private System.Windows.Forms.NumericUpDown numGw4;
        private System.Windows.Forms.NumericUpDown numGw3;
        private System.Windows.Forms.NumericUpDown numGw2;
        private System.Windows.Forms.NumericUpDown numGw1;
        private System.Windows.Forms.Label lHostNameD;
        private System.Windows.Forms.TextBox hostnameD;
    }
}
