/*
 * Static utility methods shared by the controller. They derive device names and storage paths from
 * hyphen-separated file names, map each Measurement value to its unit, time resolution and sample
 * length, convert OLE Automation date values to DateTimes stepped to that resolution, and count
 * how many samples a time range should hold. GetTimeConverter and ExpectedMeasurementsCount build
 * on ResolutionFromMeasurement and TimeSpanFromMeasurement, so those switch tables must stay
 * consistent with each other. Other helpers copy structs to and from raw bytes through unmanaged
 * memory, write and read objects with BinaryFormatter, protect strings per Windows user with
 * DPAPI, and thin chart series to one point per hour. The class holds no mutable state; its only
 * fields are a regex pattern and a fixed entropy array.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

using ElreTec.Shared.Measurements;
using ElreTec.DebugTools;

using System.Security;
using System.Security.Cryptography;
using System.Runtime.InteropServices;
using System.Management;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Net.NetworkInformation;
using System.Text.RegularExpressions;

namespace ElreTec.Controller
{
    public static class Helpers
    {
        /// <summary>
        /// Used only by IsValidEmail, with IgnoreCase; it is anchored at both ends, so the whole
        /// input must fit the pattern, not just a substring of it.
        /// </summary>
        private const string emailRegex = @"^(?("")("".+?(?<!\\)""@)|(([0-9a-z]((\.(?!\.))|[-!#\$%&'\*\+/=\?\^`\{\}\|~\w])*)(?<=[0-9a-z])@))(?(\[)(\[(\d{1,3}\.){3}\d{1,3}\])|(([0-9a-z][-\w]*[0-9a-z]*\.)+[a-z0-9][\-a-z0-9]{0,22}[a-z0-9]))$";

        /// <summary>
        /// Returns the IPv4 address of the local interface the OS would route outbound traffic
        /// through, or an empty string if that cannot be determined.
        /// </summary>
        public static string GetLocalIPAddress()
        {
            string ipaddress = "";
            try
            {
                // Fake connection so we can reach the GetEndPoint
                using (Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, System.Net.Sockets.ProtocolType.IP))
                {
                    // Connecting a UDP socket sends no packet; it only makes the OS pick a route
                    // and bind a local endpoint, which LocalEndPoint then reports. Any failure,
                    // such as having no usable IPv4 route, is swallowed by the empty catch and
                    // leaves the empty string.
                    socket.Connect("192.0.0.1", 65530);
                    IPEndPoint endPoint = socket.LocalEndPoint as IPEndPoint;
                    ipaddress = endPoint.Address.ToString();
                }
            }
            catch
            {

            }
            return ipaddress;
        }

        public static bool IsValidEmail(string strIn)
        {
            // Null and empty input are rejected here, before the regex is run.
            if (strIn == null || strIn == "")
                return false;
            return Regex.IsMatch(strIn, emailRegex, RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// Builds origin\name\name from the name GetDeviceNameFromFile extracts. Unlike
        /// GetFileAndSubDirNoDate, it drops the hyphens between the kept parts, and a 'full' part
        /// makes one more trailing part get stripped.
        /// </summary>
        public static string GetFileAndSubDir(string filename, string origin)
        {
            var parts = GetDeviceNameFromFile(filename);
            var subdir = parts;

            return origin + "\\" + subdir + "\\" + subdir;
        }

        /// <summary>
        /// Strips the last three hyphen-separated parts of the file name (extension removed) and
        /// keeps the hyphens between the rest, so 'dev-a-x-y-z.csv' gives origin\dev-a\dev-a.
        /// </summary>
        public static string GetFileAndSubDirNoDate(string filename, string origin)
        {
            filename = Path.GetFileNameWithoutExtension(filename);
            string[] filenameParts = filename.Split('-');
            string finalFilename = "";
            for (int i = 0; i < filenameParts.Length - 3; i++)
            {
                finalFilename += filenameParts[i] + "-";
            }
            finalFilename = finalFilename.TrimEnd('-');

            // With three or fewer parts the loop adds nothing, so the whole extension-less name is
            // used instead.
            if (finalFilename == "")
                finalFilename = filename;

            var subdir = finalFilename;

            return origin + "\\" + subdir + "\\" + subdir;
        }

        /// <summary>
        /// Drops the trailing three parts of the hyphen-split, extension-less name and joins what
        /// remains with no separator: 'dev-a-x-y-z' gives 'deva'. If there are more than four parts
        /// and the fourth from the end is 'full' in any case, four parts are dropped instead:
        /// 'dev-full-x-y-z' gives 'dev'.
        /// </summary>
        public static string GetDeviceNameFromFile(string path)
        {
            var x2dirname = Path.GetFileNameWithoutExtension(path);
            var parts = x2dirname.Split('-');
            var start = 3;
            // if we have a range, remove 4 elements from the string instead of 3
            if (parts.Length > 4 && parts[parts.Length - 4].ToLower() == "full")
                start = 4;
            
            // When the name has no more parts than are to be dropped, the whole extension-less
            // name is returned unchanged.
            if (parts.Length > start) return string.Join("", parts.Take(parts.Length - start));

            return x2dirname;
        }

        /// <summary>
        /// Returns the current culture unless its list separator equals its decimal separator,
        /// since values written with it could then not be split apart again. In that case the
        /// invariant culture, with '.' as decimal point, is used.
        /// </summary>
        public static CultureInfo GetCulture()
        {
            String sep = CultureInfo.CurrentCulture.TextInfo.ListSeparator;
            String dec = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;

            if (sep != dec)
            {
                return CultureInfo.CurrentCulture;
            }
            else
            {
                // We have comma as decimal point so we're forcing issues..
                return CultureInfo.InvariantCulture;
            }
        }

        /// <summary>
        /// Removes every character that is invalid in a file name or in a path. The two sets
        /// overlap, which only repeats Replace calls that find nothing. The result can be empty if
        /// the input held nothing else.
        /// </summary>
        public static string LegalFilename(string inputName)
        {
            var illegal = (new string(Path.GetInvalidFileNameChars())) + (new string(Path.GetInvalidPathChars()));

            foreach (char c in illegal)
            {
                inputName = inputName.Replace(c.ToString(), "");
            }

            return inputName;
        }

        /// <summary>
        /// Maps a Measurement to its display unit: A-weighted levels give dB(A), C-weighted levels
        /// give dB(C), peak-count measures give Counts and unknown gives '?'. Any value not listed
        /// keeps the starting dB(A).
        /// </summary>
        public static string UnitFromMeasurement(Measurement m)
        {
            string unit = "dB(A)";
            switch (m)
            {
                case Measurement.fastdBA:
                case Measurement.laeq1s:
                case Measurement.slowdBA:
                case Measurement.leq15min:
                case Measurement.leq30min:
                case Measurement.leq60min:
                case Measurement.leq1min:
                case Measurement.leq2min:
                case Measurement.leq3min:
                case Measurement.leq4min:
                case Measurement.leq5min:
                case Measurement.leq6min:
                case Measurement.leq7min:
                case Measurement.leq8min:
                case Measurement.leq9min:
                case Measurement.leq10min:
                case Measurement.leq8h:
                case Measurement.leq24h:
                case Measurement.leqall:
                    unit = "dB(A)";
                    break;
                case Measurement.LCpeak:
                case Measurement.fastdBC:
                case Measurement.slowdBC:
                case Measurement.lceq1s:
                case Measurement.lceq1min:
                case Measurement.lceq10min:
                case Measurement.lceq15min:
                case Measurement.lceq60min:
                    unit = "dB(C)";
                    break;
                case Measurement.peaksAbove105:
                case Measurement.peaksAbove110:
                case Measurement.peaksAbove115:
                case Measurement.peaksAbove120:
                    unit = "Counts";
                    break;
                case Measurement.unknown:
                    unit = "?";
                    break;
                default:
                    break;
            }
            return unit;
        }

        /// <summary>
        /// Maps a Measurement to the time step its samples are stamped with; GetTimeConverter
        /// relies on the only results being sec, min or hour. Values not listed, such as fastdBC,
        /// slowdBC and lceq1s, keep the starting 'sec'. The peak counts and unknown are treated as
        /// per-minute.
        /// </summary>
        public static string ResolutionFromMeasurement(Measurement m)
        {
            string unit = "sec";
            switch (m)
            {
                case Measurement.fastdBA:
                case Measurement.laeq1s:
                case Measurement.slowdBA:
                    unit = "sec";
                    break;
                case Measurement.leq15min:
                case Measurement.leq30min:
                case Measurement.leq1min:
                case Measurement.leq2min:
                case Measurement.leq3min:
                case Measurement.leq4min:
                case Measurement.leq5min:
                case Measurement.leq6min:
                case Measurement.leq7min:
                case Measurement.leq8min:
                case Measurement.leq9min:
                case Measurement.leq10min:
                case Measurement.lceq1min:
                case Measurement.lceq10min:
                case Measurement.lceq15min:
                    unit = "min";
                    break;
                case Measurement.leq60min:
                case Measurement.leq8h:
                case Measurement.leq24h:
                case Measurement.leqall:
                case Measurement.lceq60min:
                    unit = "hour";
                    break;
                case Measurement.LCpeak:
                    unit = "sec";
                    break;
                case Measurement.peaksAbove105:
                case Measurement.peaksAbove110:
                case Measurement.peaksAbove115:
                case Measurement.peaksAbove120:
                    unit = "min";
                    break;
                case Measurement.unknown:
                    unit = "min";
                    break;
                default:
                    break;
            }
            return unit;
        }

        /// <summary>
        /// Gives the length of one sample, which ExpectedMeasurementsCount uses as the step between
        /// samples. leqall is treated as 24 hours, and any value not listed falls back to one
        /// second.
        /// </summary>
        public static TimeSpan TimeSpanFromMeasurement(Measurement m)
        {
            TimeSpan ts = new TimeSpan(0, 0, 1);
            switch (m)
            {
                case Measurement.fastdBA:
                case Measurement.laeq1s:
                case Measurement.slowdBA:
                case Measurement.fastdBC:
                case Measurement.slowdBC:
                    ts = new TimeSpan(0, 0, 1);
                    break;
                case Measurement.leq15min:
                case Measurement.lceq15min:
                    ts = new TimeSpan(0, 15, 0);
                    break;
                case Measurement.leq30min:
                    ts = new TimeSpan(0, 30, 0);
                    break;
                case Measurement.leq1min:
                case Measurement.lceq1min:
                    ts = new TimeSpan(0, 1, 0);
                    break;
                case Measurement.leq2min:
                    ts = new TimeSpan(0, 2, 0);
                    break;
                case Measurement.leq3min:
                    ts = new TimeSpan(0, 3, 0);
                    break;
                case Measurement.leq4min:
                    ts = new TimeSpan(0, 4, 0);
                    break;
                case Measurement.leq5min:
                    ts = new TimeSpan(0, 5, 0);
                    break;
                case Measurement.leq6min:
                    ts = new TimeSpan(0, 6, 0);
                    break;
                case Measurement.leq7min:
                    ts = new TimeSpan(0, 7, 0);
                    break;
                case Measurement.leq8min:
                    ts = new TimeSpan(0, 8, 0);
                    break;
                case Measurement.leq9min:
                    ts = new TimeSpan(0, 9, 0);
                    break;
                case Measurement.leq10min:
                case Measurement.lceq10min:
                    ts = new TimeSpan(0, 10, 0);
                    break;
                case Measurement.leq60min:
                case Measurement.lceq60min:
                    ts = new TimeSpan(1, 0, 0);
                    break;
                case Measurement.leq8h:
                    ts = new TimeSpan(8, 0, 0);
                    break;
                case Measurement.leq24h:
                    ts = new TimeSpan(24, 0, 0);
                    break;
                case Measurement.leqall:
                    ts = new TimeSpan(24, 0, 0);
                    break;
                case Measurement.LCpeak:
                    ts = new TimeSpan(0, 0, 1);
                    break;
                case Measurement.peaksAbove105:
                case Measurement.peaksAbove110:
                case Measurement.peaksAbove115:
                case Measurement.peaksAbove120:
                    ts = new TimeSpan(0, 1, 0);
                    break;
                case Measurement.unknown:
                    ts = new TimeSpan(0, 1, 0);
                    break;
                default:
                    break;
            }
            return ts;
        }

        /// <summary>
        /// Signature shared by the three converters below, so a caller can pick one per Measurement
        /// through GetTimeConverter and apply it to each X value.
        /// </summary>
        public delegate DateTime ToTime(double value, TimeSpan ts);

        public static DateTime ToTimeSecondsResolution(double value, TimeSpan ts)
        {
            // Reads value as an OLE Automation date and passes it to Utility.DateTimeFloor with a
            // one-second step; the minute and hour variants differ only in that step.
            DateTime dt = Utility.DateTimeFloor(DateTime.FromOADate(value), new TimeSpan(0, 0, 1));
            return dt;
        }

        public static DateTime ToTimeMinutesResolution(double value, TimeSpan ts)
        {
            DateTime dt = Utility.DateTimeFloor(DateTime.FromOADate(value), new TimeSpan(0, 1, 0));
            return dt;
        }

        public static DateTime ToTimeHoursResolution(double value, TimeSpan ts)
        {
            DateTime dt = Utility.DateTimeFloor(DateTime.FromOADate(value), new TimeSpan(1, 0, 0));
            return dt;
        }

        /// <summary>
        /// Chooses the converter whose step matches ResolutionFromMeasurement: leq15min gives 'min'
        /// and so ToTimeMinutesResolution, and leq8h gives 'hour'. The seconds converter is the
        /// fallback for any other string.
        /// </summary>
        public static ToTime GetTimeConverter(Measurement m)
        {
            ToTime tt = ToTimeSecondsResolution;
            if (ResolutionFromMeasurement(m) == "sec")
            {
                tt = ToTimeSecondsResolution;
            }
            else if (ResolutionFromMeasurement(m) == "min")
            {
                tt = ToTimeMinutesResolution;
            }
            else if (ResolutionFromMeasurement(m) == "hour")
            {
                tt = ToTimeHoursResolution;
            }

            return tt;
        }

        /// <summary>
        /// Counts samples from start to end inclusive. A 10:00 to 11:00 range of leq15min (900 s
        /// each) gives 3600 / 900 = 4 steps, plus one for the starting sample, so 5. Math.Round
        /// absorbs small floating-point drift in the span before the cast.
        /// </summary>
        public static int ExpectedMeasurementsCount(DateTime startDate, DateTime endDate, Measurement type)
        {
            var sampleLentgh = TimeSpanFromMeasurement(type);
            var totalTime = endDate - startDate;
            int expectedMeasurements = (int)Math.Round(totalTime.TotalSeconds / sampleLentgh.TotalSeconds) + 1;
            return expectedMeasurements;
        }

        /// <summary>
        /// Reads a struct from the first Marshal.SizeOf(T) bytes of data by copying them to
        /// unmanaged memory and marshalling them back; any bytes past that size are ignored. Any
        /// failure, including null data or data shorter than that size, returns new T() instead of
        /// throwing, so callers cannot tell a failed read from a message whose fields are all
        /// default.
        /// </summary>
        public static T DeserializeMsg<T>(byte[] data) where T : struct
        {
            T obj;
            try
            {
                int size = Marshal.SizeOf(typeof(T));
                IntPtr ptr = Marshal.AllocHGlobal(size);
                try
                {
                    int nBytes = data.Length;
                    Marshal.Copy(data, 0, ptr, size);
                    obj = (T)Marshal.PtrToStructure(ptr, typeof(T));
                }
                finally
                {
                    // Freed in finally, so the buffer is released even when the copy or the
                    // marshalling throws.
                    Marshal.FreeHGlobal(ptr);
                }
            }
            catch (Exception)
            {
                obj = new T();
            }
            return obj;
        }

        /// <summary>
        /// Extension method producing the byte layout DeserializeMsg reads back. The struct is
        /// marshalled into an unmanaged buffer of its marshalled size, copied into a new array, and
        /// the buffer is then freed.
        /// </summary>
        public static byte[] SerializeMessage<T>(this T msg) where T : struct
        {
            int size = Marshal.SizeOf(typeof(T));
            byte[] arr = new byte[size];

            IntPtr ptr = Marshal.AllocHGlobal(size);
            Marshal.StructureToPtr(msg, ptr, true);
            Marshal.Copy(ptr, arr, 0, size);
            Marshal.FreeHGlobal(ptr);
            return arr;
        }

        /// <summary>
        /// FileMode.Create overwrites an existing file. Only SerializationException is rewrapped,
        /// keeping just its message; other errors propagate as they are, and the stream is closed
        /// in every case.
        /// </summary>
        public static void SerializeToFile(string path, object obj)
        {
            FileStream fs = new FileStream(path, FileMode.Create);
            BinaryFormatter bf = new BinaryFormatter();
            try
            {
                bf.Serialize(fs, obj);
            }
            catch (System.Runtime.Serialization.SerializationException strEx)
            {
                throw new Exception("Failed to serialize. Reason: " + strEx.Message);
            }
            finally
            {
                fs.Close();
            }
        }

        /// <summary>
        /// Counterpart of SerializeToFile. The file must exist, because FileMode.Open throws before
        /// the try is entered. Type resolution goes through NamespaceRemappingBinder, and a
        /// SerializationException is rewrapped with its message only.
        /// </summary>
        public static object DeserializeFromFile(string path)
        {
            object obj = null;
            FileStream fs = new FileStream(path, FileMode.Open);
            try
            {
                var formatter = new BinaryFormatter();
                formatter.Binder = new NamespaceRemappingBinder();
                obj = formatter.Deserialize(fs);
            }
            catch (System.Runtime.Serialization.SerializationException ex)
            {
                throw new Exception("Failed to deserialize. Reason: " + ex.Message);
            }
            finally
            {
                fs.Close();
            }

            return obj;
        }

        /// <summary>
        /// Extra entropy passed to both Protect and Unprotect. Data protected with one value can
        /// only be unprotected with the same bytes, so changing it makes every stored string fail
        /// to decrypt.
        /// </summary>
        private static readonly byte[] entropy = System.Text.Encoding.Unicode.GetBytes("Salt Is Not A Password");

        /// <summary>
        /// Protects the string with DPAPI for the current Windows user and returns Base64 text;
        /// only the same user account can reverse it with DecryptString. The plain text briefly
        /// exists as an ordinary managed string while it is converted to bytes.
        /// </summary>
        public static string EncryptString(System.Security.SecureString input)
        {
            byte[] encryptedData = System.Security.Cryptography.ProtectedData.Protect(
                System.Text.Encoding.Unicode.GetBytes(ToInsecureString(input)),
                entropy,
                System.Security.Cryptography.DataProtectionScope.CurrentUser);
            return Convert.ToBase64String(encryptedData);
        }

        /// <summary>
        /// Reverses EncryptString. Any failure, such as malformed Base64 or data protected for
        /// another user or with other entropy, yields an empty SecureString instead of an
        /// exception.
        /// </summary>
        public static System.Security.SecureString DecryptString(string encryptedData)
        {
            try
            {
                byte[] decryptedData = System.Security.Cryptography.ProtectedData.Unprotect(
                    Convert.FromBase64String(encryptedData),
                    entropy,
                    System.Security.Cryptography.DataProtectionScope.CurrentUser);
                return ToSecureString(System.Text.Encoding.Unicode.GetString(decryptedData));
            }
            catch
            {
                return new SecureString();
            }
        }

        /// <summary>
        /// The result is made read-only, so callers cannot append to it. A null input throws when
        /// the loop enumerates it.
        /// </summary>
        public static System.Security.SecureString ToSecureString(string input)
        {
            SecureString ret = new System.Security.SecureString();
            foreach (char c in input)
                ret.AppendChar(c);
            ret.MakeReadOnly();
            return ret;
        }

        /// <summary>
        /// Copies the secret out through an unmanaged BSTR, which is zeroed and freed in finally
        /// whether or not the copy succeeds.
        /// </summary>
        public static string ToInsecureString(SecureString input)
        {
            string ret = String.Empty;
            IntPtr ptr = System.Runtime.InteropServices.Marshal.SecureStringToBSTR(input);
            try
            {
                ret = System.Runtime.InteropServices.Marshal.PtrToStringBSTR(ptr);
            }
            finally
            {
                System.Runtime.InteropServices.Marshal.ZeroFreeBSTR(ptr);
            }
            return ret;
        }

        /// <summary>
        /// Get the MAC address of the first network interface
        /// </summary>
        /// <returns>MAC address of the first network interface</returns>
        public static string GetMACAddress()
        {
            // Keeps the physical address of the first interface whose address string is non-empty,
            // as hex digits without separators. Interfaces with no hardware address, such as
            // loopback, are passed over, and an empty result means no interface had one.
            NetworkInterface[] interfaces = NetworkInterface.GetAllNetworkInterfaces();
            var macAddress = string.Empty;
            foreach (NetworkInterface ni in interfaces)
            {
                if (macAddress == string.Empty)
                    macAddress = ni.GetPhysicalAddress().ToString();
            }
            return macAddress;
        }

        /// <summary>
        /// Thins time-ordered chart data to one point per hour, stamped at the top of the hour, and
        /// replaces outX and outY with new arrays; y must be at least as long as x. With samples at
        /// 10:00, 10:15, 10:30, 11:20 and 11:40, 10:00 is kept as is and 10:15 and 10:30 are
        /// skipped. At 11:20 the hour changes, so that sample is kept stamped 11:00, and 11:40 is
        /// skipped.
        /// </summary>
        public static void SelectHoursOnly(double[] x, double[] y, ref double[] outX, ref double[] outY)
        {
            List<double> newX = new List<double>();
            List<double> newY = new List<double>();
            // skip marks that the current hour already has a point. lastHour starts at 0 with skip
            // false, so the first sample is always kept.
            var lastHour = 0;
            var skip = false;

            for (int i = 0; i < x.Length; i++)
            {
                var dt = DateTime.FromOADate(x[i]);
                if (dt.Hour != lastHour)
                    skip = false;
                // A sample exactly on the hour is kept even if another point for that hour was
                // already added.
                if (dt.Minute == 0)
                {
                    var tmp = new DateTime(dt.Year, dt.Month, dt.Day, dt.Hour, 0, 0);
                    newX.Add(tmp.ToOADate());
                    newY.Add(y[i]);
                    skip = true;
                }
                else if (!skip)
                {
                    dt = new DateTime(dt.Year, dt.Month, dt.Day, dt.Hour, 0, 0);
                    newX.Add(dt.ToOADate());
                    newY.Add(y[i]);
                    skip = true;
                }
                else if (dt.Hour == 23 && dt.Minute == 59)
                {
                    newX.Add(dt.ToOADate());
                    newY.Add(y[i]);
                }

                lastHour = dt.Hour;
            }

            outX = newX.ToArray();
            outY = newY.ToArray();
        }
    }
}
