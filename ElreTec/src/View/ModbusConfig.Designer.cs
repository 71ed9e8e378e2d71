namespace ElreTec.View
{
    partial class ModbusConfig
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ModbusConfig));
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.tblLocalBrokerIp = new NoFlickerTableLayout();
            this.noFlickerTableLayout1 = new NoFlickerTableLayout();
            this.labelModBus = new System.Windows.Forms.Label();
            this.chkModbus = new SEcheckBox();
            this.tblSubnet = new NoFlickerTableLayout();
            this.lblFastOffset = new System.Windows.Forms.Label();
            this.lblSlowOffset = new System.Windows.Forms.Label();
            this.lblDosiOffset = new System.Windows.Forms.Label();
            this.tblGateway = new NoFlickerTableLayout();
            this.noFlickerTableLayout3 = new NoFlickerTableLayout();
            this.numFastEnd = new System.Windows.Forms.NumericUpDown();
            this.lblToFast = new System.Windows.Forms.Label();
            this.numFastReg = new System.Windows.Forms.NumericUpDown();
            this.noFlickerTableLayout4 = new NoFlickerTableLayout();
            this.numSlowEnd = new System.Windows.Forms.NumericUpDown();
            this.lblToSlow = new System.Windows.Forms.Label();
            this.numSlowReg = new System.Windows.Forms.NumericUpDown();
            this.lblUnitId = new System.Windows.Forms.Label();
            this.numUnitId = new System.Windows.Forms.NumericUpDown();
            this.numIpPort = new System.Windows.Forms.NumericUpDown();
            this.lblPort = new System.Windows.Forms.Label();
            this.noFlickerTableLayout2 = new NoFlickerTableLayout();
            this.numDosiEnd = new System.Windows.Forms.NumericUpDown();
            this.lblToDosi = new System.Windows.Forms.Label();
            this.numDosiReg = new System.Windows.Forms.NumericUpDown();
            this.noFlickerTableLayout1.SuspendLayout();
            this.noFlickerTableLayout3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numFastEnd)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numFastReg)).BeginInit();
            this.noFlickerTableLayout4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numSlowEnd)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numSlowReg)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numUnitId)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numIpPort)).BeginInit();
            this.noFlickerTableLayout2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numDosiEnd)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numDosiReg)).BeginInit();
            this.SuspendLayout();
            // 
            // tblLocalBrokerIp
            // 
            this.tblLocalBrokerIp.AutoSize = true;
            this.tblLocalBrokerIp.ColumnCount = 4;
            this.tblLocalBrokerIp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tblLocalBrokerIp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tblLocalBrokerIp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tblLocalBrokerIp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tblLocalBrokerIp.Location = new System.Drawing.Point(788, 133);
            this.tblLocalBrokerIp.Margin = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.tblLocalBrokerIp.Name = "tblLocalBrokerIp";
            this.tblLocalBrokerIp.RowCount = 1;
            this.tblLocalBrokerIp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblLocalBrokerIp.Size = new System.Drawing.Size(0, 0);
            this.tblLocalBrokerIp.TabIndex = 9;
            this.toolTip1.SetToolTip(this.tblLocalBrokerIp, "Local broker means sending the devices to a broker on this network. Typically this PC");
            // 
            // noFlickerTableLayout1
            // 
            this.noFlickerTableLayout1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.noFlickerTableLayout1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.noFlickerTableLayout1.ColumnCount = 4;
            this.noFlickerTableLayout1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.noFlickerTableLayout1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 30F));
            this.noFlickerTableLayout1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.noFlickerTableLayout1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 30F));
            this.noFlickerTableLayout1.Controls.Add(this.labelModBus, 0, 1);
            this.noFlickerTableLayout1.Controls.Add(this.tblLocalBrokerIp, 3, 5);
            this.noFlickerTableLayout1.Controls.Add(this.chkModbus, 1, 1);
            this.noFlickerTableLayout1.Controls.Add(this.tblSubnet, 3, 4);
            this.noFlickerTableLayout1.Controls.Add(this.tblGateway, 3, 3);
            this.noFlickerTableLayout1.Controls.Add(this.lblUnitId, 0, 5);
            this.noFlickerTableLayout1.Controls.Add(this.numUnitId, 1, 5);
            this.noFlickerTableLayout1.Controls.Add(this.numIpPort, 1, 6);
            this.noFlickerTableLayout1.Controls.Add(this.lblPort, 0, 6);
            this.noFlickerTableLayout1.Controls.Add(this.lblFastOffset, 0, 2);
            this.noFlickerTableLayout1.Controls.Add(this.noFlickerTableLayout3, 1, 2);
            this.noFlickerTableLayout1.Controls.Add(this.lblSlowOffset, 0, 3);
            this.noFlickerTableLayout1.Controls.Add(this.noFlickerTableLayout4, 1, 3);
            this.noFlickerTableLayout1.Controls.Add(this.lblDosiOffset, 0, 4);
            this.noFlickerTableLayout1.Controls.Add(this.noFlickerTableLayout2, 1, 4);
            this.noFlickerTableLayout1.Location = new System.Drawing.Point(0, 0);
            this.noFlickerTableLayout1.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.noFlickerTableLayout1.Name = "noFlickerTableLayout1";
            this.noFlickerTableLayout1.RowCount = 8;
            this.noFlickerTableLayout1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.noFlickerTableLayout1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.noFlickerTableLayout1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.noFlickerTableLayout1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.noFlickerTableLayout1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.noFlickerTableLayout1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.noFlickerTableLayout1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.noFlickerTableLayout1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.noFlickerTableLayout1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.noFlickerTableLayout1.Size = new System.Drawing.Size(1128, 265);
            this.noFlickerTableLayout1.TabIndex = 0;
            // 
            // labelModBus
            // 
            this.labelModBus.AutoSize = true;
            this.labelModBus.BackColor = System.Drawing.Color.Transparent;
            this.labelModBus.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelModBus.Location = new System.Drawing.Point(3, 4);
            this.labelModBus.Margin = new System.Windows.Forms.Padding(3, 4, 3, 10);
            this.labelModBus.Name = "labelModBus";
            this.labelModBus.Size = new System.Drawing.Size(96, 18);
            this.labelModBus.TabIndex = 28;
            this.labelModBus.Text = "Use Modbus";
            // 
            // chkModbus
            // 
            this.chkModbus.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("chkModbus.BackgroundImage")));
            this.chkModbus.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.chkModbus.Checked = false;
            this.chkModbus.Location = new System.Drawing.Point(228, 3);
            this.chkModbus.Name = "chkModbus";
            this.chkModbus.Size = new System.Drawing.Size(27, 26);
            this.chkModbus.TabIndex = 0;
            this.chkModbus.CheckedChanged += new SEcheckBox.CheckChange(this.chkModbus_CheckedChanged);
            // 
            // tblSubnet
            // 
            this.tblSubnet.AutoSize = true;
            this.tblSubnet.ColumnCount = 4;
            this.tblSubnet.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tblSubnet.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tblSubnet.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tblSubnet.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tblSubnet.Location = new System.Drawing.Point(788, 96);
            this.tblSubnet.Margin = new System.Windows.Forms.Padding(0);
            this.tblSubnet.Name = "tblSubnet";
            this.tblSubnet.RowCount = 1;
            this.tblSubnet.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblSubnet.Size = new System.Drawing.Size(0, 0);
            this.tblSubnet.TabIndex = 5;
            // 
            // lblFastOffset
            // 
            this.lblFastOffset.AutoSize = true;
            this.lblFastOffset.BackColor = System.Drawing.Color.Transparent;
            this.lblFastOffset.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFastOffset.Location = new System.Drawing.Point(3, 36);
            this.lblFastOffset.Margin = new System.Windows.Forms.Padding(3, 4, 3, 10);
            this.lblFastOffset.Name = "lblFastOffset";
            this.lblFastOffset.Size = new System.Drawing.Size(152, 18);
            this.lblFastOffset.TabIndex = 46;
            this.lblFastOffset.Text = "Fast Register Range";
            // 
            // lblSlowOffset
            // 
            this.lblSlowOffset.AutoSize = true;
            this.lblSlowOffset.BackColor = System.Drawing.Color.Transparent;
            this.lblSlowOffset.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSlowOffset.Location = new System.Drawing.Point(3, 68);
            this.lblSlowOffset.Margin = new System.Windows.Forms.Padding(3, 4, 3, 10);
            this.lblSlowOffset.Name = "lblSlowOffset";
            this.lblSlowOffset.Size = new System.Drawing.Size(155, 18);
            this.lblSlowOffset.TabIndex = 38;
            this.lblSlowOffset.Text = "Slow Register Range";
            // 
            // lblDosiOffset
            // 
            this.lblDosiOffset.AutoSize = true;
            this.lblDosiOffset.BackColor = System.Drawing.Color.Transparent;
            this.lblDosiOffset.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDosiOffset.Location = new System.Drawing.Point(3, 100);
            this.lblDosiOffset.Margin = new System.Windows.Forms.Padding(3, 4, 3, 10);
            this.lblDosiOffset.Name = "lblDosiOffset";
            this.lblDosiOffset.Size = new System.Drawing.Size(194, 18);
            this.lblDosiOffset.TabIndex = 38;
            this.lblDosiOffset.Text = "Dosimeter Register Range";
            // 
            // tblGateway
            // 
            this.tblGateway.AutoSize = true;
            this.tblGateway.ColumnCount = 4;
            this.tblGateway.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tblGateway.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tblGateway.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tblGateway.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tblGateway.Location = new System.Drawing.Point(788, 64);
            this.tblGateway.Margin = new System.Windows.Forms.Padding(0);
            this.tblGateway.Name = "tblGateway";
            this.tblGateway.RowCount = 1;
            this.tblGateway.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblGateway.Size = new System.Drawing.Size(0, 0);
            this.tblGateway.TabIndex = 6;
            // 
            // noFlickerTableLayout3
            // 
            this.noFlickerTableLayout3.AutoSize = true;
            this.noFlickerTableLayout3.ColumnCount = 3;
            this.noFlickerTableLayout3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.noFlickerTableLayout3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.noFlickerTableLayout3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.noFlickerTableLayout3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.noFlickerTableLayout3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.noFlickerTableLayout3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.noFlickerTableLayout3.Controls.Add(this.numFastEnd, 2, 0);
            this.noFlickerTableLayout3.Controls.Add(this.lblToFast, 1, 0);
            this.noFlickerTableLayout3.Controls.Add(this.numFastReg, 0, 0);
            this.noFlickerTableLayout3.Location = new System.Drawing.Point(225, 32);
            this.noFlickerTableLayout3.Margin = new System.Windows.Forms.Padding(0);
            this.noFlickerTableLayout3.Name = "noFlickerTableLayout3";
            this.noFlickerTableLayout3.RowCount = 1;
            this.noFlickerTableLayout3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.noFlickerTableLayout3.Size = new System.Drawing.Size(152, 32);
            this.noFlickerTableLayout3.TabIndex = 4;
            // 
            // numFastEnd
            // 
            this.numFastEnd.Location = new System.Drawing.Point(94, 3);
            this.numFastEnd.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.numFastEnd.Name = "numFastEnd";
            this.numFastEnd.ReadOnly = true;
            this.numFastEnd.Size = new System.Drawing.Size(55, 20);
            this.numFastEnd.TabIndex = 0;
            // 
            // lblToFast
            // 
            this.lblToFast.AutoSize = true;
            this.lblToFast.BackColor = System.Drawing.Color.Transparent;
            this.lblToFast.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblToFast.Location = new System.Drawing.Point(64, 4);
            this.lblToFast.Margin = new System.Windows.Forms.Padding(3, 4, 3, 10);
            this.lblToFast.Name = "lblToFast";
            this.lblToFast.Size = new System.Drawing.Size(21, 18);
            this.lblToFast.TabIndex = 40;
            this.lblToFast.Text = "to";
            // 
            // numFastReg
            // 
            this.numFastReg.Location = new System.Drawing.Point(3, 3);
            this.numFastReg.Maximum = new decimal(new int[] {
            65528,
            0,
            0,
            0});
            this.numFastReg.Name = "numFastReg";
            this.numFastReg.Size = new System.Drawing.Size(55, 20);
            this.numFastReg.TabIndex = 0;
            this.numFastReg.Value = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.numFastReg.TextChanged += new System.EventHandler(this.numFastReg_CheckedChanged);
            // 
            // noFlickerTableLayout4
            // 
            this.noFlickerTableLayout4.AutoSize = true;
            this.noFlickerTableLayout4.ColumnCount = 3;
            this.noFlickerTableLayout4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.noFlickerTableLayout4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.noFlickerTableLayout4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.noFlickerTableLayout4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.noFlickerTableLayout4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.noFlickerTableLayout4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.noFlickerTableLayout4.Controls.Add(this.numSlowEnd, 2, 0);
            this.noFlickerTableLayout4.Controls.Add(this.lblToSlow, 1, 0);
            this.noFlickerTableLayout4.Controls.Add(this.numSlowReg, 0, 0);
            this.noFlickerTableLayout4.Location = new System.Drawing.Point(225, 64);
            this.noFlickerTableLayout4.Margin = new System.Windows.Forms.Padding(0);
            this.noFlickerTableLayout4.Name = "noFlickerTableLayout4";
            this.noFlickerTableLayout4.RowCount = 1;
            this.noFlickerTableLayout4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.noFlickerTableLayout4.Size = new System.Drawing.Size(152, 32);
            this.noFlickerTableLayout4.TabIndex = 4;
            // 
            // numSlowEnd
            // 
            this.numSlowEnd.Location = new System.Drawing.Point(94, 3);
            this.numSlowEnd.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.numSlowEnd.Name = "numSlowEnd";
            this.numSlowEnd.ReadOnly = true;
            this.numSlowEnd.Size = new System.Drawing.Size(55, 20);
            this.numSlowEnd.TabIndex = 0;
            // 
            // lblToSlow
            // 
            this.lblToSlow.AutoSize = true;
            this.lblToSlow.BackColor = System.Drawing.Color.Transparent;
            this.lblToSlow.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblToSlow.Location = new System.Drawing.Point(64, 4);
            this.lblToSlow.Margin = new System.Windows.Forms.Padding(3, 4, 3, 10);
            this.lblToSlow.Name = "lblToSlow";
            this.lblToSlow.Size = new System.Drawing.Size(21, 18);
            this.lblToSlow.TabIndex = 40;
            this.lblToSlow.Text = "to";
            // 
            // numSlowReg
            // 
            this.numSlowReg.Location = new System.Drawing.Point(3, 3);
            this.numSlowReg.Maximum = new decimal(new int[] {
            65516,
            0,
            0,
            0});
            this.numSlowReg.Name = "numSlowReg";
            this.numSlowReg.Size = new System.Drawing.Size(55, 20);
            this.numSlowReg.TabIndex = 0;
            this.numSlowReg.Value = new decimal(new int[] {
            2000,
            0,
            0,
            0});
            this.numSlowReg.TextChanged += new System.EventHandler(this.numSlowReg_CheckedChanged);
            // 
            // lblUnitId
            // 
            this.lblUnitId.AutoSize = true;
            this.lblUnitId.BackColor = System.Drawing.Color.Transparent;
            this.lblUnitId.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblUnitId.Location = new System.Drawing.Point(3, 132);
            this.lblUnitId.Margin = new System.Windows.Forms.Padding(3, 4, 3, 10);
            this.lblUnitId.Name = "lblUnitId";
            this.lblUnitId.Size = new System.Drawing.Size(54, 18);
            this.lblUnitId.TabIndex = 26;
            this.lblUnitId.Text = "Unit ID";
            // 
            // numUnitId
            // 
            this.numUnitId.Location = new System.Drawing.Point(228, 131);
            this.numUnitId.Maximum = new decimal(new int[] {
            254,
            0,
            0,
            0});
            this.numUnitId.Name = "numUnitId";
            this.numUnitId.Size = new System.Drawing.Size(45, 20);
            this.numUnitId.TabIndex = 0;
            // 
            // numIpPort
            // 
            this.numIpPort.Location = new System.Drawing.Point(228, 163);
            this.numIpPort.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.numIpPort.Name = "numIpPort";
            this.numIpPort.Size = new System.Drawing.Size(54, 20);
            this.numIpPort.TabIndex = 0;
            this.numIpPort.Value = new decimal(new int[] {
            502,
            0,
            0,
            0});
            // 
            // lblPort
            // 
            this.lblPort.AutoSize = true;
            this.lblPort.BackColor = System.Drawing.Color.Transparent;
            this.lblPort.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPort.Location = new System.Drawing.Point(3, 164);
            this.lblPort.Margin = new System.Windows.Forms.Padding(3, 4, 3, 10);
            this.lblPort.Name = "lblPort";
            this.lblPort.Size = new System.Drawing.Size(41, 18);
            this.lblPort.TabIndex = 28;
            this.lblPort.Text = "Port:";
            // 
            // noFlickerTableLayout2
            // 
            this.noFlickerTableLayout2.AutoSize = true;
            this.noFlickerTableLayout2.ColumnCount = 3;
            this.noFlickerTableLayout2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.noFlickerTableLayout2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.noFlickerTableLayout2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.noFlickerTableLayout2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.noFlickerTableLayout2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.noFlickerTableLayout2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.noFlickerTableLayout2.Controls.Add(this.numDosiEnd, 2, 0);
            this.noFlickerTableLayout2.Controls.Add(this.lblToDosi, 1, 0);
            this.noFlickerTableLayout2.Controls.Add(this.numDosiReg, 0, 0);
            this.noFlickerTableLayout2.Location = new System.Drawing.Point(225, 96);
            this.noFlickerTableLayout2.Margin = new System.Windows.Forms.Padding(0);
            this.noFlickerTableLayout2.Name = "noFlickerTableLayout2";
            this.noFlickerTableLayout2.RowCount = 1;
            this.noFlickerTableLayout2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.noFlickerTableLayout2.Size = new System.Drawing.Size(152, 32);
            this.noFlickerTableLayout2.TabIndex = 4;
            // 
            // numDosiEnd
            // 
            this.numDosiEnd.Location = new System.Drawing.Point(94, 3);
            this.numDosiEnd.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.numDosiEnd.Name = "numericUpDown1";
            this.numDosiEnd.ReadOnly = true;
            this.numDosiEnd.Size = new System.Drawing.Size(55, 20);
            this.numDosiEnd.TabIndex = 0;
            // 
            // lblToDosi
            // 
            this.lblToDosi.AutoSize = true;
            this.lblToDosi.BackColor = System.Drawing.Color.Transparent;
            this.lblToDosi.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblToDosi.Location = new System.Drawing.Point(64, 4);
            this.lblToDosi.Margin = new System.Windows.Forms.Padding(3, 4, 3, 10);
            this.lblToDosi.Name = "label1";
            this.lblToDosi.Size = new System.Drawing.Size(21, 18);
            this.lblToDosi.TabIndex = 40;
            this.lblToDosi.Text = "to";
            // 
            // numDosiReg
            // 
            this.numDosiReg.Location = new System.Drawing.Point(3, 3);
            this.numDosiReg.Maximum = new decimal(new int[] {
            65516,
            0,
            0,
            0});
            this.numDosiReg.Name = "numericUpDown2";
            this.numDosiReg.Size = new System.Drawing.Size(55, 20);
            this.numDosiReg.TabIndex = 0;
            this.numDosiReg.Value = new decimal(new int[] {
            2000,
            0,
            0,
            0});
            this.numDosiReg.TextChanged += new System.EventHandler(this.numDosiReg_CheckedChanged);
            // 
            // ModbusConfig
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.noFlickerTableLayout1);
            this.Name = "ModbusConfig";
            this.Size = new System.Drawing.Size(1128, 265);
            this.noFlickerTableLayout1.ResumeLayout(false);
            this.noFlickerTableLayout1.PerformLayout();
            this.noFlickerTableLayout3.ResumeLayout(false);
            this.noFlickerTableLayout3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numFastEnd)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numFastReg)).EndInit();
            this.noFlickerTableLayout4.ResumeLayout(false);
            this.noFlickerTableLayout4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numSlowEnd)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numSlowReg)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numUnitId)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numIpPort)).EndInit();
            this.noFlickerTableLayout2.ResumeLayout(false);
            this.noFlickerTableLayout2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numDosiEnd)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numDosiReg)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ToolTip toolTip1;
        private NoFlickerTableLayout tblGateway;
        private System.Windows.Forms.Label lblSlowOffset;
        private System.Windows.Forms.Label lblFastOffset;
        private System.Windows.Forms.Label lblDosiOffset;
        private NoFlickerTableLayout tblSubnet;
        private System.Windows.Forms.NumericUpDown numIpPort;
        private SEcheckBox chkModbus;
        private NoFlickerTableLayout tblLocalBrokerIp;
        private System.Windows.Forms.Label lblUnitId;
        private System.Windows.Forms.NumericUpDown numUnitId;
        private System.Windows.Forms.Label labelModBus;
        private NoFlickerTableLayout noFlickerTableLayout1;
        private NoFlickerTableLayout noFlickerTableLayout3;
        private System.Windows.Forms.NumericUpDown numFastEnd;
        private System.Windows.Forms.Label lblToFast;
        private System.Windows.Forms.NumericUpDown numFastReg;
        private NoFlickerTableLayout noFlickerTableLayout4;
        private System.Windows.Forms.NumericUpDown numSlowEnd;
        private System.Windows.Forms.Label lblToSlow;
        private System.Windows.Forms.NumericUpDown numSlowReg;
        private System.Windows.Forms.Label lblPort;
        private NoFlickerTableLayout noFlickerTableLayout2;
        private System.Windows.Forms.NumericUpDown numDosiEnd;
        private System.Windows.Forms.Label lblToDosi;
        private System.Windows.Forms.NumericUpDown numDosiReg;
    }
}
