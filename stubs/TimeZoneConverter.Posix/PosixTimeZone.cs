/*
 * Stand-in for the TimeZoneConverter.Posix library, written from this project's caller (View/TimeConfig.cs
 * and Common.GetLocalPosixTimeZone): the one member they call. The POSIX TZ rule string of an IANA zone
 * is the footer of the zone's compiled tzdata file (TZif version 2 or later): the text between the two
 * last newlines of /usr/share/zoneinfo/<zone> (or of $TZDIR/<zone>), e.g. "CET-1CEST,M3.5.0,M10.5.0/3"
 * for Europe/Berlin.
 */
using System;
using System.IO;
using System.Text;

namespace TimeZoneConverter.Posix
{
    public static class PosixTimeZone
    {
        /// <summary>
        /// The POSIX TZ string of the IANA zone; InvalidTimeZoneException when the system's tzdata
        /// has no such zone or no footer for it.
        /// </summary>
        public static string FromIanaTimeZoneName(string tzName)
        {
            string dir = Environment.GetEnvironmentVariable("TZDIR");
            string path = Path.Combine(string.IsNullOrEmpty(dir) ? "/usr/share/zoneinfo" : dir, tzName ?? "");
            byte[] data = File.Exists(path) ? File.ReadAllBytes(path) : new byte[0];
            // Header: "TZif", then the version, '2' or later for files that carry a footer.
            if (data.Length < 6 || Encoding.ASCII.GetString(data, 0, 4) != "TZif" || data[4] < '2' || data[data.Length - 1] != '\n')
                throw new InvalidTimeZoneException("No POSIX rule for time zone " + tzName);
            // The footer holds no newline; the byte before its opening newline ends the binary data.
            int start = Array.LastIndexOf(data, (byte)'\n', data.Length - 2) + 1;
            return Encoding.ASCII.GetString(data, start, data.Length - 1 - start);
        }
    }
}
