/*
 * Collects the settings for one programming run: a serial port, four binary file paths and an
 * expected three-part version number. The constructor builds every control in code and fills the
 * port list while doing so. Each Browse button goes through one shared file picker that writes the
 * chosen path into a read-only box. OK runs the checks in order, stops at the first failure, and
 * copies values into the public properties only when all checks pass. Cancel closes without
 * setting them, so callers should read the properties only after ShowDialog returns OK.
 */
using System;
using System.IO.Ports;
using System.Windows.Forms;
using System.Drawing;

namespace ElreTec.View
{
    public class ProgrammerConfigDialog : System.Windows.Forms.Form
    {
        // UI Controls
        private System.Windows.Forms.ComboBox cmbComPort;
        private System.Windows.Forms.TextBox txtBootloader;
        private System.Windows.Forms.TextBox txtOtaData;
        private System.Windows.Forms.TextBox txtPartitionTable;
        private System.Windows.Forms.TextBox txtSE4Bin;
        private System.Windows.Forms.NumericUpDown numMajorVersion;
        private System.Windows.Forms.NumericUpDown numMinorVersion;
        private System.Windows.Forms.NumericUpDown numPatchVersion;
        private System.Windows.Forms.Button btnBrowseBootloader;
        private System.Windows.Forms.Button btnBrowseOtaData;
        private System.Windows.Forms.Button btnBrowsePartitionTable;
        private System.Windows.Forms.Button btnBrowseSE4Bin;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label lblComPort;
        private System.Windows.Forms.Label lblBootloader;
        private System.Windows.Forms.Label lblPartitionTable;
        private System.Windows.Forms.Label lblOtaData;
        private System.Windows.Forms.Label lblSE4Bin;
        private System.Windows.Forms.Label lblFirmwareVersion;
        private System.Windows.Forms.Label lblVersionDot;
        private System.Windows.Forms.Label lblPatchDot;

        // Public properties to access dialog results
        public string ComPort { get; private set; }
        public string BootloaderPath { get; private set; }
        public string OtaDataInitialPath { get; private set; }
        public string PartitionTablePath { get; private set; }
        public string SE4BinPath { get; private set; }
        public FirmwareVersion ExpectedFirmwareVersion { get; private set; }

        public ProgrammerConfigDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Rows are 30 px apart starting at Top 20: port at 20, the four files at 50 to 140, and
        /// the version at 170. The OK/Cancel row sits at 20 + 30*6 + 10 = 210, below the sixth row.
        /// PopulateComPorts runs only after cmbComPort exists, because it writes into that control.
        /// </summary>
        private void InitializeComponent()
        {
            this.Text = "Programmer Configuration";
            this.Width = 550;
            this.Height = 310;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            
            int buttonY = 20 + (30 * 6) + 10;

            int labelWidth = 120;
            int controlX = labelWidth + 10;
            int controlWidth = 300;
            int buttonX = controlX + controlWidth + 10;
            int lineHeight = 30;
            int startY = 20;

            // COM Port Selection
            lblComPort = new System.Windows.Forms.Label 
            { 
                Text = "COM Port:", 
                Left = 10, 
                Top = startY, 
                Width = labelWidth 
            };
            cmbComPort = new System.Windows.Forms.ComboBox 
            { 
                Left = controlX, 
                Top = startY, 
                Width = controlWidth,
                DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList
            };
            PopulateComPorts();
            this.Controls.Add(lblComPort);
            this.Controls.Add(cmbComPort);

            // Bootloader File
            lblBootloader = new System.Windows.Forms.Label 
            { 
                Text = "Bootloader:", 
                Left = 10, 
                Top = startY + lineHeight, 
                Width = labelWidth 
            };
            txtBootloader = new System.Windows.Forms.TextBox 
            { 
                Left = controlX, 
                Top = startY + lineHeight, 
                Width = controlWidth,
                ReadOnly = true,
                Text = @"C:\Program Files (x86)\AlnoTor ProductionTester\Tools\bootloader.bin"
            };
            btnBrowseBootloader = new System.Windows.Forms.Button 
            { 
                Text = "Browse",
                Left = buttonX, 
                Top = startY + lineHeight, 
                Width = 75 
            };
            btnBrowseBootloader.Click += new EventHandler(BtnBrowseBootloader_Click);
            this.Controls.Add(lblBootloader);
            this.Controls.Add(txtBootloader);
            this.Controls.Add(btnBrowseBootloader);

            // OTA Data Initial File
            lblOtaData = new System.Windows.Forms.Label 
            { 
                Text = "OTA Data Initial:", 
                Left = 10, 
                Top = startY + lineHeight * 2, 
                Width = labelWidth 
            };
            txtOtaData = new System.Windows.Forms.TextBox 
            { 
                Left = controlX, 
                Top = startY + lineHeight * 2, 
                Width = controlWidth,
                ReadOnly = true,
                Text = @"C:\Program Files (x86)\AlnoTor ProductionTester\Tools\ota_data_initial.bin"
            };
            btnBrowseOtaData = new System.Windows.Forms.Button 
            { 
                Text = "Browse",
                Left = buttonX, 
                Top = startY + lineHeight * 2, 
                Width = 75 
            };
            btnBrowseOtaData.Click += new EventHandler(BtnBrowseOtaData_Click);
            this.Controls.Add(lblOtaData);
            this.Controls.Add(txtOtaData);
            this.Controls.Add(btnBrowseOtaData);

            // Partition Table File
            lblPartitionTable = new System.Windows.Forms.Label 
            { 
                Text = "Partition Table:", 
                Left = 10, 
                Top = startY + lineHeight * 3, 
                Width = labelWidth 
            };
            txtPartitionTable = new System.Windows.Forms.TextBox 
            { 
                Left = controlX, 
                Top = startY + lineHeight * 3, 
                Width = controlWidth,
                ReadOnly = true,
                Text = @"C:\Program Files (x86)\AlnoTor ProductionTester\Tools\partition-table.bin"
            };
            btnBrowsePartitionTable = new System.Windows.Forms.Button 
            { 
                 Text = "Browse",
                Left = buttonX, 
                Top = startY + lineHeight * 3, 
                Width = 75 
            };
            btnBrowsePartitionTable.Click += new EventHandler(BtnBrowsePartitionTable_Click);
            this.Controls.Add(lblPartitionTable);
            this.Controls.Add(txtPartitionTable);
            this.Controls.Add(btnBrowsePartitionTable);

            // SE4 Bin File
            lblSE4Bin = new System.Windows.Forms.Label 
            { 
                Text = "SE4.bin:", 
                Left = 10, 
                Top = startY + lineHeight * 4, 
                Width = labelWidth 
            };
            txtSE4Bin = new System.Windows.Forms.TextBox 
            { 
                Left = controlX, 
                Top = startY + lineHeight * 4, 
                Width = controlWidth,
                ReadOnly = true,
                Text = @"C:\Program Files (x86)\AlnoTor ProductionTester\Tools\SE4_1_prod_test.bin"
            };
            btnBrowseSE4Bin = new System.Windows.Forms.Button 
            { 
                Text = "Browse",
                Left = buttonX, 
                Top = startY + lineHeight * 4, 
                Width = 75 
            };
            btnBrowseSE4Bin.Click += new EventHandler(BtnBrowseSE4Bin_Click);
            this.Controls.Add(lblSE4Bin);
            this.Controls.Add(txtSE4Bin);
            this.Controls.Add(btnBrowseSE4Bin);

            // Firmware Version
            lblFirmwareVersion = new System.Windows.Forms.Label 
            { 
                Text = "Expected FW Version:", 
                Left = 10, 
                Top = startY + lineHeight * 5, 
                Width = labelWidth 
            };
            numMajorVersion = new System.Windows.Forms.NumericUpDown 
            { 
                Left = controlX, 
                Top = startY + lineHeight * 5, 
                Width = 50, 
                Minimum = 0, 
                Maximum = 99, 
                Value = 1 
            };
            lblVersionDot = new System.Windows.Forms.Label 
            { 
                Text = ".", 
                Left = controlX + 55, 
                Top = startY + lineHeight * 5 + 3, 
                Width = 10, 
                TextAlign = System.Drawing.ContentAlignment.MiddleCenter
            };
            numMinorVersion = new System.Windows.Forms.NumericUpDown 
            { 
                Left = controlX + 70, 
                Top = startY + lineHeight * 5, 
                Width = 50, 
                Minimum = 0, 
                Maximum = 99, 
                Value = 0 
            };
            lblPatchDot = new System.Windows.Forms.Label 
            { 
                Text = ".", 
                Left = controlX + 125, 
                Top = startY + lineHeight * 5 + 3, 
                Width = 10, 
                TextAlign = System.Drawing.ContentAlignment.MiddleCenter
            };
            numPatchVersion = new System.Windows.Forms.NumericUpDown 
            { 
                Left = controlX + 140, 
                Top = startY + lineHeight * 5, 
                Width = 50, 
                Minimum = 0, 
                Maximum = 99, 
                Value = 0 
            };
            this.Controls.Add(lblFirmwareVersion);
            this.Controls.Add(numMajorVersion);
            this.Controls.Add(lblVersionDot);
            this.Controls.Add(numMinorVersion);
            this.Controls.Add(lblPatchDot);
            this.Controls.Add(numPatchVersion);

            // OK and Cancel buttons
            btnOk = new System.Windows.Forms.Button 
            { 
                Text = "OK", 
                Left = 280, 
                Top = buttonY, 
                Width = 75
            };
            btnOk.Click += new EventHandler(BtnOk_Click);
            
            btnCancel = new System.Windows.Forms.Button 
            { 
                Text = "Cancel", 
                Left = 365, 
                Top = buttonY, 
                Width = 75, 
                DialogResult = System.Windows.Forms.DialogResult.Cancel 
            };

            this.Controls.Add(btnOk);
            this.Controls.Add(btnCancel);

            this.AcceptButton = btnOk;
            this.CancelButton = btnCancel;
        }

        /// <summary>
        /// If the picker is cancelled, the helper returns an empty string, which clears the default
        /// path, so OK will then refuse until a file is chosen again.
        /// </summary>
        private void BtnBrowseBootloader_Click(object sender, EventArgs e)
        {
            txtBootloader.Text = BrowseForBinFile("Select Bootloader File");
        }

        private void BtnBrowsePartitionTable_Click(object sender, EventArgs e)
        {
            txtPartitionTable.Text = BrowseForBinFile("Select Partition Table File");
        }

        private void BtnBrowseOtaData_Click(object sender, EventArgs e)
        {
            txtOtaData.Text = BrowseForBinFile("Select OTA Data Initial File");
        }

        private void BtnBrowseSE4Bin_Click(object sender, EventArgs e)
        {
            txtSE4Bin.Text = BrowseForBinFile("Select SE4 Bin File");
        }

        /// <summary>
        /// Returns the full path the user picked, or an empty string when the dialog closes any
        /// other way.
        /// </summary>
        private string BrowseForBinFile(string title)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Title = title;
                dialog.Filter = "Binary Files (*.bin)|*.bin|All Files (*.*)|*.*";
                // FilterIndex is 1-based, so the *.bin filter is the one shown first.
                dialog.FilterIndex = 1;
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    return dialog.FileName;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Keeps the list from ever being empty after a successful scan, so SelectedIndex 0 is
        /// always valid. If GetPortNames throws, nothing is added, SelectedItem stays null and the
        /// OK check rejects it.
        /// </summary>
        private void PopulateComPorts()
        {
            try
            {
                string[] ports = SerialPort.GetPortNames();
                cmbComPort.Items.Clear();
                if (ports.Length > 0)
                {
                    foreach (string port in ports)
                    {
                        cmbComPort.Items.Add(port);
                    }
                    cmbComPort.SelectedIndex = 0;
                }
                else
                {
                    // This placeholder text is compared literally in BtnOk_Click, so both strings
                    // must stay identical.
                    cmbComPort.Items.Add("No COM ports found");
                    cmbComPort.SelectedIndex = 0;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show($"Error detecting COM ports: {ex.Message}", "Error", 
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Checks the port, then the bootloader, OTA data, partition table and image file, and
        /// shows only the first failure. A path must be non-blank and exist on disk when OK is
        /// pressed; the file is not opened or read.
        /// </summary>
        private void BtnOk_Click(object sender, EventArgs e)
        {
            // Validate inputs
            if (cmbComPort.SelectedItem == null || string.IsNullOrWhiteSpace(cmbComPort.SelectedItem.ToString()) || cmbComPort.SelectedItem.ToString() == "No COM ports found")
            {
                MessageBox.Show("Please select a valid COM port.", "Validation Error", 
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            if (string.IsNullOrWhiteSpace(txtBootloader.Text) || !System.IO.File.Exists(txtBootloader.Text))
            {
                MessageBox.Show("Please select a valid bootloader file.", "Validation Error", 
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            if (string.IsNullOrWhiteSpace(txtOtaData.Text) || !System.IO.File.Exists(txtOtaData.Text))
            {
                MessageBox.Show("Please select a valid OTA data initial file.", "Validation Error", 
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            if (string.IsNullOrWhiteSpace(txtPartitionTable.Text) || !System.IO.File.Exists(txtPartitionTable.Text))
            {
                MessageBox.Show("Please select a valid partition table file.", "Validation Error", 
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            if (string.IsNullOrWhiteSpace(txtSE4Bin.Text) || !System.IO.File.Exists(txtSE4Bin.Text))
            {
                MessageBox.Show("Please select a valid SE4 bin file.", "Validation Error", 
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Store the results
            this.ComPort = cmbComPort.SelectedItem.ToString();
            this.BootloaderPath = txtBootloader.Text;
            this.OtaDataInitialPath = txtOtaData.Text;
            this.PartitionTablePath = txtPartitionTable.Text;
            this.SE4BinPath = txtSE4Bin.Text;
            // NumericUpDown.Value is a decimal; the controls allow whole numbers 0 to 99, so the
            // int cast keeps them unchanged. For example, the defaults give 1.0.0.
            this.ExpectedFirmwareVersion = new FirmwareVersion
            {
                Major = (int)numMajorVersion.Value,
                Minor = (int)numMinorVersion.Value,
                Patch = (int)numPatchVersion.Value
            };

            // Setting DialogResult to OK is what makes the caller's ShowDialog report success; an
            // early return above leaves the form open.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
