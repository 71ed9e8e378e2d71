namespace ElreTec.View
{
    partial class DefineReporting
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
            this.lblTitle = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lstReports = new System.Windows.Forms.ListBox();
            this.lblDevices = new System.Windows.Forms.Label();
            this.lblMade = new System.Windows.Forms.Label();
            this.lblWindow = new System.Windows.Forms.Label();
            this.lblRecipients = new System.Windows.Forms.Label();
            this.mddDevices = new ElreTec.View.MenuDropDown();
            this.cmbInterval = new System.Windows.Forms.ComboBox();
            this.dtpGenerate = new System.Windows.Forms.DateTimePicker();
            this.mddSelectTime = new ElreTec.View.MenuDropDown();
            this.txtRecipients = new System.Windows.Forms.TextBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnEdit = new System.Windows.Forms.Button();
            this.btnRemove = new System.Windows.Forms.Button();
            this.btnSend = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.Font = new System.Drawing.Font("Verdana", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitle.Location = new System.Drawing.Point(27, 0);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(445, 67);
            this.lblTitle.Text = "Periodic reports";
            this.lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(58)))), ((int)(((byte)(69)))), ((int)(((byte)(76)))));
            this.panel1.Location = new System.Drawing.Point(30, 70);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1009, 3);
            // 
            // panel2
            // 
            this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(58)))), ((int)(((byte)(69)))), ((int)(((byte)(76)))));
            this.panel2.Location = new System.Drawing.Point(30, 430);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(1009, 3);
            // 
            // lstReports
            // 
            this.lstReports.DisplayMember = "Title";
            this.lstReports.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lstReports.Location = new System.Drawing.Point(30, 90);
            this.lstReports.Name = "lstReports";
            this.lstReports.Size = new System.Drawing.Size(300, 320);
            this.lstReports.SelectedIndexChanged += new System.EventHandler(this.LstReports_SelectedIndexChanged);
            // 
            // lblDevices
            // 
            this.lblDevices.AutoSize = true;
            this.lblDevices.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDevices.Location = new System.Drawing.Point(360, 97);
            this.lblDevices.Name = "lblDevices";
            this.lblDevices.Text = "Devices";
            // 
            // lblMade
            // 
            this.lblMade.AutoSize = true;
            this.lblMade.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMade.Location = new System.Drawing.Point(360, 142);
            this.lblMade.Name = "lblMade";
            this.lblMade.Text = "Made";
            // 
            // lblWindow
            // 
            this.lblWindow.AutoSize = true;
            this.lblWindow.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblWindow.Location = new System.Drawing.Point(360, 187);
            this.lblWindow.Name = "lblWindow";
            this.lblWindow.Text = "Measurements";
            // 
            // lblRecipients
            // 
            this.lblRecipients.AutoSize = true;
            this.lblRecipients.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRecipients.Location = new System.Drawing.Point(360, 232);
            this.lblRecipients.Name = "lblRecipients";
            this.lblRecipients.Text = "Recipients";
            // 
            // mddDevices
            // 
            this.mddDevices.ButtonFrame = true;
            this.mddDevices.ButtonSelectedColor = System.Drawing.Color.Black;
            this.mddDevices.ButtonUnselectedColor = System.Drawing.Color.Black;
            this.mddDevices.HideIcon = global::ElreTec.Properties.Resources.up_black;
            this.mddDevices.IconAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.mddDevices.Location = new System.Drawing.Point(500, 90);
            this.mddDevices.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.mddDevices.Name = "mddDevices";
            this.mddDevices.ShowIcon = global::ElreTec.Properties.Resources.down_black;
            this.mddDevices.Size = new System.Drawing.Size(167, 37);
            this.mddDevices.Title = "Select device(s)";
            // 
            // cmbInterval
            // 
            this.cmbInterval.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbInterval.Items.AddRange(new object[] { "Daily", "Weekly" });
            this.cmbInterval.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbInterval.Location = new System.Drawing.Point(500, 139);
            this.cmbInterval.Name = "cmbInterval";
            this.cmbInterval.Size = new System.Drawing.Size(100, 26);
            // 
            // dtpGenerate
            // 
            this.dtpGenerate.CustomFormat = "ddd yyyy-MM-dd HH:mm";
            this.dtpGenerate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpGenerate.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dtpGenerate.Location = new System.Drawing.Point(610, 139);
            this.dtpGenerate.Name = "dtpGenerate";
            this.dtpGenerate.Size = new System.Drawing.Size(200, 26);
            // 
            // mddSelectTime
            // 
            this.mddSelectTime.ButtonFrame = true;
            this.mddSelectTime.ButtonSelectedColor = System.Drawing.Color.Black;
            this.mddSelectTime.ButtonUnselectedColor = System.Drawing.Color.Black;
            this.mddSelectTime.HideIcon = global::ElreTec.Properties.Resources.up_black;
            this.mddSelectTime.IconAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.mddSelectTime.Location = new System.Drawing.Point(500, 180);
            this.mddSelectTime.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.mddSelectTime.Name = "mddSelectTime";
            this.mddSelectTime.ShowIcon = global::ElreTec.Properties.Resources.down_black;
            this.mddSelectTime.Size = new System.Drawing.Size(167, 37);
            this.mddSelectTime.Title = "Select time";
            // 
            // txtRecipients
            // 
            this.txtRecipients.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtRecipients.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtRecipients.Location = new System.Drawing.Point(500, 229);
            this.txtRecipients.Name = "txtRecipients";
            this.txtRecipients.Size = new System.Drawing.Size(539, 26);
            // 
            // btnAdd
            // 
            this.btnAdd.BackgroundImage = global::ElreTec.Properties.Resources._212x26_menu_pasiv;
            this.btnAdd.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnAdd.FlatAppearance.BorderSize = 0;
            this.btnAdd.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAdd.ForeColor = System.Drawing.Color.White;
            this.btnAdd.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnAdd.Location = new System.Drawing.Point(29, 450);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(192, 40);
            this.btnAdd.Text = "Add report...";
            this.btnAdd.Click += new System.EventHandler(this.BtnAdd_Click);
            // 
            // btnEdit
            // 
            this.btnEdit.BackgroundImage = global::ElreTec.Properties.Resources._212x26_menu_pasiv;
            this.btnEdit.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnEdit.FlatAppearance.BorderSize = 0;
            this.btnEdit.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnEdit.ForeColor = System.Drawing.Color.White;
            this.btnEdit.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnEdit.Location = new System.Drawing.Point(231, 450);
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new System.Drawing.Size(192, 40);
            this.btnEdit.Text = "Edit report...";
            this.btnEdit.Click += new System.EventHandler(this.BtnEdit_Click);
            // 
            // btnRemove
            // 
            this.btnRemove.BackgroundImage = global::ElreTec.Properties.Resources._212x26_menu_pasiv;
            this.btnRemove.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnRemove.FlatAppearance.BorderSize = 0;
            this.btnRemove.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRemove.ForeColor = System.Drawing.Color.White;
            this.btnRemove.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnRemove.Location = new System.Drawing.Point(433, 450);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(192, 40);
            this.btnRemove.Text = "Remove report";
            this.btnRemove.Click += new System.EventHandler(this.BtnRemove_Click);
            // 
            // btnSend
            // 
            this.btnSend.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSend.BackgroundImage = global::ElreTec.Properties.Resources._212x26_menu_pasiv;
            this.btnSend.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnSend.FlatAppearance.BorderSize = 0;
            this.btnSend.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSend.ForeColor = System.Drawing.Color.White;
            this.btnSend.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSend.Location = new System.Drawing.Point(848, 450);
            this.btnSend.Name = "btnSend";
            this.btnSend.Size = new System.Drawing.Size(192, 40);
            this.btnSend.Text = "Send now";
            this.btnSend.Click += new System.EventHandler(this.BtnSend_Click);
            // 
            // DefineReporting
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.lstReports);
            this.Controls.Add(this.lblDevices);
            this.Controls.Add(this.lblMade);
            this.Controls.Add(this.lblWindow);
            this.Controls.Add(this.lblRecipients);
            this.Controls.Add(this.mddDevices);
            this.Controls.Add(this.cmbInterval);
            this.Controls.Add(this.dtpGenerate);
            this.Controls.Add(this.mddSelectTime);
            this.Controls.Add(this.txtRecipients);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.btnEdit);
            this.Controls.Add(this.btnRemove);
            this.Controls.Add(this.btnSend);
            this.Name = "DefineReporting";
            this.Size = new System.Drawing.Size(1069, 509);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ListBox lstReports;
        private System.Windows.Forms.Label lblDevices;
        private System.Windows.Forms.Label lblMade;
        private System.Windows.Forms.Label lblWindow;
        private System.Windows.Forms.Label lblRecipients;
        private ElreTec.View.MenuDropDown mddDevices;
        private System.Windows.Forms.ComboBox cmbInterval;
        private System.Windows.Forms.DateTimePicker dtpGenerate;
        private ElreTec.View.MenuDropDown mddSelectTime;
        private System.Windows.Forms.TextBox txtRecipients;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.Button btnEdit;
        private System.Windows.Forms.Button btnRemove;
        private System.Windows.Forms.Button btnSend;
    }
}
