/*
 * Builds the version text shown to the user from a software version string and up to three
 * firmware strings. Each firmware setter records in currentType which kind was set last.
 * deviceVersions formats the firmware strings by that type and by whether hwVariant is in the 400
 * series, and versions joins the software line and the device line.
 */
using System;

namespace ElreTec.Shared
{
    public class VersionFormatter
    {
        private string _sw = string.Empty;
        public string sw 
        { 
            get { return _sw; }
            // Null is stored as empty so the string concatenations below never see null.
            set { _sw = value == null ? string.Empty : value; }
        }
        private string _fwMeter = string.Empty;
        public string fwMeter
        {
            get { return _fwMeter; }
            // Setting a firmware string also changes currentType, so the setter called last
            // decides the format; when all three strings apply, set esp32Meter last.
            set { _fwMeter = value == null ? string.Empty : value; currentType = DeviceType.Meter; }
        }
        private string _fwUsb = string.Empty;
        public string fwUsb
        {
            get { return _fwUsb; }
            set { _fwUsb = value == null ? string.Empty : value; currentType = DeviceType.Usb; }
        }
        private string _esp32Meter = string.Empty;
        public string esp32Meter
        {
            get { return _esp32Meter; }
            set { _esp32Meter = value == null ? string.Empty : value; currentType = DeviceType.Esp32; }
        }

        public DeviceType currentType { get; private set; }
        public Structures.MountingVariant hwVariant { get; set; }

        public string applicationVersions { get { return sw; }  }
        /// <summary>
        /// Example: a 400-series variant of type Esp32 with firmware "1.2", "3.4" and "5.6" gives
        /// "&lt;variant&gt; 1.2 - 3.4 - 5.6". Esp32 with any other variant gives an empty string.
        /// </summary>
        public string deviceVersions
        {
            get
            {
                string dev = "";
                string hw = hwVariant.ToString();

                switch (currentType)
                {    
                    case DeviceType.NoDevice:
                        dev = "";
                        break;
                    case DeviceType.Usb:
                    case DeviceType.Meter:
                        if (MountingVariantUtils.Is400Series(hwVariant))
                            dev = hw + " " + _fwMeter;
                        else
                            dev = hw + " " + _fwMeter + " - " + _fwUsb;
                        break;
                    case DeviceType.Esp32:
                        if (MountingVariantUtils.Is400Series(hwVariant))
                            dev = hw + " " + _fwMeter + " - " + _fwUsb + " - " + _esp32Meter;
                        else
                            dev = "";
                        break;
                }
                // Trims the spaces and dashes left at the end when the later strings are empty, so
                // "AlnoTor300 1.2 - " becomes "AlnoTor300 1.2".
                return dev.TrimEnd(new char[] { ' ', '-' });
            }
        }
        public string versions
        {
            get
            {
                string all = applicationVersions ?? "";
                // The device line is added on a new line only when it is non-empty, so with no
                // device the result is just the software version.
                if(deviceVersions.Length > 0)
                    all += "\n" + deviceVersions;
                return all;
            }
        }

        /// <summary>
        /// Leaves sw and hwVariant unchanged, so versions then shows only the software line.
        /// </summary>
        public void ClearDeviceInfo()
        {
            _fwMeter = string.Empty;
            _fwUsb = string.Empty;
            _esp32Meter = string.Empty; 
            currentType = DeviceType.NoDevice;
        }
    }
}
