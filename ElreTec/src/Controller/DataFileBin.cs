/*
 * Imports noise-logger binary files on a worker thread and stores their per-minute readings as
 * device measurement series in the measurement database. For each source file the format is
 * detected from its first bytes, then the file is read in fixed 4096-byte sectors and each sector
 * is decoded into timestamped one-minute readings. Readings whose A-weighted level falls outside
 * 20–131 dB are logged and skipped. The rest are grouped by measurement type into collections
 * keyed by minute-truncated OLE Automation dates. The matching destination name then supplies the
 * device name and id. The parser picks the format in `_logVersion` and the decoders read their
 * record bounds from the shared constants, so a new format needs both a detection branch and a
 * decoder.
 */
using ElreTec.DebugTools;
using ElreTec.Model;
using static ElreTec.Model.Common;
using ElreTec.Shared.Measurements;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;

namespace ElreTec.Controller
{
    /// <summary>
    /// Holds per-import state (`_logVersion`, the rolling-average helper), so one instance should
    /// run one import at a time.
    /// </summary>
    class DataFileBin
    {
        /// <summary>
        /// Returns true as soon as the worker thread has started, before any file is read.
        /// Completion, progress and errors are reported only through `ProgressIndicator`. `path`
        /// and `destPath` are paired by index.
        /// </summary>
        public bool CopyWithLEQ(List<string> path, List<string> destPath)
        {
            bool isReady = false;

            System.Threading.Thread binFileComvertThread = new System.Threading.Thread(delegate () { DecodeLog(path, destPath); });
            binFileComvertThread.Start();

            isReady = true;

            return isReady;
        }


        #region Private

            /// <summary>
            /// Processes the source files in order and pairs each one with the destination name at
            /// the same index. Any exception stops the whole batch, so files after a failing one
            /// are not imported, and it is reported through `ProgressIndicator.HandleError`.
            /// </summary>
            private bool DecodeLog(List<string> srcFiles, List<string> dstBaseNames)
            {
                bool incompled = false;
                BinaryReader reader = null;

                try
                {
                    int currentFile = 0;
                    foreach (string srcFile in srcFiles)
                    {
                        ProgressIndicator.DescribeAction("Processing " + srcFile);
                        // Overall progress before this file, for example 2 of 4 files done gives
                        // 50 percent.
                        ProgressIndicator.HandleProgress(currentFile * 100 / srcFiles.Count);

                        // Clears the rolling-average state so values from the previous file do not
                        // carry into this one.
                        _datafileCommon.ResetLeq();

                        reader = new BinaryReader(File.Open(srcFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite));
                        long fileLength = reader.BaseStream.Length;


                        // The first three bytes decide the format. A first byte of 0 or 255 marks
                        // a header, and anything else is already timestamp data.
                        byte[] headerSectors = reader.ReadBytes(3);
                        if (headerSectors[0] != (byte)UInt16.MinValue && headerSectors[0] != byte.MaxValue)
                        {
                            // Version 1 has no header, so the reader is rewound and the first
                            // sector starts at offset 0. For versions 2 and 3 the three header
                            // bytes stay consumed, and sectors start at offset 3.
                            _logVersion = 1;
                            reader.BaseStream.Seek(0, SeekOrigin.Begin);
                        }
                        else
                        {
                            // The second header byte selects the newer record layout when it
                            // equals 3. Any other value is treated as version 2, which shares the
                            // older decoder with version 1.
                            if (3 == headerSectors[1])
                            {
                                _logVersion = 3;
                            }
                            else
                            {
                                _logVersion = 2;
                            }
                        }

                        

                        byte[] binFile;
                        LEQ leqPlus = new LEQ();
                        DateTime oldTime = DateTime.MinValue;

                        int totalMinutes = (int) fileLength / 11;
                        var laf = new MeasurementCollection(totalMinutes) {Type = Measurement.fastdBA};
                        var las = new MeasurementCollection(totalMinutes) {Type = Measurement.slowdBA};
                        var leq1min = new MeasurementCollection(totalMinutes) {Type = Measurement.leq1min};
                        var leq15 = new MeasurementCollection(totalMinutes) { Type = Measurement.leq15min };
                        var leq60 = new MeasurementCollection(totalMinutes) { Type = Measurement.leq60min };
                        var lcpeak = new MeasurementCollection(totalMinutes) { Type = Measurement.LCpeak };
                        var lcf = new MeasurementCollection(totalMinutes) { Type = Measurement.fastdBC };
                        var lcs = new MeasurementCollection(totalMinutes) { Type = Measurement.slowdBC };
                        var lceq1min = new MeasurementCollection(totalMinutes) { Type = Measurement.lceq1min };
                        var lceq15 = new MeasurementCollection(totalMinutes) { Type = Measurement.lceq15min };
                        var lceq60 = new MeasurementCollection(totalMinutes) { Type = Measurement.lceq60min };
                        var peaksAbove105 = new MeasurementCollection(totalMinutes) { Type = Measurement.peaksAbove105 };
                        var peaksAbove110 = new MeasurementCollection(totalMinutes) { Type = Measurement.peaksAbove110 };
                        var peaksAbove115 = new MeasurementCollection(totalMinutes) { Type = Measurement.peaksAbove115 };
                        var peaksAbove120 = new MeasurementCollection(totalMinutes) { Type = Measurement.peaksAbove120 };
                        var dosi_TWA = new MeasurementCollection(totalMinutes) { Type = Measurement.dosi_twa };
                        var dosi_Dose = new MeasurementCollection(totalMinutes) { Type = Measurement.dosi_dose };
                        // Only the older-format branch fills this series. Likewise, the LCeq 15/60
                        // and dose series are filled only by version 3 logs, so for a given file
                        // some collections stay empty.
                        var loud_LAEQ1S = new MeasurementCollection(totalMinutes) { Type = Measurement.laeq1s };

                        int progressCounter = 0;
                        // Reads whole sectors until a short read. A trailing partial sector at the
                        // end of the file is ignored.
                        do
                        {
                            binFile = reader.ReadBytes(LogSectorLength);

                            if (binFile == null || binFile.Length != LogSectorLength)
                                break;
                            if (_logVersion == 3)
                            {
                                var values = DecodeSector_v3(binFile);
                                // Sectors that decode to two or fewer readings are discarded
                                // entirely, including blank sectors, which decode to none.
                                if (values.Count > 2)
                                {
                                    TimeSpan timeDiff = values[1].Time - values[0].Time;
                                    foreach (LogMeasurement_v3 value in values)
                                    {
                                        // Range check on LAFmax. A value such as 0 or 150 dB is
                                        // logged as a decode failure and the whole minute is
                                        // dropped from every series.
                                        if (value.LAFmax > 20 && value.LAFmax < 131)
                                        {
                                            // Seconds are dropped so all series share one key per
                                            // minute. The key is an OLE Automation date, a double
                                            // of days.
                                            double date = new DateTime(value.Time.Year, value.Time.Month, value.Time.Day, value.Time.Hour, value.Time.Minute, 0).ToOADate();
                                            laf.Add(date, value.LAFmax);
                                            las.Add(date, value.LASmax);
                                            leq1min.Add(date, value.LAeq1min);
                                            leq15.Add(date, value.LAeq15min);
                                            leq60.Add(date, value.LAeq60min);
                                            lcpeak.Add(date, value.LCpeak);
                                            lcf.Add(date, value.LCFmax);
                                            lcs.Add(date, value.LCSmax);
                                            lceq1min.Add(date, value.LCeq1min);
                                            lceq15.Add(date, value.LCeq15min);
                                            lceq60.Add(date, value.LCeq60min);
                                            peaksAbove105.Add(date, value.PeakCounters[0]);
                                            peaksAbove110.Add(date, value.PeakCounters[1]);
                                            peaksAbove115.Add(date, value.PeakCounters[2]);
                                            peaksAbove120.Add(date, value.PeakCounters[3]);
                                            dosi_TWA.Add(date, value.Dosi_TWA);
                                            dosi_Dose.Add(date, value.Dosi_Dose);
                                        }
                                        else
                                        {
                                            DebugLog.Log("DecodeFail" + value.LAFmax + " - " + new DateTime(value.Time.Year, value.Time.Month, value.Time.Day, value.Time.Hour, value.Time.Minute, 0));
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Versions 1 and 2 share one decoder, and the sector header tells
                                // it which optional fields are present. The acceptance check below
                                // uses LAeq instead of LAFmax.
                                var values = DecodeSector(binFile);
                                if (values.Count > 2)
                                {
                                    TimeSpan timeDiff = values[1].Time - values[0].Time;
                                    foreach (LogMeasurement value in values)
                                    {
                                        if (value.LAeq > 20 && value.LAeq < 131)
                                        {
                                            double date = new DateTime(value.Time.Year, value.Time.Month, value.Time.Day, value.Time.Hour, value.Time.Minute, 0).ToOADate();
                                            laf.Add(date, value.LAF);
                                            // Every accepted older-format minute stores the fixed
                                            // value 21 in this series.
                                            loud_LAEQ1S.Add(date, 21);
                                            las.Add(date, value.LAS);
                                            lcpeak.Add(date, value.LCpeak);
                                            leq1min.Add(date, value.LAeq);
                                            leq15.Add(date, value.LEQ15);
                                            leq60.Add(date, value.LEQ60);
                                            peaksAbove105.Add(date, value.PeakCounters[0]);
                                            peaksAbove110.Add(date, value.PeakCounters[1]);
                                            peaksAbove115.Add(date, value.PeakCounters[2]);
                                            peaksAbove120.Add(date, value.PeakCounters[3]);
                                            lcf.Add(date, value.LCF);
                                            lcs.Add(date, value.LCS);
                                            lceq1min.Add(date, value.LCeq);
                                        }
                                        else
                                        {
                                            DebugLog.Log("DecodeFail" + value.LAeq + " - " + new DateTime(value.Time.Year, value.Time.Month, value.Time.Day, value.Time.Hour, value.Time.Minute, 0));
                                        }
                                    }
                                }

                                // Post-increment means progress is refreshed on every 22nd sector,
                                // from the stream position. Version 3 files do not update progress
                                // here.
                                if (progressCounter++ > 20)
                                {
                                    progressCounter = 0;
                                    ProgressIndicator.HandleProgress((int)((reader.BaseStream.Position) * 100 / reader.BaseStream.Length));
                                }

                            }
                        } while (binFile != null && binFile.Length == LogSectorLength);
                        reader.Close();


                        // The order of adding only sets the order of the list passed to the
                        // database. Each collection carries its own `Type`.
                        DeviceMeasurements deviceMeasurements = new DeviceMeasurements();
                        deviceMeasurements.Measurements.Add(laf);
                        deviceMeasurements.Measurements.Add(loud_LAEQ1S);
                        deviceMeasurements.Measurements.Add(las);
                        deviceMeasurements.Measurements.Add(lcpeak);
                        deviceMeasurements.Measurements.Add(leq1min);
                        deviceMeasurements.Measurements.Add(leq15);
                        deviceMeasurements.Measurements.Add(leq60);
                        deviceMeasurements.Measurements.Add(peaksAbove105);
                        deviceMeasurements.Measurements.Add(peaksAbove110);
                        deviceMeasurements.Measurements.Add(peaksAbove115);
                        deviceMeasurements.Measurements.Add(peaksAbove120);
                        deviceMeasurements.Measurements.Add(lcf);
                        deviceMeasurements.Measurements.Add(lcs);
                        deviceMeasurements.Measurements.Add(lceq1min);
                        deviceMeasurements.Measurements.Add(lceq15);
                        deviceMeasurements.Measurements.Add(lceq60);
                        deviceMeasurements.Measurements.Add(dosi_TWA);
                        deviceMeasurements.Measurements.Add(dosi_Dose);

                        // `dstBaseNames` must have at least as many entries as `srcFiles`, or
                        // indexing throws and ends the batch.
                        AddMeasurementsToDatabase(dstBaseNames[currentFile], deviceMeasurements);

                        currentFile++;
                    }

                    ProgressIndicator.HandleProgress(100);
                }
                catch (Exception e)
                {
                    if (reader != null) reader.Close();
                    ProgressIndicator.HandleError(e.Message);
                }

                if (incompled)
                {
                    ProgressIndicator.HandleInfo("File was imported, but problems where found in the file");
                }

                return incompled;
            }


            /// <summary>
            /// Derives the device from the destination file name. With an underscore, the text
            /// after the last one must be an integer id and the rest is the name. For example
            /// `Hall_B_42` gives id 42 and name `Hall_B`. A non-numeric suffix makes `int.Parse`
            /// throw, which ends the import in `DecodeLog`.
            /// </summary>
            private void AddMeasurementsToDatabase(string destBase, DeviceMeasurements deviceMeasurements)
            {
                var fileName = Path.GetFileNameWithoutExtension(destBase);
                var splittedFileName = fileName.Split('_');
                var deviceId = 0;

                if (splittedFileName.Length >= 2)
                {
                    deviceId = int.Parse(splittedFileName[splittedFileName.Length - 1]);
                    string deviceName;

                    if (splittedFileName.Length > 2)
                    {
                        // Rejoins every part but the last, so underscores inside the device name
                        // survive.
                        deviceName = String.Join(
                            "_",
                            splittedFileName.Take(splittedFileName.Length - 1)
                        );
                    }
                    else
                    {
                        deviceName = splittedFileName[0];
                    }
                        

                    // The device is registered under the parsed id only once. Later imports with
                    // the same id reuse it, whatever name they carry.
                    if (!MeasurementDatabase.DeviceExists(deviceId))
                    {
                        MeasurementDatabase.AddDevice(deviceName, deviceId);
                    }

                    deviceMeasurements.Name = deviceName;
                    deviceMeasurements.Id = deviceId.ToString();
                    MeasurementDatabase.AddSlowMeasurements(new List<DeviceMeasurements>() {deviceMeasurements});
                }
                else
                {
                    // Without an underscore the device is looked up by name. On a hit `deviceId`
                    // holds whatever the lookup wrote through `ref`.
                    if (!MeasurementDatabase.DeviceExists(fileName, ref deviceId))
                    {
                        // Unknown names get a random non-negative id from `Random.Next`. Nothing
                        // here checks it against existing ids.
                        Random rand = new Random();
                        deviceId = rand.Next();
                        MeasurementDatabase.AddDevice(fileName, deviceId);
                    }

                    deviceMeasurements.Name = fileName;
                    deviceMeasurements.Id = deviceId.ToString();
                    MeasurementDatabase.AddSlowMeasurements(new List<DeviceMeasurements>() {deviceMeasurements});
                }
            }

            /// <summary>
            /// Decodes one version 1/2 sector. The layout is a five-byte timestamp, a 16-bit flags
            /// word at offset 6, then fixed-size records from offset 8. Each record is one minute
            /// after the previous one. Levels are unsigned little-endian 16-bit tenths of a dB, so
            /// a raw 653 becomes 65.3.
            /// </summary>
            private List<LogMeasurement> DecodeSector(byte[] sector)
            {
                List<LogMeasurement> results = new List<LogMeasurement>();

                try
                {
                    // A first byte of 0 or 255 marks an unwritten sector, which yields no
                    // readings.
                    if (sector[0] == byte.MinValue || sector[0] == byte.MaxValue)
                    {
                        return results;
                    }

                    // The low 12 bits are split off from the top four bits. The top four bits pick
                    // which optional C-weighted fields follow in every record of this sector.
                    ushort yummy = BitConverter.ToUInt16(sector, 6);
                    int peakCountWord = yummy & 0x0FFF; 
                    int counterVersion = (yummy >> 12) & 0x000F;

                    // Year is stored as an offset from 2000. An impossible date throws, and the
                    // sector then yields nothing.
                    DateTime dateTime = new DateTime(2000 + sector[0], sector[1], sector[2], sector[3], sector[4], 0);

                    // The record size depends on `counterVersion`: 16 bytes for 0, 20 with LCF/LCS
                    // for 1, and 22 with LCeq as well for 2. Records may start only below
                    // `LogSectionLength`.
                    for (int i = 8; i < LogSectionLength; )
                    {
                        LogMeasurement measurement = new LogMeasurement();
                        measurement.Time = dateTime;
                        measurement.LAF = (BitConverter.ToUInt16(sector, i) / 10.0f);
                        // A raw LAF of 0 or above 2000 (200.0 dB) marks the end of valid records
                        // in this sector.
                        if (measurement.LAF == 0 || measurement.LAF > 200)
                        {
                            break;
                        }
                        i += 2;
                        measurement.LAeq = (BitConverter.ToUInt16(sector, i) / 10.0f);
                        i += 2;
                        measurement.LAS = (BitConverter.ToUInt16(sector, i) / 10.0f);
                        i += 2;
                        measurement.LCpeak = (BitConverter.ToUInt16(sector, i) / 10.0f);
                        i += 2;
                        measurement.LEQ15 = (BitConverter.ToUInt16(sector, i) / 10.0f);
                        i += 2;
                        measurement.LEQ60 = (BitConverter.ToUInt16(sector, i) / 10.0f);
                        i += 2;
                        // The four peak counters are single bytes, so each holds 0–255.
                        measurement.PeakCounters[0] = sector[i];
                        i += 1;
                        measurement.PeakCounters[1] = sector[i];
                        i += 1;
                        measurement.PeakCounters[2] = sector[i];
                        i += 1;
                        measurement.PeakCounters[3] = sector[i];
                        i += 1;

                        if (counterVersion == 1 || counterVersion == 2)
                        {
                            measurement.LCF = (BitConverter.ToUInt16(sector, i) / 10.0f);
                            i += 2;
                            measurement.LCS = (BitConverter.ToUInt16(sector, i) / 10.0f);
                            i += 2;
                        }

                        if (counterVersion == 2)
                        {
                            measurement.LCeq = (BitConverter.ToUInt16(sector, i) / 10.0f);
                            i += 2;
                        }

                        // Time advances even if a later record fails, so each record's minute
                        // depends only on its position in the sector.
                        dateTime = dateTime.AddMinutes(1);

                        results.Add(measurement);
                    }

                }
                catch (Exception e)
                {
                    // Exceptions are swallowed, and the readings decoded before the failure are
                    // still returned.
                    DebugLog.Log("DecodeSector: " + e.Message);
                }

                return results;
            }

            /// <summary>
            /// Decodes one version 3 sector. Records start at offset 6 and are 29 bytes each:
            /// eleven 16-bit levels, four counter bytes, a 16-bit TWA and a one-byte dose. A sector
            /// therefore holds at most 140 records, from offsets 6 through 4037.
            /// </summary>
            private List<LogMeasurement_v3> DecodeSector_v3(byte[] sector)
            {
                List<LogMeasurement_v3> results = new List<LogMeasurement_v3>();

                try
                {
                    if (sector[0] == byte.MinValue || sector[0] == byte.MaxValue)
                    {
                        return results;
                    }

                    DateTime dateTime = new DateTime(2000 + sector[0], sector[1], sector[2], sector[3], sector[4], 0);

                    for (int i = 6; i < LogSectionLength_v3; )
                    {
                        // The first word (LAFmax) is checked before a record is built. 0 or above
                        // 200.0 dB ends the sector.
                        if (BitConverter.ToUInt16(sector, i) / 10.0f == 0 || BitConverter.ToUInt16(sector, i) / 10.0f > 200)
                        {
                            break;
                        }
                        LogMeasurement_v3 measurement = new LogMeasurement_v3();
                        measurement.Time = dateTime;
                        measurement.LAFmax = (BitConverter.ToUInt16(sector, i) / 10.0f);
                        i += 2;
                        measurement.LASmax = (BitConverter.ToUInt16(sector, i) / 10.0f);
                        i += 2;
                        measurement.LAeq1min = (BitConverter.ToUInt16(sector, i) / 10.0f);
                        i += 2;
                        measurement.LAeq15min = (BitConverter.ToUInt16(sector, i) / 10.0f);
                        i += 2;
                        measurement.LAeq60min = (BitConverter.ToUInt16(sector, i) / 10.0f);
                        i += 2;
                        measurement.LCpeak = (BitConverter.ToUInt16(sector, i) / 10.0f);
                        i += 2;
                        measurement.LCFmax = (BitConverter.ToUInt16(sector, i) / 10.0f);
                        i += 2;
                        measurement.LCSmax = (BitConverter.ToUInt16(sector, i) / 10.0f);
                        i += 2;
                        measurement.LCeq1min = (BitConverter.ToUInt16(sector, i) / 10.0f);
                        i += 2;
                        measurement.LCeq15min = (BitConverter.ToUInt16(sector, i) / 10.0f);
                        i += 2;
                        measurement.LCeq60min = (BitConverter.ToUInt16(sector, i) / 10.0f);
                        i += 2;
                        measurement.PeakCounters[0] = sector[i];
                        i += 1;
                        measurement.PeakCounters[1] = sector[i];
                        i += 1;
                        measurement.PeakCounters[2] = sector[i];
                        i += 1;
                        measurement.PeakCounters[3] = sector[i];
                        i += 1;
                        measurement.Dosi_TWA = (BitConverter.ToUInt16(sector, i) / 10.0f);
                        i += 2;
                        // Dose is stored as a raw byte and is not scaled by 10 like the other
                        // fields.
                        measurement.Dosi_Dose = (sector[i]);
                        i += 1;

                        dateTime = dateTime.AddMinutes(1);

                        results.Add(measurement);
                    }

                }
                catch (Exception e)
                {
                    DebugLog.Log("DecodeSector v3: " + e.Message);
                }

                return results;
            }
        #endregion

        #region Private variables

            /// <summary>
            /// The file is read in units of 4096 bytes. The two section lengths are the exclusive
            /// upper bounds for record start offsets in the older and version 3 layouts.
            /// </summary>
            private const int LogSectorLength = 4096;
            private const int LogSectionLength = 4088;
            private const int LogSectionLength_v3 = 4066;

            /// <summary>
            /// Only its rolling state is reset per file here.
            /// </summary>
            private readonly DataFileCommon _datafileCommon = new DataFileCommon();
            /// <summary>
            /// Set by the header check for each file, and read for every sector of that file.
            /// </summary>
            private byte _logVersion;

        #endregion


    }
}
