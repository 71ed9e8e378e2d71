using System;
using System.Windows.Forms;

namespace ElreTec.View
{
    partial class MyDevices 
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        System.ComponentModel.IContainer components = null;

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
            this.components = new System.ComponentModel.Container();
            this.panel3 = new System.Windows.Forms.Panel();
            this.lblMyDevices = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.helpTimer = new System.Windows.Forms.Timer(this.components);
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnImport = new System.Windows.Forms.Button();
            this.btnExport = new System.Windows.Forms.Button();
            this.devicesFlow = new NoFlickerFlowLayout();
            this.SuspendLayout();
            // 
            // panel3
            // 
            this.panel3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(58)))), ((int)(((byte)(69)))), ((int)(((byte)(76)))));
            this.panel3.Location = new System.Drawing.Point(29, 430);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(1010, 3);
            this.panel3.TabIndex = 55;
            // 
            // lblMyDevices
            // 
            this.lblMyDevices.Font = new System.Drawing.Font("Verdana", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMyDevices.Location = new System.Drawing.Point(27, 0);
            this.lblMyDevices.Name = "lblMyDevices";
            this.lblMyDevices.Size = new System.Drawing.Size(328, 67);
            this.lblMyDevices.TabIndex = 54;
            this.lblMyDevices.Text = "My devices";
            this.lblMyDevices.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(58)))), ((int)(((byte)(69)))), ((int)(((byte)(76)))));
            this.panel2.Location = new System.Drawing.Point(30, 70);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(1010, 1);
            this.panel2.TabIndex = 53;
            // 
            // helpTimer
            // 
            this.helpTimer.Tick += new System.EventHandler(this.HelpTimer_Tick);
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(58)))), ((int)(((byte)(69)))), ((int)(((byte)(76)))));
            this.panel1.Location = new System.Drawing.Point(30, 70);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1009, 3);
            this.panel1.TabIndex = 57;
            // 
            // btnImport
            // 
            this.btnImport.BackgroundImage = global::ElreTec.Properties.Resources._212x26_menu_pasiv;
            this.btnImport.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnImport.FlatAppearance.BorderSize = 0;
            this.btnImport.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Gray;
            this.btnImport.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Silver;
            this.btnImport.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnImport.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnImport.ForeColor = System.Drawing.Color.White;
            this.btnImport.Location = new System.Drawing.Point(29, 450);
            this.btnImport.Margin = new System.Windows.Forms.Padding(0, 20, 3, 3);
            this.btnImport.Name = "btnImport";
            this.btnImport.Size = new System.Drawing.Size(192, 40);
            this.btnImport.TabIndex = 78;
            this.btnImport.Text = "Import device list";
            this.btnImport.UseVisualStyleBackColor = true;
            this.btnImport.Click += new System.EventHandler(this.BtnImport_Click);
            // 
            // btnExport
            // 
            this.btnExport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnExport.BackgroundImage = global::ElreTec.Properties.Resources._212x26_menu_pasiv;
            this.btnExport.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnExport.FlatAppearance.BorderSize = 0;
            this.btnExport.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Gray;
            this.btnExport.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Silver;
            this.btnExport.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnExport.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnExport.ForeColor = System.Drawing.Color.White;
            this.btnExport.Location = new System.Drawing.Point(848, 450);
            this.btnExport.Margin = new System.Windows.Forms.Padding(0, 20, 3, 3);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(192, 40);
            this.btnExport.TabIndex = 77;
            this.btnExport.Text = "Export device list";
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new System.EventHandler(this.BtnExport_Click);
            // 
            // devicesFlow
            // 
            this.devicesFlow.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.devicesFlow.AutoScroll = true;
            this.devicesFlow.BackColor = System.Drawing.SystemColors.ControlLight;
            this.devicesFlow.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.devicesFlow.Location = new System.Drawing.Point(30, 87);
            this.devicesFlow.Name = "devicesFlow";
            this.devicesFlow.Size = new System.Drawing.Size(1009, 325);
            this.devicesFlow.TabIndex = 56;
            // 
            // MyDevices
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnImport);
            this.Controls.Add(this.btnExport);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.devicesFlow);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.lblMyDevices);
            this.Controls.Add(this.panel2);
            this.Name = "MyDevices";
            this.Size = new System.Drawing.Size(1069, 509);
            this.ResumeLayout(false);

        }

        #endregion

        private NoFlickerFlowLayout devicesFlow;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Label lblMyDevices;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Timer helpTimer;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnImport;
        private System.Windows.Forms.Button btnExport;
    }
}
