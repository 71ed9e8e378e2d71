/*
 * Binds a ConnectivityConfig object to the panel's Modbus controls in both directions. The Config
 * setter stores the object, and ConfigUpdated copies its fields into the controls. The getter
 * copies the controls back into that same object and returns it. The device's mounting variant
 * arrives through the static LevelMeter.OnMountingVariant event and is kept in a field. ShowHide
 * reads that field whenever a config is loaded or the checkbox toggles, to pin fixed values and
 * choose which rows show.
 */
using System;
using System.Windows.Forms;
using ElreTec.DebugTools;
using ElreTec.Model;
using static ElreTec.Model.Common;
using ElreTec.Shared.Structures;

namespace ElreTec.View
{
    public partial class ModbusConfig : UserControl
    {
        /// <summary>
        /// Starts as a fresh instance, so the getter has an object to fill before any config is
        /// assigned.
        /// </summary>
        private ConnectivityConfig _config = new ConnectivityConfig();
        /// <summary>
        /// Written only by the event handler and read only by ShowHide.
        /// </summary>
        private MountingVariant _singleDeviceVariant;

        public ModbusConfig()
        {
            // Must run first, because ClearFields and ShowHide set values on the controls it
            // creates.
            InitializeComponent();
            LevelMeter.OnMountingVariant += LevelMeter_OnMountingVariant;
            ClearFields();
            ShowHide();
        }

        /// <summary>
        /// The event may be raised off the UI thread, so the handler re-enters itself through a
        /// synchronous Invoke. It only stores the variant; the layout changes on the next ShowHide
        /// call.
        /// </summary>
        private void LevelMeter_OnMountingVariant(MountingVariant variant)
        {
            if (InvokeRequired)
            {
                Invoke(new LevelMeter.dMountingVariant(LevelMeter_OnMountingVariant), variant);
                return;
            }

            _singleDeviceVariant = variant;
        }

        public ConnectivityConfig Config
        {
            // Assigning into the shared _config keeps fields the panel does not show, such as
            // Modbus_IsClient and Modbus_HostIp. The decimal control values are truncated to int.
            get
            {
                _config.Modbus_Use = chkModbus.Checked;
                _config.Modbus_UnitId = (int)numUnitId.Value;
                _config.Modbus_Port = (int)numIpPort.Value;
                _config.Modbus_Offset_Fast = (int)numFastReg.Value;
                _config.Modbus_Offset_Slow = (int)numSlowReg.Value;
                _config.Modbus_Offset_Dosi = (int)numDosiReg.Value;
                return _config;
            }
            set
            {
                // Keeps the caller's object itself, so later getter reads write into that same
                // instance.
                _config = value;
                ConfigUpdated(_config);
            }
        }

        public void ConfigUpdated(ConnectivityConfig config)
        {
            if (InvokeRequired)
            {
                Invoke(new dConfigUpdated(ConfigUpdated), config);
                return;
            }

            // A NumericUpDown throws when given a value outside its Minimum..Maximum, so a value
            // above the maximum is shown as the maximum. For example, a unit ID of 255 shows 254.
            try
            {
                chkModbus.Checked = _config.Modbus_Use;
                numUnitId.Value = Math.Min(_config.Modbus_UnitId, numUnitId.Maximum);
                numIpPort.Value = Math.Min(_config.Modbus_Port, numIpPort.Maximum);
                numFastReg.Value = Math.Min(_config.Modbus_Offset_Fast, numFastReg.Maximum);
                numSlowReg.Value = Math.Min(_config.Modbus_Offset_Slow, numSlowReg.Maximum);
                numDosiReg.Value = Math.Min(_config.Modbus_Offset_Dosi, numDosiReg.Maximum);
                ShowHide();
            }
            catch (Exception ex)
            {
                DebugLog.Log(ex.Message);
            }
        }

        public void ClearFields()
        {
            // Goes through the Config setter, so the zeroed values also reach the controls and
            // ShowHide runs.
            Config = new ConnectivityConfig()
            {
                Modbus_Use = false,
                Modbus_IsClient = false,
                Modbus_HostIp = new byte[4],
                Modbus_Port = 0,
                Modbus_UnitId = 0,
                Modbus_Offset_Fast = 0,
                Modbus_Offset_Slow = 0,
                Modbus_Offset_Dosi = 0
            };

            chkModbus.Checked = false;
        }

        private void chkModbus_CheckedChanged(object sender, EventArgs e)
        {
            // Stores the state at once, so it is kept even before the getter is read.
            _config.Modbus_Use = chkModbus.Checked;
            ShowHide();
        }

        private void numFastReg_CheckedChanged(object sender, EventArgs e)
        {
            // The end field follows the start field's TextChanged. For example, a start of 1000
            // shows 1007, an eight-register range. The start maximum of 65528 keeps the end within
            // numFastEnd's maximum of 65535.
            numFastEnd.Value = numFastReg.Value + 7;
        }

        private void numSlowReg_CheckedChanged(object sender, EventArgs e)
        {
            // For example, a start of 2000 shows an end of 2016.
            numSlowEnd.Value = numSlowReg.Value + 16;
        }

        private void numDosiReg_CheckedChanged(object sender, EventArgs e)
        {
            numDosiEnd.Value = numDosiReg.Value + 3;
        }

        private void ShowHide()
        {
            // For the listed variants, fixed unit ID, port and offsets overwrite whatever the
            // config held. Unit ID and port stay read-only, and the dosimeter row is always
            // hidden. Any other variant leaves every control as it is.
            switch (_singleDeviceVariant)
            {
                case MountingVariant.AlnoTor320:
                case MountingVariant.ControlledUnit:
                case MountingVariant.ControlledUnitChainStart:
                case MountingVariant.ControlledUnitChainEnd:
                case MountingVariant.MountedUnit:
                case MountingVariant.MountedUnitChainMiddle:
                case MountingVariant.MountedUnitChainStart:
                case MountingVariant.SmartMic:
                case MountingVariant.SmartMicChainMiddle:
                case MountingVariant.SmartMicChainMiddleLoRa:
                case MountingVariant.Smartmic1EthernetAndLora:
                case MountingVariant.Smartmic1EthernetAndLoraChainMiddle:
                case MountingVariant.SmartMicChainEnd:
                case MountingVariant.SmartMicChainStart:
                case MountingVariant.AlnoTor200Ethernet:
                    chkModbus.Checked = _config.Modbus_Use;
                    numUnitId.Value = 1;
                    numIpPort.Value = 1502;
                    numFastReg.Value = 1000;
                    numSlowReg.Value = 2000;
                    numDosiReg.Value = 3000;
                    numIpPort.Enabled = false;
                    numUnitId.Enabled = false;
                    numFastReg.Enabled = chkModbus.Checked;
                    numFastEnd.Enabled = false;
                    numSlowReg.Enabled = chkModbus.Checked;
                    numSlowEnd.Enabled = false;
                    numDosiEnd.Enabled = false;
                    numDosiReg.Enabled = false;
                    numFastReg.Visible = chkModbus.Checked;
                    numFastEnd.Visible = chkModbus.Checked;
                    numSlowReg.Visible = chkModbus.Checked;
                    numSlowEnd.Visible = chkModbus.Checked;
                    numDosiReg.Visible = false;
                    numDosiEnd.Visible = false;
                    numIpPort.Visible = chkModbus.Checked;
                    numUnitId.Visible = chkModbus.Checked;
                    lblFastOffset.Visible = chkModbus.Checked;
                    lblSlowOffset.Visible = chkModbus.Checked;
                    lblDosiOffset.Visible = false;
                    lblToFast.Visible = chkModbus.Checked;
                    lblToSlow.Visible = chkModbus.Checked;
                    lblToDosi.Visible = false;
                    lblPort.Visible = chkModbus.Checked;
                    lblUnitId.Visible = chkModbus.Checked;
                    break;
                default:
                    break;
            }
        }

        #region delegates

        /// <summary>
        /// Lets ConfigUpdated pass itself to Invoke when called off the UI thread.
        /// </summary>
        private delegate void dConfigUpdated(ConnectivityConfig config);

        #endregion
    }
}
