namespace ElreTec.View
{
    partial class DefineNoiseLevels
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DefineNoiseLevels));
            this.noFlickerTableLayout1 = new View.NoFlickerTableLayout();
            this.panel4 = new System.Windows.Forms.Panel();
            this.limitSlider2 = new LimitSlider();
            this.limitSlider1 = new LimitSlider();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.label3 = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.noFlickerTableLayout2 = new View.NoFlickerTableLayout();
            this.label5 = new System.Windows.Forms.Label();
            this.cmbFlashing = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.numDelayAfter = new System.Windows.Forms.NumericUpDown();
            this.label7 = new System.Windows.Forms.Label();
            this.cmbMeasurement = new System.Windows.Forms.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.numDelayBefore = new System.Windows.Forms.NumericUpDown();
            this.noFlickerTableLayout3 = new View.NoFlickerTableLayout();
            this.label9 = new System.Windows.Forms.Label();
            this.cmbFlashing2 = new System.Windows.Forms.ComboBox();
            this.label10 = new System.Windows.Forms.Label();
            this.numDelayAfter2 = new System.Windows.Forms.NumericUpDown();
            this.label11 = new System.Windows.Forms.Label();
            this.cmbMeasurement2 = new System.Windows.Forms.ComboBox();
            this.label12 = new System.Windows.Forms.Label();
            this.numDelayBefore2 = new System.Windows.Forms.NumericUpDown();
            this.noFlickerTableLayout4 = new View.NoFlickerTableLayout();
            this.label13 = new System.Windows.Forms.Label();
            this.chkNight = new View.SEcheckBox();
            this.dtpEnd = new System.Windows.Forms.DateTimePicker();
            this.label15 = new System.Windows.Forms.Label();
            this.dtpStart = new System.Windows.Forms.DateTimePicker();
            this.label4 = new System.Windows.Forms.Label();
            this.configButton1 = new View.ConfigButton();
            this.noFlickerTableLayout1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.noFlickerTableLayout2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numDelayAfter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numDelayBefore)).BeginInit();
            this.noFlickerTableLayout3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numDelayAfter2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numDelayBefore2)).BeginInit();
            this.noFlickerTableLayout4.SuspendLayout();
            this.SuspendLayout();
            // 
            // noFlickerTableLayout1
            // 
            this.noFlickerTableLayout1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.noFlickerTableLayout1.ColumnCount = 3;
            this.noFlickerTableLayout1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 8.96F));
            this.noFlickerTableLayout1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 91.04F));
            this.noFlickerTableLayout1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 420F));
            this.noFlickerTableLayout1.Controls.Add(this.panel4, 0, 0);
            this.noFlickerTableLayout1.Controls.Add(this.limitSlider2, 0, 8);
            this.noFlickerTableLayout1.Controls.Add(this.limitSlider1, 0, 5);
            this.noFlickerTableLayout1.Controls.Add(this.pictureBox1, 0, 1);
            this.noFlickerTableLayout1.Controls.Add(this.label1, 1, 1);
            this.noFlickerTableLayout1.Controls.Add(this.label2, 0, 2);
            this.noFlickerTableLayout1.Controls.Add(this.panel2, 0, 3);
            this.noFlickerTableLayout1.Controls.Add(this.label3, 0, 4);
            this.noFlickerTableLayout1.Controls.Add(this.panel3, 0, 10);
            this.noFlickerTableLayout1.Controls.Add(this.noFlickerTableLayout2, 2, 5);
            this.noFlickerTableLayout1.Controls.Add(this.noFlickerTableLayout3, 2, 8);
            this.noFlickerTableLayout1.Controls.Add(this.noFlickerTableLayout4, 1, 7);
            this.noFlickerTableLayout1.Controls.Add(this.label4, 0, 7);
            this.noFlickerTableLayout1.Controls.Add(this.configButton1, 2, 11);
            this.noFlickerTableLayout1.Location = new System.Drawing.Point(27, 0);
            this.noFlickerTableLayout1.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.noFlickerTableLayout1.Name = "noFlickerTableLayout1";
            this.noFlickerTableLayout1.RowCount = 13;
            this.noFlickerTableLayout1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 14F));
            this.noFlickerTableLayout1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 46F));
            this.noFlickerTableLayout1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.noFlickerTableLayout1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.noFlickerTableLayout1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.noFlickerTableLayout1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 64F));
            this.noFlickerTableLayout1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.noFlickerTableLayout1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 39F));
            this.noFlickerTableLayout1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 64F));
            this.noFlickerTableLayout1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.noFlickerTableLayout1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 13F));
            this.noFlickerTableLayout1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 120F));
            this.noFlickerTableLayout1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.noFlickerTableLayout1.Size = new System.Drawing.Size(1009, 497);
            this.noFlickerTableLayout1.TabIndex = 31;
            // 
            // panel4
            // 
            this.panel4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(58)))), ((int)(((byte)(69)))), ((int)(((byte)(76)))));
            this.noFlickerTableLayout1.SetColumnSpan(this.panel4, 3);
            this.panel4.Location = new System.Drawing.Point(0, 0);
            this.panel4.Margin = new System.Windows.Forms.Padding(0);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(1009, 3);
            this.panel4.TabIndex = 30;
            // 
            // limitSlider2
            // 
            this.limitSlider2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.limitSlider2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("limitSlider2.BackgroundImage")));
            this.limitSlider2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.noFlickerTableLayout1.SetColumnSpan(this.limitSlider2, 2);
            this.limitSlider2.Location = new System.Drawing.Point(0, 251);
            this.limitSlider2.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.limitSlider2.Name = "limitSlider2";
            this.limitSlider2.Size = new System.Drawing.Size(588, 61);
            this.limitSlider2.TabIndex = 30;
            // 
            // limitSlider1
            // 
            this.limitSlider1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.limitSlider1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("limitSlider1.BackgroundImage")));
            this.limitSlider1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.noFlickerTableLayout1.SetColumnSpan(this.limitSlider1, 2);
            this.limitSlider1.Location = new System.Drawing.Point(0, 128);
            this.limitSlider1.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.limitSlider1.Name = "limitSlider1";
            this.limitSlider1.Size = new System.Drawing.Size(588, 61);
            this.limitSlider1.TabIndex = 29;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.pictureBox1.Image = global::ElreTec.Properties.Resources.Alarm_40x40;
            this.pictureBox1.Location = new System.Drawing.Point(3, 17);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(35, 40);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 31;
            this.pictureBox1.TabStop = false;
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Verdana", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(55, 19);
            this.label1.Margin = new System.Windows.Forms.Padding(3, 5, 3, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(257, 41);
            this.label1.TabIndex = 33;
            this.label1.Text = "Noise Levels";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.noFlickerTableLayout1.SetColumnSpan(this.label2, 3);
            this.label2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(3, 60);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(745, 18);
            this.label2.TabIndex = 34;
            this.label2.Text = "Set green, yellow and red settings for your AlnoTor Device and keep track of cr" +
    "itical noise levels in the software";
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(58)))), ((int)(((byte)(69)))), ((int)(((byte)(76)))));
            this.noFlickerTableLayout1.SetColumnSpan(this.panel2, 3);
            this.panel2.Location = new System.Drawing.Point(3, 83);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(1003, 1);
            this.panel2.TabIndex = 35;
            // 
            // label3
            // 
            this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label3.AutoSize = true;
            this.noFlickerTableLayout1.SetColumnSpan(this.label3, 3);
            this.label3.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(3, 107);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(40, 18);
            this.label3.TabIndex = 36;
            this.label3.Text = "Day:";
            // 
            // panel3
            // 
            this.panel3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(58)))), ((int)(((byte)(69)))), ((int)(((byte)(76)))));
            this.noFlickerTableLayout1.SetColumnSpan(this.panel3, 3);
            this.panel3.Location = new System.Drawing.Point(0, 332);
            this.panel3.Margin = new System.Windows.Forms.Padding(0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(1009, 3);
            this.panel3.TabIndex = 46;
            // 
            // noFlickerTableLayout2
            // 
            this.noFlickerTableLayout2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.noFlickerTableLayout2.BackgroundImage = global::ElreTec.Properties.Resources.limit_back;
            this.noFlickerTableLayout2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.noFlickerTableLayout2.ColumnCount = 5;
            this.noFlickerTableLayout2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 30.10471F));
            this.noFlickerTableLayout2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 8.638743F));
            this.noFlickerTableLayout2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 17.01571F));
            this.noFlickerTableLayout2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 18.06283F));
            this.noFlickerTableLayout2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25.90361F));
            this.noFlickerTableLayout2.Controls.Add(this.label5, 0, 0);
            this.noFlickerTableLayout2.Controls.Add(this.cmbFlashing, 0, 1);
            this.noFlickerTableLayout2.Controls.Add(this.label6, 1, 1);
            this.noFlickerTableLayout2.Controls.Add(this.numDelayAfter, 2, 1);
            this.noFlickerTableLayout2.Controls.Add(this.label7, 3, 1);
            this.noFlickerTableLayout2.Controls.Add(this.cmbMeasurement, 4, 0);
            this.noFlickerTableLayout2.Controls.Add(this.label8, 3, 0);
            this.noFlickerTableLayout2.Controls.Add(this.numDelayBefore, 2, 0);
            this.noFlickerTableLayout2.Location = new System.Drawing.Point(588, 128);
            this.noFlickerTableLayout2.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.noFlickerTableLayout2.Name = "noFlickerTableLayout2";
            this.noFlickerTableLayout2.RowCount = 2;
            this.noFlickerTableLayout2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.noFlickerTableLayout2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.noFlickerTableLayout2.Size = new System.Drawing.Size(421, 61);
            this.noFlickerTableLayout2.TabIndex = 48;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.BackColor = System.Drawing.Color.Transparent;
            this.noFlickerTableLayout2.SetColumnSpan(this.label5, 2);
            this.label5.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(10, 5);
            this.label5.Margin = new System.Windows.Forms.Padding(10, 5, 3, 0);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(108, 18);
            this.label5.TabIndex = 0;
            this.label5.Text = "Reaction time:";
            // 
            // cmbFlashing
            // 
            this.cmbFlashing.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbFlashing.FormattingEnabled = true;
            this.cmbFlashing.Items.AddRange(new object[] {
            "Flashing",
            "Lit"});
            this.cmbFlashing.Location = new System.Drawing.Point(10, 33);
            this.cmbFlashing.Margin = new System.Windows.Forms.Padding(10, 3, 3, 3);
            this.cmbFlashing.Name = "cmbFlashing";
            this.cmbFlashing.Size = new System.Drawing.Size(108, 26);
            this.cmbFlashing.TabIndex = 4;
            this.cmbFlashing.Text = "Flashing";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.BackColor = System.Drawing.Color.Transparent;
            this.label6.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.Location = new System.Drawing.Point(130, 35);
            this.label6.Margin = new System.Windows.Forms.Padding(3, 5, 3, 0);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(26, 18);
            this.label6.TabIndex = 5;
            this.label6.Text = "for";
            // 
            // numDelayAfter
            // 
            this.numDelayAfter.DecimalPlaces = 1;
            this.numDelayAfter.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.numDelayAfter.Increment = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            this.numDelayAfter.Location = new System.Drawing.Point(166, 33);
            this.numDelayAfter.Name = "numDelayAfter";
            this.numDelayAfter.Size = new System.Drawing.Size(63, 26);
            this.numDelayAfter.TabIndex = 6;
            this.numDelayAfter.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.numDelayAfter.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.BackColor = System.Drawing.Color.Transparent;
            this.label7.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label7.Location = new System.Drawing.Point(237, 35);
            this.label7.Margin = new System.Windows.Forms.Padding(3, 5, 3, 0);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(67, 18);
            this.label7.TabIndex = 7;
            this.label7.Text = "seconds";
            // 
            // cmbMeasurement
            // 
            this.cmbMeasurement.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbMeasurement.FormattingEnabled = true;
            this.cmbMeasurement.Location = new System.Drawing.Point(313, 3);
            this.cmbMeasurement.Name = "cmbMeasurement";
            this.cmbMeasurement.Size = new System.Drawing.Size(101, 26);
            this.cmbMeasurement.TabIndex = 3;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.BackColor = System.Drawing.Color.Transparent;
            this.label8.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label8.Location = new System.Drawing.Point(237, 5);
            this.label8.Margin = new System.Windows.Forms.Padding(3, 5, 3, 0);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(67, 18);
            this.label8.TabIndex = 8;
            this.label8.Text = "seconds";
            // 
            // numDelayBefore
            // 
            this.numDelayBefore.DecimalPlaces = 1;
            this.numDelayBefore.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.numDelayBefore.Increment = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            this.numDelayBefore.Location = new System.Drawing.Point(166, 3);
            this.numDelayBefore.Name = "numDelayBefore";
            this.numDelayBefore.Size = new System.Drawing.Size(63, 26);
            this.numDelayBefore.TabIndex = 1;
            this.numDelayBefore.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.numDelayBefore.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            // 
            // noFlickerTableLayout3
            // 
            this.noFlickerTableLayout3.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.noFlickerTableLayout3.BackgroundImage = global::ElreTec.Properties.Resources.limit_back;
            this.noFlickerTableLayout3.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.noFlickerTableLayout3.ColumnCount = 5;
            this.noFlickerTableLayout3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 29.70822F));
            this.noFlickerTableLayout3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 9.114583F));
            this.noFlickerTableLayout3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 16.40625F));
            this.noFlickerTableLayout3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 17.96875F));
            this.noFlickerTableLayout3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 26.5625F));
            this.noFlickerTableLayout3.Controls.Add(this.label9, 0, 0);
            this.noFlickerTableLayout3.Controls.Add(this.cmbFlashing2, 0, 1);
            this.noFlickerTableLayout3.Controls.Add(this.label10, 1, 1);
            this.noFlickerTableLayout3.Controls.Add(this.numDelayAfter2, 2, 1);
            this.noFlickerTableLayout3.Controls.Add(this.label11, 3, 1);
            this.noFlickerTableLayout3.Controls.Add(this.cmbMeasurement2, 4, 0);
            this.noFlickerTableLayout3.Controls.Add(this.label12, 3, 0);
            this.noFlickerTableLayout3.Controls.Add(this.numDelayBefore2, 2, 0);
            this.noFlickerTableLayout3.Location = new System.Drawing.Point(588, 251);
            this.noFlickerTableLayout3.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.noFlickerTableLayout3.Name = "noFlickerTableLayout3";
            this.noFlickerTableLayout3.RowCount = 2;
            this.noFlickerTableLayout3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.noFlickerTableLayout3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.noFlickerTableLayout3.Size = new System.Drawing.Size(421, 61);
            this.noFlickerTableLayout3.TabIndex = 49;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.BackColor = System.Drawing.Color.Transparent;
            this.noFlickerTableLayout3.SetColumnSpan(this.label9, 2);
            this.label9.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label9.Location = new System.Drawing.Point(10, 5);
            this.label9.Margin = new System.Windows.Forms.Padding(10, 5, 3, 0);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(108, 18);
            this.label9.TabIndex = 0;
            this.label9.Text = "Reaction time:";
            // 
            // cmbFlashing2
            // 
            this.cmbFlashing2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbFlashing2.FormattingEnabled = true;
            this.cmbFlashing2.Items.AddRange(new object[] {
            "Flashing",
            "Lit"});
            this.cmbFlashing2.Location = new System.Drawing.Point(10, 33);
            this.cmbFlashing2.Margin = new System.Windows.Forms.Padding(10, 3, 3, 3);
            this.cmbFlashing2.Name = "cmbFlashing2";
            this.cmbFlashing2.Size = new System.Drawing.Size(107, 26);
            this.cmbFlashing2.TabIndex = 4;
            this.cmbFlashing2.Text = "Flashing";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.BackColor = System.Drawing.Color.Transparent;
            this.label10.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label10.Location = new System.Drawing.Point(128, 35);
            this.label10.Margin = new System.Windows.Forms.Padding(3, 5, 3, 0);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(26, 18);
            this.label10.TabIndex = 5;
            this.label10.Text = "for";
            // 
            // numDelayAfter2
            // 
            this.numDelayAfter2.DecimalPlaces = 1;
            this.numDelayAfter2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.numDelayAfter2.Increment = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            this.numDelayAfter2.Location = new System.Drawing.Point(166, 33);
            this.numDelayAfter2.Name = "numDelayAfter2";
            this.numDelayAfter2.Size = new System.Drawing.Size(60, 26);
            this.numDelayAfter2.TabIndex = 6;
            this.numDelayAfter2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.numDelayAfter2.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.BackColor = System.Drawing.Color.Transparent;
            this.label11.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label11.Location = new System.Drawing.Point(235, 35);
            this.label11.Margin = new System.Windows.Forms.Padding(3, 5, 3, 0);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(67, 18);
            this.label11.TabIndex = 7;
            this.label11.Text = "seconds";
            // 
            // cmbMeasurement2
            // 
            this.cmbMeasurement2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbMeasurement2.FormattingEnabled = true;
            this.cmbMeasurement2.Location = new System.Drawing.Point(310, 3);
            this.cmbMeasurement2.Name = "cmbMeasurement2";
            this.cmbMeasurement2.Size = new System.Drawing.Size(104, 26);
            this.cmbMeasurement2.TabIndex = 3;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.BackColor = System.Drawing.Color.Transparent;
            this.label12.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label12.Location = new System.Drawing.Point(235, 5);
            this.label12.Margin = new System.Windows.Forms.Padding(3, 5, 3, 0);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(67, 18);
            this.label12.TabIndex = 8;
            this.label12.Text = "seconds";
            // 
            // numDelayBefore2
            // 
            this.numDelayBefore2.DecimalPlaces = 1;
            this.numDelayBefore2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.numDelayBefore2.Increment = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            this.numDelayBefore2.Location = new System.Drawing.Point(166, 3);
            this.numDelayBefore2.Name = "numDelayBefore2";
            this.numDelayBefore2.Size = new System.Drawing.Size(60, 26);
            this.numDelayBefore2.TabIndex = 1;
            this.numDelayBefore2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.numDelayBefore2.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            // 
            // noFlickerTableLayout4
            // 
            this.noFlickerTableLayout4.ColumnCount = 5;
            this.noFlickerTableLayout1.SetColumnSpan(this.noFlickerTableLayout4, 2);
            this.noFlickerTableLayout4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 34F));
            this.noFlickerTableLayout4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 53F));
            this.noFlickerTableLayout4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 94F));
            this.noFlickerTableLayout4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 42F));
            this.noFlickerTableLayout4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 296F));
            this.noFlickerTableLayout4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.noFlickerTableLayout4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.noFlickerTableLayout4.Controls.Add(this.label13, 1, 0);
            this.noFlickerTableLayout4.Controls.Add(this.chkNight, 0, 0);
            this.noFlickerTableLayout4.Controls.Add(this.dtpEnd, 4, 0);
            this.noFlickerTableLayout4.Controls.Add(this.label15, 3, 0);
            this.noFlickerTableLayout4.Controls.Add(this.dtpStart, 2, 0);
            this.noFlickerTableLayout4.Location = new System.Drawing.Point(55, 212);
            this.noFlickerTableLayout4.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.noFlickerTableLayout4.Name = "noFlickerTableLayout4";
            this.noFlickerTableLayout4.RowCount = 1;
            this.noFlickerTableLayout4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.noFlickerTableLayout4.Size = new System.Drawing.Size(519, 36);
            this.noFlickerTableLayout4.TabIndex = 51;
            // 
            // label13
            // 
            this.label13.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.label13.AutoSize = true;
            this.label13.BackColor = System.Drawing.Color.Transparent;
            this.label13.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label13.ForeColor = System.Drawing.Color.Black;
            this.label13.Location = new System.Drawing.Point(37, 3);
            this.label13.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(39, 33);
            this.label13.TabIndex = 38;
            this.label13.Text = "from";
            this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // chkNight
            // 
            this.chkNight.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("chkNight.BackgroundImage")));
            this.chkNight.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.chkNight.Checked = true;
            this.chkNight.Location = new System.Drawing.Point(3, 10);
            this.chkNight.Margin = new System.Windows.Forms.Padding(3, 10, 3, 3);
            this.chkNight.Name = "chkNight";
            this.chkNight.Size = new System.Drawing.Size(20, 20);
            this.chkNight.TabIndex = 34;
            this.chkNight.CheckedChanged += new ElreTec.View.SEcheckBox.CheckChange(this.chkNight_CheckedChanged);
            // 
            // dtpEnd
            // 
            this.dtpEnd.CustomFormat = "HH:mm";
            this.dtpEnd.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dtpEnd.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpEnd.Location = new System.Drawing.Point(226, 8);
            this.dtpEnd.Margin = new System.Windows.Forms.Padding(3, 8, 3, 3);
            this.dtpEnd.Name = "dtpEnd";
            this.dtpEnd.ShowUpDown = true;
            this.dtpEnd.Size = new System.Drawing.Size(91, 26);
            this.dtpEnd.TabIndex = 36;
            // 
            // label15
            // 
            this.label15.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.label15.AutoSize = true;
            this.label15.BackColor = System.Drawing.Color.Transparent;
            this.label15.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label15.ForeColor = System.Drawing.Color.Black;
            this.label15.Location = new System.Drawing.Point(184, 3);
            this.label15.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(21, 33);
            this.label15.TabIndex = 37;
            this.label15.Text = "to";
            this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dtpStart
            // 
            this.dtpStart.CustomFormat = "HH:mm";
            this.dtpStart.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dtpStart.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpStart.Location = new System.Drawing.Point(90, 8);
            this.dtpStart.Margin = new System.Windows.Forms.Padding(3, 8, 3, 3);
            this.dtpStart.Name = "dtpStart";
            this.dtpStart.ShowUpDown = true;
            this.dtpStart.Size = new System.Drawing.Size(88, 26);
            this.dtpStart.TabIndex = 35;
            // 
            // label4
            // 
            this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(3, 215);
            this.label4.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(44, 33);
            this.label4.TabIndex = 37;
            this.label4.Text = "Night:";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // configButton1
            // 
            this.configButton1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.configButton1.ButtonImage = ((System.Drawing.Image)(resources.GetObject("configButton1.ButtonImage")));
            this.configButton1.Enabled = false;
            this.configButton1.ForeColor = System.Drawing.Color.PaleGreen;
            this.configButton1.Location = new System.Drawing.Point(817, 363);
            this.configButton1.Margin = new System.Windows.Forms.Padding(0, 28, 0, 0);
            this.configButton1.Name = "configButton1";
            this.configButton1.Size = new System.Drawing.Size(192, 40);
            this.configButton1.TabIndex = 50;
            this.configButton1.Title = "Configure";
            this.configButton1.Click += new System.EventHandler(this.configButton1_Click);
            // 
            // DefineNoiseLevels
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.noFlickerTableLayout1);
            this.Name = "DefineNoiseLevels";
            this.Size = new System.Drawing.Size(1069, 510);
            this.noFlickerTableLayout1.ResumeLayout(false);
            this.noFlickerTableLayout1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.noFlickerTableLayout2.ResumeLayout(false);
            this.noFlickerTableLayout2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numDelayAfter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numDelayBefore)).EndInit();
            this.noFlickerTableLayout3.ResumeLayout(false);
            this.noFlickerTableLayout3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numDelayAfter2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numDelayBefore2)).EndInit();
            this.noFlickerTableLayout4.ResumeLayout(false);
            this.noFlickerTableLayout4.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        private LimitSlider limitSlider1;
        private LimitSlider limitSlider2;
        private NoFlickerTableLayout noFlickerTableLayout1;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Panel panel3;
        private NoFlickerTableLayout noFlickerTableLayout2;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox cmbFlashing;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.NumericUpDown numDelayAfter;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.ComboBox cmbMeasurement;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.NumericUpDown numDelayBefore;
        private NoFlickerTableLayout noFlickerTableLayout3;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.ComboBox cmbFlashing2;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.NumericUpDown numDelayAfter2;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.ComboBox cmbMeasurement2;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.NumericUpDown numDelayBefore2;
        private ConfigButton configButton1;
        private NoFlickerTableLayout noFlickerTableLayout4;
        private System.Windows.Forms.Label label13;
        private SEcheckBox chkNight;
        private System.Windows.Forms.DateTimePicker dtpEnd;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.DateTimePicker dtpStart;
    }
}
