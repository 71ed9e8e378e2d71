/*
 * Program-wide state shared by the views, the controllers and the models: the data folders and
 * the files kept in them, the known meters with their events, the local broker and cloud host,
 * the site id, the remembered cloud login and the one measurement database. Everything is static;
 * the class is not, because WirelessDevices makes an instance for IsJsonString. The other parts
 * of the class (Common.*.cs) hold the meter protocol types, the wireless records and the rest.
 * Nothing here may log during static initialisation: DebugLog itself builds a Files instance and
 * would re-enter.
 */
using ElreTec.Controller;
using ElreTec.Controller.Database;
using ElreTec.Properties;
using ElreTec.Shared;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace ElreTec.Model
{
    public partial class Common
    {
        public delegate void KnownDeviceEvent(KnownDevice newDev);
        public delegate void SiteIdChanged(string siteId);
        public delegate void dFirmwareVersion(string version, string id, string longId);
        public delegate void dESP32Version(string version, string id, string longId);

        public static event KnownDeviceEvent OnKnownDeviceAdded;
        public static event KnownDeviceEvent OnKnownDeviceRemoved;
        public static event KnownDeviceEvent OnKnownDeviceUpdated;
        public static event KnownDeviceEvent OnUserSelectedDevice;
        public static event SiteIdChanged OnSiteIdChanged;
        public static event Action OnTimeChanged;
        public delegate void dEmailSent(DateTime dt, KnownDevice dev, float value);
        public static event dEmailSent OnEmailSent;

        /// <summary>
        /// User data root: measurements.db, the library folders and the report definitions.
        /// Settings.DataDir when set, else a folder under the user's application data. Always ends
        /// with a separator and exists.
        /// </summary>
        public static string DataDir
        {
            get { return Folder(Settings.Default.DataDir, "ElreTec"); }
        }

        /// <summary>
        /// Program-wide data: cloud token, presets, logs and the settings files of Files.
        /// </summary>
        public static string CommonProgramDir
        {
            get { return Folder(Settings.Default.ProgramDataDir, Path.Combine("ElreTec", "Program")); }
        }

        private static string Folder(string setting, string fallback)
        {
            string dir = string.IsNullOrEmpty(setting)
                ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), fallback)
                : setting;
            Directory.CreateDirectory(dir);
            return dir.EndsWith(Path.DirectorySeparatorChar.ToString()) ? dir : dir + Path.DirectorySeparatorChar;
        }

        /// <summary>
        /// Where each persisted item lives. Built anew by its users, asked on every use.
        /// </summary>
        public class Files
        {
            public string FileDir() { return CommonProgramDir; }
            public string GetAlarmFile() { return FileDir() + "alarms.bin"; }
            public string GetBrokerFile() { return FileDir() + "broker.bin"; }
            public string GetCloudFile() { return FileDir() + "cloud.bin"; }
            public string GetColumnsFile() { return FileDir() + "columns.bin"; }
            public string GetFloorPlanFile() { return FileDir() + "floorplan.bin"; }
            public string GetFloorPlanImgFile() { return FileDir() + "floorplan.png"; }
            public string GetKnownDevicesFile() { return FileDir() + "knowndevices.bin"; }
            public string GetPeriodicReportsFile() { return DataDir + "periodicreports.bin"; }
            public string GetProgramLogFile() { return FileDir() + "program.log"; }
            public string GetEmailFile() { return FileDir() + "email.bin"; }
        }

        private static readonly Files _files = new Files();

        public static Controller.CloudWebService.NoiseWebService NoiseWebService { get; } = new Controller.CloudWebService.NoiseWebService();

        public static string CloudBaseUrl = "https://cloud.example/";

        private static MeasurementDatabase _measurementDatabase;

        /// <summary>
        /// The one database every store and read goes through; its transactions rely on that.
        /// </summary>
        public static MeasurementDatabase MeasurementDatabase
        {
            get
            {
                if (_measurementDatabase == null)
                    _measurementDatabase = new MeasurementDatabase();
                return _measurementDatabase;
            }
        }

        // Known devices

        private static List<KnownDevice> _knownDevices;
        private static readonly object _knownLock = new object();

        public static List<KnownDevice> KnownDevices
        {
            get
            {
                if (_knownDevices == null)
                    LoadKnownDevices();
                return _knownDevices;
            }
        }

        public static bool GoBackToFloorPlan { get; set; }

        public static void LoadKnownDevices()
        {
            List<KnownDevice> devices = null;
            if (NoiseWebService.IsLoggedIn())
                devices = NoiseWebService.GetKnownDevices(Model.NoiseWebService.Login.SiteId);
            else if (File.Exists(_files.GetKnownDevicesFile()))
            {
                try { devices = Helpers.DeserializeFromFile(_files.GetKnownDevicesFile()) as List<KnownDevice>; }
                catch (Exception ex) { DebugTools.DebugLog.Log(ex.Message); }
            }
            _knownDevices = devices ?? new List<KnownDevice>();
        }

        private static void SaveKnownDevices()
        {
            lock (_knownLock)
                Helpers.SerializeToFile(_files.GetKnownDevicesFile(), KnownDevices);
        }

        public static void AddKnownDevice(KnownDevice dev)
        {
            if (IsDeviceKnown(dev.UniqueId))
            {
                UpdateKnownDevice(dev);
                return;
            }
            lock (_knownLock)
                KnownDevices.Add(dev);
            SaveKnownDevices();
            OnKnownDeviceAdded?.Invoke(dev);
        }

        public static void RemoveKnownDevice(string uniqueId)
        {
            KnownDevice dev = DeviceFromUniqueId(uniqueId);
            if (dev == null)
                return;
            lock (_knownLock)
                KnownDevices.Remove(dev);
            SaveKnownDevices();
            OnKnownDeviceRemoved?.Invoke(dev);
        }

        public static void UpdateKnownDevice(KnownDevice dev)
        {
            lock (_knownLock)
            {
                int i = KnownDevices.FindIndex(x => x.UniqueId == dev.UniqueId);
                if (i < 0)
                    KnownDevices.Add(dev);
                else
                    KnownDevices[i] = dev;
            }
            SaveKnownDevices();
            OnKnownDeviceUpdated?.Invoke(dev);
        }

        public static bool IsDeviceKnown(string uniqueId)
        {
            return DeviceFromUniqueId(uniqueId) != null;
        }

        public static KnownDevice DeviceFromUniqueId(string uniqueId)
        {
            lock (_knownLock)
                return KnownDevices.FirstOrDefault(x => x.UniqueId == uniqueId);
        }

        public static void SaveDeviceList(string path, List<KnownDevice> devices)
        {
            Helpers.SerializeToFile(path, devices);
        }

        /// <summary>
        /// A decimal id stays as it is; a dash-separated hex id ("12-34-56") becomes the XOR of its
        /// parts in decimal, the same number MeterSocket makes the meter's id from.
        /// </summary>
        public static string CompactId(string id)
        {
            if (id == null || int.TryParse(id, out _))
                return id;
            try
            {
                int res = 0;
                foreach (var part in id.Split('-'))
                    res ^= (int)uint.Parse(part, System.Globalization.NumberStyles.HexNumber);
                return res.ToString();
            }
            catch
            {
                return id;
            }
        }

        public static void UserSelectedDevice(KnownDevice dev)
        {
            OnUserSelectedDevice?.Invoke(dev);
        }

        public static void TimeChanged()
        {
            OnTimeChanged?.Invoke();
        }

        /// <summary>
        /// Tells the live charts that an alarm mail went out for this device and level.
        /// </summary>
        public static void AlarmEmailSent(DateTime dt, KnownDevice dev, float value)
        {
            OnEmailSent?.Invoke(dt, dev, value);
        }

        /// <summary>
        /// The period and device last shown in the library, for the export.
        /// </summary>
        public class Range
        {
            public DateTime Start;
            public DateTime End;
            public TimeSpan TimeStart;
            public TimeSpan TimeEnd;
            public Shared.Devices.KnownLibraryDevice Device;
        }

        public static Range SelectedRange { get; } = new Range();

        // Broker, cloud host and site

        [Serializable]
        public class BrokerDetails
        {
            public string Url;
            public string User;
            public string Pass;
            public int Port;
            public bool localBroker;
        }

        /// <summary>
        /// What broker.bin holds: the local broker and the site id used on it.
        /// </summary>
        [Serializable]
        private class BrokerFile
        {
            public BrokerDetails Broker;
            public string SiteId;
        }

        private static BrokerFile _brokerFile;

        private static BrokerFile LoadBrokerFile()
        {
            if (_brokerFile == null)
            {
                try
                {
                    if (File.Exists(_files.GetBrokerFile()))
                        _brokerFile = Helpers.DeserializeFromFile(_files.GetBrokerFile()) as BrokerFile;
                }
                catch (Exception ex) { DebugTools.DebugLog.Log(ex.Message); }
                if (_brokerFile == null)
                    _brokerFile = new BrokerFile
                    {
                        Broker = new BrokerDetails { Url = "localhost", Port = 8883, User = "elretec", Pass = "elretec", localBroker = true },
                        SiteId = "local"
                    };
            }
            return _brokerFile;
        }

        /// <summary>
        /// The local broker the program starts and connects to.
        /// </summary>
        public static BrokerDetails Broker
        {
            get { return LoadBrokerFile().Broker; }
            set { LoadBrokerFile().Broker = value; Helpers.SerializeToFile(_files.GetBrokerFile(), _brokerFile); }
        }

        /// <summary>
        /// The cloud host; used only when signed in, which this version cannot be.
        /// </summary>
        public static BrokerDetails MqttCloudHost = new BrokerDetails { Url = "mqtt.cloud.example", Port = 8884, localBroker = false };

        /// <summary>
        /// Site id of the local broker (topics se3/&lt;site&gt;/...). Setting it saves it and
        /// tells the listeners.
        /// </summary>
        public static string SiteId
        {
            get { return LoadBrokerFile().SiteId; }
            set
            {
                LoadBrokerFile().SiteId = value;
                Helpers.SerializeToFile(_files.GetBrokerFile(), _brokerFile);
                OnSiteIdChanged?.Invoke(value);
            }
        }

        /// <summary>
        /// One saved column of the live bar view: which device stands at which place.
        /// </summary>
        [Serializable]
        public class ColumnIndex
        {
            public int Index;
            public string UniqueId;
        }

        /// <summary>
        /// The saved order of the live bars (GetColumnsFile); an empty list when none is saved.
        /// </summary>
        public static List<ColumnIndex> ColumnIndices
        {
            get
            {
                try
                {
                    if (File.Exists(_files.GetColumnsFile()) && Helpers.DeserializeFromFile(_files.GetColumnsFile()) is List<ColumnIndex> saved)
                        return saved;
                }
                catch (Exception ex) { DebugTools.DebugLog.Log(ex.Message); }
                return new List<ColumnIndex>();
            }
            set { Helpers.SerializeToFile(_files.GetColumnsFile(), value ?? new List<ColumnIndex>()); }
        }

        /// <summary>
        /// Type of the alarm settings file that old versions wrote (GetAlarmFile).
        /// </summary>
        [Serializable]
        public class AlarmSettingsWireless
        {
        }

        // E-mail sender

        [Serializable]
        public class EmailConfig
        {
            public string Sender;
            public string Password;
            public string Host;
            public int Port;
            public bool UseSSL;
        }

        /// <summary>
        /// The sender the alarm and report mails go out through: the one saved in the e-mail
        /// settings, else an SMTP server on this machine.
        /// </summary>
        public static EmailConfig GetEmailConfig()
        {
            try
            {
                if (File.Exists(_files.GetEmailFile()) && Helpers.DeserializeFromFile(_files.GetEmailFile()) is EmailConfig cfg)
                    return cfg;
            }
            catch (Exception ex) { DebugTools.DebugLog.Log(ex.Message); }
            return new EmailConfig { Sender = "alarm@localhost", Password = "", Host = "localhost", Port = 25, UseSSL = false };
        }

        public static void SaveCustomEmailConfig(EmailConfig cfg)
        {
            Helpers.SerializeToFile(_files.GetEmailFile(), cfg);
        }

        // Cloud login

        [Serializable]
        public class LoginDetails
        {
            public string Username;
            public string Password;
        }

        public static LoginDetails GetLoginDetails()
        {
            try
            {
                if (File.Exists(_files.GetCloudFile()))
                    return Helpers.DeserializeFromFile(_files.GetCloudFile()) as LoginDetails ?? new LoginDetails();
            }
            catch (Exception ex) { DebugTools.DebugLog.Log(ex.Message); }
            return new LoginDetails();
        }

        public static void SaveLoginDetails(LoginDetails login)
        {
            Helpers.SerializeToFile(_files.GetCloudFile(), login);
        }
    }
}
