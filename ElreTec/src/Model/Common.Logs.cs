/*
 * The meter's log records as the importers decode them, the header of the per-day one-minute CSV
 * files the importers write, and where a library device keeps the file of a given day: a device
 * folder holds <name>-yyyy-MM-dd.csv with one row a minute and, for high-resolution logs,
 * <name>-full-yyyy-MM-dd.csv with one row a second.
 */
using ElreTec.Controller;
using ElreTec.Shared;
using ElreTec.Shared.Measurements;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace ElreTec.Model
{
    partial class Common
    {
        /// <summary>
        /// One minute of a version 1 or 2 log (and of a reduced high-resolution CSV log).
        /// </summary>
        public class LogMeasurement
        {
            public DateTime Time;
            public float LAF, LAeq, LAS, LCpeak, LEQ15, LEQ60, LCF, LCS, LCeq, LCEQ15, LCEQ60;
            public int[] PeakCounters = new int[4];
        }

        /// <summary>
        /// One minute of a version 3 log, which also carries the dosimeter figures.
        /// </summary>
        public class LogMeasurement_v3
        {
            public DateTime Time;
            public float LAFmax, LASmax, LAeq1min, LAeq15min, LAeq60min, LCpeak, LCFmax, LCSmax, LCeq1min, LCeq15min, LCeq60min;
            public float Dosi_TWA, Dosi_Dose;
            public int[] PeakCounters = new int[4];
        }

        /// <summary>
        /// Header of the one-minute files, in the column order DataFileCommon writes.
        /// </summary>
        public const string LogHeaderSlow = "Date;Time;Milliseconds;LAFmax;LAeq1min;LASmax;LCpeak;LAeq15min;LAeq60min;"
            + "LCpeak above 105dB count;LCpeak above 110dB count;LCpeak above 115dB count;LCpeak above 120dB count;LCeq1min";

        private static readonly string[] _librarySubdirs = { "USB", "Internal", "PC", "Wireless" };

        /// <summary>
        /// The one-minute file of that day in the library folder named after the device, "" when
        /// there is none.
        /// </summary>
        public static string PathFromDevice(KnownDevice device, DateTime date)
        {
            foreach (var sub in _librarySubdirs)
            {
                string path = PathFromDevice(Path.Combine(DataDir + sub, device.Name), date, new List<Measurement> { Measurement.leq1min });
                if (path != "")
                    return path;
            }
            return "";
        }

        /// <summary>
        /// The file of that day that holds these measurements: the one-second file when one of
        /// them is finer than a minute and that file exists, else the one-minute file; "" when
        /// neither exists.
        /// </summary>
        public static string PathFromDevice(string libraryPath, DateTime date, List<Measurement> types)
        {
            string name = Path.GetFileName(libraryPath);
            string full = Path.Combine(libraryPath, string.Format("{0}-full-{1:yyyy-MM-dd}.csv", name, date));
            if (types.Any(t => Helpers.TimeSpanFromMeasurement(t) < TimeSpan.FromMinutes(1)) && File.Exists(full))
                return full;
            string minute = Path.Combine(libraryPath, string.Format("{0}-{1:yyyy-MM-dd}.csv", name, date));
            return File.Exists(minute) ? minute : "";
        }

        /// <summary>
        /// The peak counters are in the one-minute file.
        /// </summary>
        public static string PathFromDeviceForLCpeak(string libraryPath, DateTime date)
        {
            return PathFromDevice(libraryPath, date, new List<Measurement> { Measurement.leq1min });
        }
    }
}
