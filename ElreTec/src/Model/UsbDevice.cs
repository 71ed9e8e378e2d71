/*
 * Process-wide store of the last firmware version and id reported through SetFwVersion; they read
 * as "---" and "-" until the first call.
 */
namespace ElreTec.Model
{
    public static class UsbDevice
    {
        static string _firmwareVersion = "---";
        static string _id = "-";
        public static event Common.dFirmwareVersion OnFirmwareVersion;
        /// <summary>
        /// Stores both values before raising OnFirmwareVersion, so handlers that read FwVersion or
        /// Id see the new values; the third argument is always empty.
        /// </summary>
        public static void SetFwVersion(string version, string id)
        {
            _firmwareVersion = version;
            _id = id;
            if (OnFirmwareVersion != null)
                OnFirmwareVersion(_firmwareVersion, _id, "");
        }

        public static string FwVersion
        {
            get
            {
                return _firmwareVersion;
            }
        }

        public static string Id
        {
            get
            {
                return _id;
            }
        }
    }
}
