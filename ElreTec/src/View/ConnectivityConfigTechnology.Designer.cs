namespace ElreTec.View
{
    partial class ConnectivityConfigTechnology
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
            this.tabs = new System.Windows.Forms.TabControl();
            this.lan = new System.Windows.Forms.TabPage();
            this.lanLayout = new ElreTec.View.NoFlickerTableLayout();
            this.macLan = new System.Windows.Forms.TextBox();
            this.lMacLan = new System.Windows.Forms.Label();
            this.wpa2psk = new System.Windows.Forms.TabPage();
            this.w2pLayout = new ElreTec.View.NoFlickerTableLayout();
            this.noFlickerTableLayout7 = new ElreTec.View.NoFlickerTableLayout();
            this.toggleVizPasswordW2P = new System.Windows.Forms.Button();
            this.passwordW2P = new System.Windows.Forms.TextBox();
            this.ssidW2P = new System.Windows.Forms.TextBox();
            this.macW2P = new System.Windows.Forms.TextBox();
            this.lMacW2P = new System.Windows.Forms.Label();
            this.lSsidW2P = new System.Windows.Forms.Label();
            this.lPasswordW2P = new System.Windows.Forms.Label();
            this.wpa2e = new System.Windows.Forms.TabPage();
            this.w2eLayout = new ElreTec.View.NoFlickerTableLayout();
            this.identity = new System.Windows.Forms.TextBox();
            this.username = new System.Windows.Forms.TextBox();
            this.tblWpaEPassword = new ElreTec.View.NoFlickerTableLayout();
            this.toggleVizPasswordW2E = new System.Windows.Forms.Button();
            this.passwordW2E = new System.Windows.Forms.TextBox();
            this.ssidW2E = new System.Windows.Forms.TextBox();
            this.macW2E = new System.Windows.Forms.TextBox();
            this.lMacW2E = new System.Windows.Forms.Label();
            this.lSsidW2E = new System.Windows.Forms.Label();
            this.lPasswordW2E = new System.Windows.Forms.Label();
            this.lIdentity = new System.Windows.Forms.Label();
            this.lUsername = new System.Windows.Forms.Label();
            this.modem = new System.Windows.Forms.TabPage();
            this.modelLayout = new ElreTec.View.NoFlickerTableLayout();
            this.apn = new System.Windows.Forms.TextBox();
            this.lApn = new System.Windows.Forms.Label();
            this.tabs.SuspendLayout();
            this.lan.SuspendLayout();
            this.lanLayout.SuspendLayout();
            this.wpa2psk.SuspendLayout();
            this.w2pLayout.SuspendLayout();
            this.noFlickerTableLayout7.SuspendLayout();
            this.wpa2e.SuspendLayout();
            this.w2eLayout.SuspendLayout();
            this.tblWpaEPassword.SuspendLayout();
            this.modem.SuspendLayout();
            this.modelLayout.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabs
            // 
            this.tabs.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabs.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
            this.tabs.Controls.Add(this.lan);
            this.tabs.Controls.Add(this.wpa2psk);
            this.tabs.Controls.Add(this.wpa2e);
            this.tabs.Controls.Add(this.modem);
            this.tabs.ItemSize = new System.Drawing.Size(0, 1);
            this.tabs.Location = new System.Drawing.Point(0, 0);
            this.tabs.Name = "tabs";
            this.tabs.SelectedIndex = 0;
            this.tabs.Size = new System.Drawing.Size(747, 199);
            this.tabs.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            this.tabs.TabIndex = 1;
            // 
            // lan
            // 
            this.lan.Controls.Add(this.lanLayout);
            this.lan.Location = new System.Drawing.Point(4, 5);
            this.lan.Name = "lan";
            this.lan.Padding = new System.Windows.Forms.Padding(3);
            this.lan.Size = new System.Drawing.Size(739, 190);
            this.lan.TabIndex = 0;
            this.lan.Text = "LAN";
            this.lan.UseVisualStyleBackColor = true;
            // 
            // lanLayout
            // 
            this.lanLayout.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lanLayout.AutoSize = true;
            this.lanLayout.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.lanLayout.ColumnCount = 2;
            this.lanLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 150F));
            this.lanLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.lanLayout.Controls.Add(this.macLan, 1, 0);
            this.lanLayout.Controls.Add(this.lMacLan, 0, 0);
            this.lanLayout.Location = new System.Drawing.Point(0, 0);
            this.lanLayout.Name = "lanLayout";
            this.lanLayout.RowCount = 5;
            this.lanLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.lanLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.lanLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.lanLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.lanLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.lanLayout.Size = new System.Drawing.Size(739, 150);
            this.lanLayout.TabIndex = 2;
            // 
            // macLan
            // 
            this.macLan.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.macLan.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.macLan.Location = new System.Drawing.Point(153, 3);
            this.macLan.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.macLan.Name = "macLan";
            this.macLan.ReadOnly = true;
            this.macLan.Size = new System.Drawing.Size(586, 22);
            this.macLan.TabIndex = 43;
            // 
            // lMacLan
            // 
            this.lMacLan.AutoSize = true;
            this.lMacLan.BackColor = System.Drawing.Color.Transparent;
            this.lMacLan.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.lMacLan.Location = new System.Drawing.Point(3, 4);
            this.lMacLan.Margin = new System.Windows.Forms.Padding(3, 4, 3, 10);
            this.lMacLan.Name = "lMacLan";
            this.lMacLan.Size = new System.Drawing.Size(48, 16);
            this.lMacLan.TabIndex = 29;
            this.lMacLan.Text = "MAC:";
            // 
            // wpa2psk
            // 
            this.wpa2psk.Controls.Add(this.w2pLayout);
            this.wpa2psk.Location = new System.Drawing.Point(4, 5);
            this.wpa2psk.Name = "wpa2psk";
            this.wpa2psk.Padding = new System.Windows.Forms.Padding(3);
            this.wpa2psk.Size = new System.Drawing.Size(739, 190);
            this.wpa2psk.TabIndex = 1;
            this.wpa2psk.Text = "WPA2 PSK";
            this.wpa2psk.UseVisualStyleBackColor = true;
            // 
            // w2pLayout
            // 
            this.w2pLayout.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.w2pLayout.AutoSize = true;
            this.w2pLayout.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.w2pLayout.ColumnCount = 2;
            this.w2pLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 150F));
            this.w2pLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.w2pLayout.Controls.Add(this.noFlickerTableLayout7, 1, 2);
            this.w2pLayout.Controls.Add(this.ssidW2P, 1, 1);
            this.w2pLayout.Controls.Add(this.macW2P, 1, 0);
            this.w2pLayout.Controls.Add(this.lMacW2P, 0, 0);
            this.w2pLayout.Controls.Add(this.lSsidW2P, 0, 1);
            this.w2pLayout.Controls.Add(this.lPasswordW2P, 0, 2);
            this.w2pLayout.Location = new System.Drawing.Point(0, 0);
            this.w2pLayout.Name = "w2pLayout";
            this.w2pLayout.RowCount = 5;
            this.w2pLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.w2pLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.w2pLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.w2pLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.w2pLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.w2pLayout.Size = new System.Drawing.Size(728, 150);
            this.w2pLayout.TabIndex = 1;
            // 
            // noFlickerTableLayout7
            // 
            this.noFlickerTableLayout7.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.noFlickerTableLayout7.AutoSize = true;
            this.noFlickerTableLayout7.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.noFlickerTableLayout7.ColumnCount = 2;
            this.noFlickerTableLayout7.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 75.24272F));
            this.noFlickerTableLayout7.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 24.75728F));
            this.noFlickerTableLayout7.Controls.Add(this.toggleVizPasswordW2P, 1, 0);
            this.noFlickerTableLayout7.Controls.Add(this.passwordW2P, 0, 0);
            this.noFlickerTableLayout7.Location = new System.Drawing.Point(150, 60);
            this.noFlickerTableLayout7.Margin = new System.Windows.Forms.Padding(0);
            this.noFlickerTableLayout7.Name = "noFlickerTableLayout7";
            this.noFlickerTableLayout7.RowCount = 1;
            this.noFlickerTableLayout7.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.noFlickerTableLayout7.Size = new System.Drawing.Size(578, 30);
            this.noFlickerTableLayout7.TabIndex = 45;
            // 
            // toggleVizPasswordW2P
            // 
            this.toggleVizPasswordW2P.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.toggleVizPasswordW2P.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.toggleVizPasswordW2P.Location = new System.Drawing.Point(437, 3);
            this.toggleVizPasswordW2P.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.toggleVizPasswordW2P.MaximumSize = new System.Drawing.Size(0, 22);
            this.toggleVizPasswordW2P.Name = "toggleVizPasswordW2P";
            this.toggleVizPasswordW2P.Size = new System.Drawing.Size(141, 22);
            this.toggleVizPasswordW2P.TabIndex = 4;
            this.toggleVizPasswordW2P.Text = "abc";
            this.toggleVizPasswordW2P.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.toggleVizPasswordW2P.UseVisualStyleBackColor = true;
            this.toggleVizPasswordW2P.Click += new System.EventHandler(this.toggleVizPasswordW2P_Click);
            // 
            // passwordW2P
            // 
            this.passwordW2P.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.passwordW2P.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.passwordW2P.Location = new System.Drawing.Point(3, 3);
            this.passwordW2P.Name = "passwordW2P";
            this.passwordW2P.PasswordChar = '*';
            this.passwordW2P.Size = new System.Drawing.Size(428, 22);
            this.passwordW2P.TabIndex = 2;
            // 
            // ssidW2P
            // 
            this.ssidW2P.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ssidW2P.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.ssidW2P.Location = new System.Drawing.Point(153, 33);
            this.ssidW2P.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.ssidW2P.Name = "ssidW2P";
            this.ssidW2P.Size = new System.Drawing.Size(575, 22);
            this.ssidW2P.TabIndex = 44;
            // 
            // macW2P
            // 
            this.macW2P.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.macW2P.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.macW2P.Location = new System.Drawing.Point(153, 3);
            this.macW2P.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.macW2P.Name = "macW2P";
            this.macW2P.ReadOnly = true;
            this.macW2P.Size = new System.Drawing.Size(575, 22);
            this.macW2P.TabIndex = 43;
            // 
            // lMacW2P
            // 
            this.lMacW2P.AutoSize = true;
            this.lMacW2P.BackColor = System.Drawing.Color.Transparent;
            this.lMacW2P.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.lMacW2P.Location = new System.Drawing.Point(3, 4);
            this.lMacW2P.Margin = new System.Windows.Forms.Padding(3, 4, 3, 10);
            this.lMacW2P.Name = "lMacW2P";
            this.lMacW2P.Size = new System.Drawing.Size(48, 16);
            this.lMacW2P.TabIndex = 29;
            this.lMacW2P.Text = "MAC:";
            // 
            // lSsidW2P
            // 
            this.lSsidW2P.AutoSize = true;
            this.lSsidW2P.BackColor = System.Drawing.Color.Transparent;
            this.lSsidW2P.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.lSsidW2P.Location = new System.Drawing.Point(3, 34);
            this.lSsidW2P.Margin = new System.Windows.Forms.Padding(3, 4, 3, 10);
            this.lSsidW2P.Name = "lSsidW2P";
            this.lSsidW2P.Size = new System.Drawing.Size(120, 16);
            this.lSsidW2P.TabIndex = 30;
            this.lSsidW2P.Text = "Network (SSID):";
            // 
            // lPasswordW2P
            // 
            this.lPasswordW2P.AutoSize = true;
            this.lPasswordW2P.BackColor = System.Drawing.Color.Transparent;
            this.lPasswordW2P.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.lPasswordW2P.Location = new System.Drawing.Point(3, 64);
            this.lPasswordW2P.Margin = new System.Windows.Forms.Padding(3, 4, 3, 10);
            this.lPasswordW2P.Name = "lPasswordW2P";
            this.lPasswordW2P.Size = new System.Drawing.Size(82, 16);
            this.lPasswordW2P.TabIndex = 31;
            this.lPasswordW2P.Text = "Password:";
            // 
            // wpa2e
            // 
            this.wpa2e.Controls.Add(this.w2eLayout);
            this.wpa2e.Location = new System.Drawing.Point(4, 5);
            this.wpa2e.Name = "wpa2e";
            this.wpa2e.Padding = new System.Windows.Forms.Padding(3);
            this.wpa2e.Size = new System.Drawing.Size(739, 190);
            this.wpa2e.TabIndex = 2;
            this.wpa2e.Text = "WPA2 Enterprise";
            this.wpa2e.UseVisualStyleBackColor = true;
            // 
            // w2eLayout
            // 
            this.w2eLayout.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.w2eLayout.AutoSize = true;
            this.w2eLayout.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.w2eLayout.ColumnCount = 2;
            this.w2eLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 150F));
            this.w2eLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.w2eLayout.Controls.Add(this.identity, 1, 3);
            this.w2eLayout.Controls.Add(this.username, 1, 4);
            this.w2eLayout.Controls.Add(this.tblWpaEPassword, 1, 2);
            this.w2eLayout.Controls.Add(this.ssidW2E, 1, 1);
            this.w2eLayout.Controls.Add(this.macW2E, 1, 0);
            this.w2eLayout.Controls.Add(this.lMacW2E, 0, 0);
            this.w2eLayout.Controls.Add(this.lSsidW2E, 0, 1);
            this.w2eLayout.Controls.Add(this.lPasswordW2E, 0, 2);
            this.w2eLayout.Controls.Add(this.lIdentity, 0, 3);
            this.w2eLayout.Controls.Add(this.lUsername, 0, 4);
            this.w2eLayout.Location = new System.Drawing.Point(0, 0);
            this.w2eLayout.Name = "w2eLayout";
            this.w2eLayout.RowCount = 5;
            this.w2eLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.w2eLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.w2eLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.w2eLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.w2eLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.w2eLayout.Size = new System.Drawing.Size(728, 150);
            this.w2eLayout.TabIndex = 0;
            // 
            // identity
            // 
            this.identity.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.identity.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.identity.Location = new System.Drawing.Point(153, 93);
            this.identity.Name = "identity";
            this.identity.Size = new System.Drawing.Size(572, 22);
            this.identity.TabIndex = 4;
            // 
            // username
            // 
            this.username.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.username.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.username.Location = new System.Drawing.Point(153, 123);
            this.username.Name = "username";
            this.username.Size = new System.Drawing.Size(572, 22);
            this.username.TabIndex = 5;
            // 
            // tblWpaEPassword
            // 
            this.tblWpaEPassword.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tblWpaEPassword.AutoSize = true;
            this.tblWpaEPassword.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tblWpaEPassword.ColumnCount = 2;
            this.tblWpaEPassword.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 75.24272F));
            this.tblWpaEPassword.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 24.75728F));
            this.tblWpaEPassword.Controls.Add(this.toggleVizPasswordW2E, 1, 0);
            this.tblWpaEPassword.Controls.Add(this.passwordW2E, 0, 0);
            this.tblWpaEPassword.Location = new System.Drawing.Point(150, 60);
            this.tblWpaEPassword.Margin = new System.Windows.Forms.Padding(0);
            this.tblWpaEPassword.Name = "tblWpaEPassword";
            this.tblWpaEPassword.RowCount = 1;
            this.tblWpaEPassword.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tblWpaEPassword.Size = new System.Drawing.Size(578, 30);
            this.tblWpaEPassword.TabIndex = 45;
            // 
            // toggleVizPasswordW2E
            // 
            this.toggleVizPasswordW2E.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.toggleVizPasswordW2E.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.toggleVizPasswordW2E.Location = new System.Drawing.Point(437, 3);
            this.toggleVizPasswordW2E.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.toggleVizPasswordW2E.MaximumSize = new System.Drawing.Size(0, 22);
            this.toggleVizPasswordW2E.Name = "toggleVizPasswordW2E";
            this.toggleVizPasswordW2E.Size = new System.Drawing.Size(141, 22);
            this.toggleVizPasswordW2E.TabIndex = 4;
            this.toggleVizPasswordW2E.Text = "abc";
            this.toggleVizPasswordW2E.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.toggleVizPasswordW2E.UseVisualStyleBackColor = true;
            this.toggleVizPasswordW2E.Click += new System.EventHandler(this.toggleVizPasswordW2E_Click);
            // 
            // passwordW2E
            // 
            this.passwordW2E.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.passwordW2E.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.passwordW2E.Location = new System.Drawing.Point(3, 3);
            this.passwordW2E.Name = "passwordW2E";
            this.passwordW2E.PasswordChar = '*';
            this.passwordW2E.Size = new System.Drawing.Size(428, 22);
            this.passwordW2E.TabIndex = 3;
            // 
            // ssidW2E
            // 
            this.ssidW2E.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ssidW2E.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.ssidW2E.Location = new System.Drawing.Point(153, 33);
            this.ssidW2E.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.ssidW2E.Name = "ssidW2E";
            this.ssidW2E.Size = new System.Drawing.Size(575, 22);
            this.ssidW2E.TabIndex = 2;
            // 
            // macW2E
            // 
            this.macW2E.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.macW2E.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.macW2E.Location = new System.Drawing.Point(153, 3);
            this.macW2E.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.macW2E.Name = "macW2E";
            this.macW2E.ReadOnly = true;
            this.macW2E.Size = new System.Drawing.Size(575, 22);
            this.macW2E.TabIndex = 1;
            // 
            // lMacW2E
            // 
            this.lMacW2E.AutoSize = true;
            this.lMacW2E.BackColor = System.Drawing.Color.Transparent;
            this.lMacW2E.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.lMacW2E.Location = new System.Drawing.Point(3, 4);
            this.lMacW2E.Margin = new System.Windows.Forms.Padding(3, 4, 3, 10);
            this.lMacW2E.Name = "lMacW2E";
            this.lMacW2E.Size = new System.Drawing.Size(48, 16);
            this.lMacW2E.TabIndex = 29;
            this.lMacW2E.Text = "MAC:";
            // 
            // lSsidW2E
            // 
            this.lSsidW2E.AutoSize = true;
            this.lSsidW2E.BackColor = System.Drawing.Color.Transparent;
            this.lSsidW2E.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.lSsidW2E.Location = new System.Drawing.Point(3, 34);
            this.lSsidW2E.Margin = new System.Windows.Forms.Padding(3, 4, 3, 10);
            this.lSsidW2E.Name = "lSsidW2E";
            this.lSsidW2E.Size = new System.Drawing.Size(120, 16);
            this.lSsidW2E.TabIndex = 30;
            this.lSsidW2E.Text = "Network (SSID):";
            // 
            // lPasswordW2E
            // 
            this.lPasswordW2E.AutoSize = true;
            this.lPasswordW2E.BackColor = System.Drawing.Color.Transparent;
            this.lPasswordW2E.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.lPasswordW2E.Location = new System.Drawing.Point(3, 64);
            this.lPasswordW2E.Margin = new System.Windows.Forms.Padding(3, 4, 3, 10);
            this.lPasswordW2E.Name = "lPasswordW2E";
            this.lPasswordW2E.Size = new System.Drawing.Size(82, 16);
            this.lPasswordW2E.TabIndex = 31;
            this.lPasswordW2E.Text = "Password:";
            // 
            // lIdentity
            // 
            this.lIdentity.AutoSize = true;
            this.lIdentity.BackColor = System.Drawing.Color.Transparent;
            this.lIdentity.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.lIdentity.Location = new System.Drawing.Point(3, 94);
            this.lIdentity.Margin = new System.Windows.Forms.Padding(3, 4, 3, 10);
            this.lIdentity.Name = "lIdentity";
            this.lIdentity.Size = new System.Drawing.Size(60, 16);
            this.lIdentity.TabIndex = 32;
            this.lIdentity.Text = "Identity:";
            // 
            // lUsername
            // 
            this.lUsername.AutoSize = true;
            this.lUsername.BackColor = System.Drawing.Color.Transparent;
            this.lUsername.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.lUsername.Location = new System.Drawing.Point(3, 124);
            this.lUsername.Margin = new System.Windows.Forms.Padding(3, 4, 3, 10);
            this.lUsername.Name = "lUsername";
            this.lUsername.Size = new System.Drawing.Size(84, 16);
            this.lUsername.TabIndex = 33;
            this.lUsername.Text = "Username:";
            // 
            // modem
            // 
            this.modem.Controls.Add(this.modelLayout);
            this.modem.Location = new System.Drawing.Point(4, 5);
            this.modem.Name = "modem";
            this.modem.Padding = new System.Windows.Forms.Padding(3);
            this.modem.Size = new System.Drawing.Size(739, 190);
            this.modem.TabIndex = 3;
            this.modem.Text = "Modem";
            this.modem.UseVisualStyleBackColor = true;
            // 
            // modelLayout
            // 
            this.modelLayout.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.modelLayout.AutoSize = true;
            this.modelLayout.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.modelLayout.ColumnCount = 2;
            this.modelLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 150F));
            this.modelLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.modelLayout.Controls.Add(this.apn, 1, 0);
            this.modelLayout.Controls.Add(this.lApn, 0, 0);
            this.modelLayout.Location = new System.Drawing.Point(0, 0);
            this.modelLayout.Name = "modelLayout";
            this.modelLayout.RowCount = 5;
            this.modelLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.modelLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.modelLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.modelLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.modelLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.modelLayout.Size = new System.Drawing.Size(728, 150);
            this.modelLayout.TabIndex = 3;
            // 
            // apn
            // 
            this.apn.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.apn.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.apn.Location = new System.Drawing.Point(153, 3);
            this.apn.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.apn.Name = "apn";
            this.apn.Size = new System.Drawing.Size(575, 22);
            this.apn.TabIndex = 45;
            // 
            // lApn
            // 
            this.lApn.AutoSize = true;
            this.lApn.BackColor = System.Drawing.Color.Transparent;
            this.lApn.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.lApn.Location = new System.Drawing.Point(3, 4);
            this.lApn.Margin = new System.Windows.Forms.Padding(3, 4, 3, 10);
            this.lApn.Name = "lApn";
            this.lApn.Size = new System.Drawing.Size(45, 16);
            this.lApn.TabIndex = 44;
            this.lApn.Text = "APN:";
            // 
            // ConnectivityConfigTechnology
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabs);
            this.Name = "ConnectivityConfigTechnology";
            this.Size = new System.Drawing.Size(747, 199);
            this.tabs.ResumeLayout(false);
            this.lan.ResumeLayout(false);
            this.lan.PerformLayout();
            this.lanLayout.ResumeLayout(false);
            this.lanLayout.PerformLayout();
            this.wpa2psk.ResumeLayout(false);
            this.wpa2psk.PerformLayout();
            this.w2pLayout.ResumeLayout(false);
            this.w2pLayout.PerformLayout();
            this.noFlickerTableLayout7.ResumeLayout(false);
            this.noFlickerTableLayout7.PerformLayout();
            this.wpa2e.ResumeLayout(false);
            this.wpa2e.PerformLayout();
            this.w2eLayout.ResumeLayout(false);
            this.w2eLayout.PerformLayout();
            this.tblWpaEPassword.ResumeLayout(false);
            this.tblWpaEPassword.PerformLayout();
            this.modem.ResumeLayout(false);
            this.modem.PerformLayout();
            this.modelLayout.ResumeLayout(false);
            this.modelLayout.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.TabControl tabs;
        private System.Windows.Forms.TabPage lan;
        private System.Windows.Forms.Label lMacLan;
        private System.Windows.Forms.TabPage wpa2psk;
        private System.Windows.Forms.TextBox macLan;
        private System.Windows.Forms.TabPage wpa2e;
        private NoFlickerTableLayout lanLayout;
        private NoFlickerTableLayout w2pLayout;
        private NoFlickerTableLayout w2eLayout;
        private System.Windows.Forms.TextBox ssidW2P;
        private System.Windows.Forms.TextBox macW2P;
        private System.Windows.Forms.Label lMacW2P;
        private System.Windows.Forms.Label lSsidW2P;
        private System.Windows.Forms.TextBox ssidW2E;
        private System.Windows.Forms.TextBox macW2E;
        private System.Windows.Forms.Label lMacW2E;
        private System.Windows.Forms.Label lSsidW2E;
        private System.Windows.Forms.Label lUsername;
        private System.Windows.Forms.TextBox username;
        private System.Windows.Forms.TextBox identity;
        private System.Windows.Forms.Label lIdentity;
        private System.Windows.Forms.Label lPasswordW2P;
        private System.Windows.Forms.Label lPasswordW2E;
        private NoFlickerTableLayout noFlickerTableLayout7;
        private NoFlickerTableLayout tblWpaEPassword;
        private System.Windows.Forms.Button toggleVizPasswordW2P;
        private System.Windows.Forms.TextBox passwordW2P;
        private System.Windows.Forms.Button toggleVizPasswordW2E;
        private System.Windows.Forms.TextBox passwordW2E;
        private System.Windows.Forms.TabPage modem;
        private NoFlickerTableLayout modelLayout;
        private System.Windows.Forms.TextBox apn;
        private System.Windows.Forms.Label lApn;
    }
}
