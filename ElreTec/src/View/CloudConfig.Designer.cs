namespace ElreTec.View
{
    partial class CloudConfig
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.tblLocalBrokerIp = new NoFlickerTableLayout();
            this.numLocalIp4 = new System.Windows.Forms.NumericUpDown();
            this.numLocalIp2 = new System.Windows.Forms.NumericUpDown();
            this.numLocalIp1 = new System.Windows.Forms.NumericUpDown();
            this.numLocalIp3 = new System.Windows.Forms.NumericUpDown();
            this.updatePeriodL = new System.Windows.Forms.NumericUpDown();
            this.updatePeriodC = new System.Windows.Forms.NumericUpDown();
            this.mainTable = new NoFlickerTableLayout();
            this.layoutCloudOrLocalButtons = new NoFlickerFlowLayout();
            this.chooseLocal = new System.Windows.Forms.RadioButton();
            this.chooseCloud = new System.Windows.Forms.RadioButton();
            this.restrictionsInfo = new System.Windows.Forms.Label();
            this.lblDataDestination = new System.Windows.Forms.Label();
            this.tabs = new System.Windows.Forms.TabControl();
            this.local = new System.Windows.Forms.TabPage();
            this.localLayout = new NoFlickerTableLayout();
            this.lLocalBrokerIP = new System.Windows.Forms.Label();
            this.lSiteIdL = new System.Windows.Forms.Label();
            this.lUpdatePeriodL = new System.Windows.Forms.Label();
            this.siteIdLocal = new System.Windows.Forms.TextBox();
            this.cloud = new System.Windows.Forms.TabPage();
            this.cloudLayout = new NoFlickerTableLayout();
            this.lSiteIdC = new System.Windows.Forms.Label();
            this.lUpdatePeriodC = new System.Windows.Forms.Label();
            this.siteIdCloud = new System.Windows.Forms.ComboBox();
            this.tblLocalBrokerIp.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numLocalIp4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLocalIp2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLocalIp1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLocalIp3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.updatePeriodL)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.updatePeriodC)).BeginInit();
            this.mainTable.SuspendLayout();
            this.layoutCloudOrLocalButtons.SuspendLayout();
            this.tabs.SuspendLayout();
            this.local.SuspendLayout();
            this.localLayout.SuspendLayout();
            this.cloud.SuspendLayout();
            this.cloudLayout.SuspendLayout();
            this.SuspendLayout();
            // 
            // tblLocalBrokerIp
            // 
            this.tblLocalBrokerIp.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tblLocalBrokerIp.AutoSize = true;
            this.tblLocalBrokerIp.ColumnCount = 4;
            this.tblLocalBrokerIp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tblLocalBrokerIp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tblLocalBrokerIp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tblLocalBrokerIp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tblLocalBrokerIp.Controls.Add(this.numLocalIp4, 3, 0);
            this.tblLocalBrokerIp.Controls.Add(this.numLocalIp2, 1, 0);
            this.tblLocalBrokerIp.Controls.Add(this.numLocalIp1, 0, 0);
            this.tblLocalBrokerIp.Controls.Add(this.numLocalIp3, 2, 0);
            this.tblLocalBrokerIp.Location = new System.Drawing.Point(150, 65);
            this.tblLocalBrokerIp.Margin = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.tblLocalBrokerIp.Name = "tblLocalBrokerIp";
            this.tblLocalBrokerIp.RowCount = 1;
            this.tblLocalBrokerIp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblLocalBrokerIp.Size = new System.Drawing.Size(250, 25);
            this.tblLocalBrokerIp.TabIndex = 48;
            this.toolTip1.SetToolTip(this.tblLocalBrokerIp, "Local broker means sending the devices to a broker on this network. Typically this PC");
            // 
            // numLocalIp4
            // 
            this.numLocalIp4.Location = new System.Drawing.Point(156, 3);
            this.numLocalIp4.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            this.numLocalIp4.Name = "numLocalIp4";
            this.numLocalIp4.Size = new System.Drawing.Size(45, 20);
            this.numLocalIp4.TabIndex = 3;
            this.toolTip1.SetToolTip(this.numLocalIp4, "Local broker means sending the devices to a broker on this network. Typically this PC");
            this.numLocalIp4.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // numLocalIp2
            // 
            this.numLocalIp2.Location = new System.Drawing.Point(54, 3);
            this.numLocalIp2.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            this.numLocalIp2.Name = "numLocalIp2";
            this.numLocalIp2.Size = new System.Drawing.Size(45, 20);
            this.numLocalIp2.TabIndex = 1;
            this.toolTip1.SetToolTip(this.numLocalIp2, "Local broker means sending the devices to a broker on this network. Typically this PC");
            this.numLocalIp2.Value = new decimal(new int[] { 168, 0, 0, 0 });
            // 
            // numLocalIp1
            // 
            this.numLocalIp1.Location = new System.Drawing.Point(3, 3);
            this.numLocalIp1.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            this.numLocalIp1.Name = "numLocalIp1";
            this.numLocalIp1.Size = new System.Drawing.Size(45, 20);
            this.numLocalIp1.TabIndex = 0;
            this.toolTip1.SetToolTip(this.numLocalIp1, "Local broker means sending the devices to a broker on this network. Typically this PC");
            this.numLocalIp1.Value = new decimal(new int[] { 192, 0, 0, 0 });
            // 
            // numLocalIp3
            // 
            this.numLocalIp3.Location = new System.Drawing.Point(105, 3);
            this.numLocalIp3.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            this.numLocalIp3.Name = "numLocalIp3";
            this.numLocalIp3.Size = new System.Drawing.Size(45, 20);
            this.numLocalIp3.TabIndex = 2;
            this.toolTip1.SetToolTip(this.numLocalIp3, "Local broker means sending the devices to a broker on this network. Typically this PC");
            // 
            // updatePeriodL
            // 
            this.updatePeriodL.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.updatePeriodL.CausesValidation = false;
            this.updatePeriodL.Location = new System.Drawing.Point(153, 33);
            this.updatePeriodL.Maximum = new decimal(new int[] { 60, 0, 0, 0 });
            this.updatePeriodL.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.updatePeriodL.Name = "updatePeriodL";
            this.updatePeriodL.Size = new System.Drawing.Size(244, 20);
            this.updatePeriodL.TabIndex = 52;
            this.updatePeriodL.Tag = "";
            this.toolTip1.SetToolTip(this.updatePeriodL, "Update Period in seconds");
            this.updatePeriodL.Value = new decimal(new int[] { 5, 0, 0, 0 });
            // 
            // updatePeriodC
            // 
            this.updatePeriodC.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.updatePeriodC.CausesValidation = false;
            this.updatePeriodC.Location = new System.Drawing.Point(153, 33);
            this.updatePeriodC.Maximum = new decimal(new int[] { 60, 0, 0, 0 });
            this.updatePeriodC.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.updatePeriodC.Name = "updatePeriodC";
            this.updatePeriodC.Size = new System.Drawing.Size(244, 20);
            this.updatePeriodC.TabIndex = 44;
            this.updatePeriodC.Tag = "";
            this.toolTip1.SetToolTip(this.updatePeriodC, "Update Period in seconds");
            this.updatePeriodC.Value = new decimal(new int[] { 5, 0, 0, 0 });
            this.updatePeriodC.ValueChanged += new System.EventHandler(this.updatePeriodC_ValueChanged);
            // 
            // mainTable
            // 
            this.mainTable.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mainTable.ColumnCount = 1;
            this.mainTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.mainTable.Controls.Add(this.layoutCloudOrLocalButtons, 0, 0);
            this.mainTable.Controls.Add(this.tabs, 0, 1);
            this.mainTable.Location = new System.Drawing.Point(0, 0);
            this.mainTable.Name = "mainTable";
            this.mainTable.RowCount = 2;
            this.mainTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.mainTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.mainTable.Size = new System.Drawing.Size(655, 138);
            this.mainTable.TabIndex = 52;
            // 
            // layoutCloudOrLocalButtons
            // 
            this.layoutCloudOrLocalButtons.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.layoutCloudOrLocalButtons.Controls.Add(this.lblDataDestination);
            this.layoutCloudOrLocalButtons.Controls.Add(this.chooseLocal);
            this.layoutCloudOrLocalButtons.Controls.Add(this.chooseCloud);
            this.layoutCloudOrLocalButtons.Controls.Add(this.restrictionsInfo);
            this.layoutCloudOrLocalButtons.Location = new System.Drawing.Point(3, 3);
            this.layoutCloudOrLocalButtons.Name = "layoutCloudOrLocalButtons";
            this.layoutCloudOrLocalButtons.Size = new System.Drawing.Size(649, 49);
            this.layoutCloudOrLocalButtons.TabIndex = 51;
            // 
            // lblDataDestination
            // 
            this.lblDataDestination.AutoSize = true;
            this.lblDataDestination.BackColor = System.Drawing.Color.Transparent;
            this.lblDataDestination.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDataDestination.Margin = new System.Windows.Forms.Padding(3, 6, 16, 0);
            this.lblDataDestination.Name = "lblDataDestination";
            this.lblDataDestination.Size = new System.Drawing.Size(124, 18);
            this.lblDataDestination.TabIndex = 3;
            this.lblDataDestination.Text = "Data destination:";
            // 
            // chooseLocal
            // 
            this.chooseLocal.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)));
            this.chooseLocal.AutoSize = true;
            this.chooseLocal.Checked = true;
            this.chooseLocal.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chooseLocal.Location = new System.Drawing.Point(3, 3);
            this.chooseLocal.Name = "chooseLocal";
            this.chooseLocal.Size = new System.Drawing.Size(64, 22);
            this.chooseLocal.TabIndex = 4;
            this.chooseLocal.TabStop = true;
            this.chooseLocal.Text = "Local";
            this.chooseLocal.UseVisualStyleBackColor = true;
            this.chooseLocal.CheckedChanged += new System.EventHandler(this.chooseLocal_CheckedChanged);
            // 
            // chooseCloud
            // 
            this.chooseCloud.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)));
            this.chooseCloud.AutoSize = true;
            this.chooseCloud.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chooseCloud.Location = new System.Drawing.Point(73, 3);
            this.chooseCloud.Name = "chooseCloud";
            this.chooseCloud.Size = new System.Drawing.Size(67, 22);
            this.chooseCloud.TabIndex = 5;
            this.chooseCloud.Text = "Cloud";
            this.chooseCloud.UseVisualStyleBackColor = true;
            this.chooseCloud.CheckedChanged += new System.EventHandler(this.chooseCloud_CheckedChanged);
            // 
            // restrictionsInfo
            // 
            this.restrictionsInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)));
            this.restrictionsInfo.AutoSize = true;
            this.restrictionsInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.restrictionsInfo.ForeColor = System.Drawing.Color.IndianRed;
            this.restrictionsInfo.Location = new System.Drawing.Point(146, 0);
            this.restrictionsInfo.Name = "restrictionsInfo";
            this.restrictionsInfo.Size = new System.Drawing.Size(0, 28);
            this.restrictionsInfo.TabIndex = 6;
            this.restrictionsInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tabs
            // 
            this.tabs.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabs.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
            this.tabs.Controls.Add(this.local);
            this.tabs.Controls.Add(this.cloud);
            this.tabs.ItemSize = new System.Drawing.Size(0, 1);
            this.tabs.Location = new System.Drawing.Point(3, 43);
            this.tabs.Name = "tabs";
            this.tabs.SelectedIndex = 0;
            this.tabs.Size = new System.Drawing.Size(649, 95);
            this.tabs.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            this.tabs.TabIndex = 45;
            // 
            // local
            // 
            this.local.Controls.Add(this.localLayout);
            this.local.Location = new System.Drawing.Point(4, 5);
            this.local.Name = "local";
            this.local.Padding = new System.Windows.Forms.Padding(3);
            this.local.Size = new System.Drawing.Size(641, 88);
            this.local.TabIndex = 0;
            this.local.Text = "LAN";
            this.local.UseVisualStyleBackColor = true;
            // 
            // localLayout
            // 
            this.localLayout.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.localLayout.ColumnCount = 3;
            this.localLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 150F));
            this.localLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 250F));
            this.localLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.localLayout.Controls.Add(this.lLocalBrokerIP, 0, 2);
            this.localLayout.Controls.Add(this.tblLocalBrokerIp, 1, 2);
            this.localLayout.Controls.Add(this.lSiteIdL, 0, 0);
            this.localLayout.Controls.Add(this.lUpdatePeriodL, 0, 1);
            this.localLayout.Controls.Add(this.siteIdLocal, 1, 0);
            this.localLayout.Controls.Add(this.updatePeriodL, 1, 1);
            this.localLayout.Location = new System.Drawing.Point(0, 0);
            this.localLayout.Name = "localLayout";
            this.localLayout.RowCount = 4;
            this.localLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.localLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.localLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.localLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.localLayout.Size = new System.Drawing.Size(638, 340);
            this.localLayout.TabIndex = 2;
            // 
            // lLocalBrokerIP
            // 
            this.lLocalBrokerIP.AutoSize = true;
            this.lLocalBrokerIP.BackColor = System.Drawing.Color.Transparent;
            this.lLocalBrokerIP.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lLocalBrokerIP.Location = new System.Drawing.Point(3, 64);
            this.lLocalBrokerIP.Margin = new System.Windows.Forms.Padding(3, 4, 3, 10);
            this.lLocalBrokerIP.Name = "lLocalBrokerIP";
            this.lLocalBrokerIP.Size = new System.Drawing.Size(117, 16);
            this.lLocalBrokerIP.TabIndex = 47;
            this.lLocalBrokerIP.Text = "Local broker IP Addr";
            // 
            // lSiteIdL
            // 
            this.lSiteIdL.AutoSize = true;
            this.lSiteIdL.BackColor = System.Drawing.Color.Transparent;
            this.lSiteIdL.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lSiteIdL.Location = new System.Drawing.Point(3, 4);
            this.lSiteIdL.Margin = new System.Windows.Forms.Padding(3, 4, 3, 10);
            this.lSiteIdL.Name = "lSiteIdL";
            this.lSiteIdL.Size = new System.Drawing.Size(59, 16);
            this.lSiteIdL.TabIndex = 50;
            this.lSiteIdL.Text = "Site ID:";
            // 
            // lUpdatePeriodL
            // 
            this.lUpdatePeriodL.AutoSize = true;
            this.lUpdatePeriodL.BackColor = System.Drawing.Color.Transparent;
            this.lUpdatePeriodL.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lUpdatePeriodL.Location = new System.Drawing.Point(3, 34);
            this.lUpdatePeriodL.Margin = new System.Windows.Forms.Padding(3, 4, 3, 10);
            this.lUpdatePeriodL.Name = "lUpdatePeriodL";
            this.lUpdatePeriodL.Size = new System.Drawing.Size(110, 16);
            this.lUpdatePeriodL.TabIndex = 51;
            this.lUpdatePeriodL.Text = "UpdatePeriod:";
            // 
            // siteIdLocal
            // 
            this.siteIdLocal.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.siteIdLocal.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.siteIdLocal.Location = new System.Drawing.Point(153, 3);
            this.siteIdLocal.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.siteIdLocal.MaxLength = 20;
            this.siteIdLocal.Name = "siteIdLocal";
            this.siteIdLocal.Size = new System.Drawing.Size(247, 22);
            this.siteIdLocal.TabIndex = 49;
            this.siteIdLocal.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.siteIdLocal_KeyPress);
            this.siteIdLocal.Leave += new System.EventHandler(this.siteIdLocal_Leave);
            // 
            // cloud
            // 
            this.cloud.Controls.Add(this.cloudLayout);
            this.cloud.Location = new System.Drawing.Point(4, 5);
            this.cloud.Name = "cloud";
            this.cloud.Padding = new System.Windows.Forms.Padding(3);
            this.cloud.Size = new System.Drawing.Size(641, 88);
            this.cloud.TabIndex = 1;
            this.cloud.Text = "WPA2 PSK";
            this.cloud.UseVisualStyleBackColor = true;
            // 
            // cloudLayout
            // 
            this.cloudLayout.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cloudLayout.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.cloudLayout.ColumnCount = 3;
            this.cloudLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 150F));
            this.cloudLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 250F));
            this.cloudLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.cloudLayout.Controls.Add(this.lSiteIdC, 0, 0);
            this.cloudLayout.Controls.Add(this.lUpdatePeriodC, 0, 1);
            this.cloudLayout.Controls.Add(this.siteIdCloud, 1, 0);
            this.cloudLayout.Controls.Add(this.updatePeriodC, 1, 1);
            this.cloudLayout.Location = new System.Drawing.Point(0, 0);
            this.cloudLayout.Name = "cloudLayout";
            this.cloudLayout.RowCount = 5;
            this.cloudLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.cloudLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.cloudLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.cloudLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.cloudLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.cloudLayout.Size = new System.Drawing.Size(641, 88);
            this.cloudLayout.TabIndex = 1;
            // 
            // lSiteIdC
            // 
            this.lSiteIdC.AutoSize = true;
            this.lSiteIdC.BackColor = System.Drawing.Color.Transparent;
            this.lSiteIdC.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lSiteIdC.Location = new System.Drawing.Point(3, 4);
            this.lSiteIdC.Margin = new System.Windows.Forms.Padding(3, 4, 3, 10);
            this.lSiteIdC.Name = "lSiteIdC";
            this.lSiteIdC.Size = new System.Drawing.Size(59, 16);
            this.lSiteIdC.TabIndex = 42;
            this.lSiteIdC.Text = "Site ID:";
            // 
            // lUpdatePeriodC
            // 
            this.lUpdatePeriodC.AutoSize = true;
            this.lUpdatePeriodC.BackColor = System.Drawing.Color.Transparent;
            this.lUpdatePeriodC.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lUpdatePeriodC.Location = new System.Drawing.Point(3, 34);
            this.lUpdatePeriodC.Margin = new System.Windows.Forms.Padding(3, 4, 3, 10);
            this.lUpdatePeriodC.Name = "lUpdatePeriodC";
            this.lUpdatePeriodC.Size = new System.Drawing.Size(110, 16);
            this.lUpdatePeriodC.TabIndex = 28;
            this.lUpdatePeriodC.Text = "UpdatePeriod:";
            // 
            // siteIdCloud
            // 
            this.siteIdCloud.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.siteIdCloud.DisplayMember = "SiteName";
            this.siteIdCloud.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.siteIdCloud.FormattingEnabled = true;
            this.siteIdCloud.Location = new System.Drawing.Point(153, 3);
            this.siteIdCloud.Name = "siteIdCloud";
            this.siteIdCloud.Size = new System.Drawing.Size(244, 21);
            this.siteIdCloud.TabIndex = 43;
            this.siteIdCloud.ValueMember = "SiteName";
            // 
            // CloudConfig
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.mainTable);
            this.Name = "CloudConfig";
            this.Size = new System.Drawing.Size(655, 138);
            this.tblLocalBrokerIp.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numLocalIp4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLocalIp2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLocalIp1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLocalIp3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.updatePeriodL)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.updatePeriodC)).EndInit();
            this.mainTable.ResumeLayout(false);
            this.layoutCloudOrLocalButtons.ResumeLayout(false);
            this.layoutCloudOrLocalButtons.PerformLayout();
            this.tabs.ResumeLayout(false);
            this.local.ResumeLayout(false);
            this.localLayout.ResumeLayout(false);
            this.localLayout.PerformLayout();
            this.cloud.ResumeLayout(false);
            this.cloudLayout.ResumeLayout(false);
            this.cloudLayout.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.ToolTip toolTip1;
        private NoFlickerFlowLayout layoutCloudOrLocalButtons;
        private System.Windows.Forms.RadioButton chooseLocal;
        private System.Windows.Forms.RadioButton chooseCloud;
        private System.Windows.Forms.Label restrictionsInfo;
        private System.Windows.Forms.Label lblDataDestination;
        private System.Windows.Forms.TabControl tabs;
        private System.Windows.Forms.TabPage local;
        private NoFlickerTableLayout localLayout;
        private System.Windows.Forms.Label lLocalBrokerIP;
        private NoFlickerTableLayout tblLocalBrokerIp;
        private System.Windows.Forms.NumericUpDown numLocalIp4;
        private System.Windows.Forms.NumericUpDown numLocalIp2;
        private System.Windows.Forms.NumericUpDown numLocalIp1;
        private System.Windows.Forms.NumericUpDown numLocalIp3;
        private System.Windows.Forms.Label lSiteIdL;
        private System.Windows.Forms.TextBox siteIdLocal;
        private System.Windows.Forms.Label lUpdatePeriodL;
        private System.Windows.Forms.NumericUpDown updatePeriodL;
        private System.Windows.Forms.TabPage cloud;
        private NoFlickerTableLayout cloudLayout;
        private System.Windows.Forms.Label lSiteIdC;
        private System.Windows.Forms.NumericUpDown updatePeriodC;
        private System.Windows.Forms.Label lUpdatePeriodC;
        private System.Windows.Forms.ComboBox siteIdCloud;
        private NoFlickerTableLayout mainTable;
    }
}
