/*
 * Writes diagnostic lines to both the console and the program log file, and keeps that file from
 * growing without bound. Log prefixes each line with a local timestamp and the caller's file,
 * member and line. HexDump writes raw bytes as spaced hex with no prefix. Both append under one
 * lock. The static constructor runs before the first call to either method. It trims the file so
 * that only the last three earlier program starts remain, then logs a start marker, the version
 * and every data path. Static field initializers run before that constructor body, so the lock and
 * the Files instance already exist when it logs.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;

namespace ElreTec.DebugTools
{
    /// <summary>
    /// Debug log
    /// </summary>
    public static class DebugLog
    {
        /// <summary>
        /// Shared by Log and HexDump. Each append opens and closes the file, so the lock makes sure
        /// two threads of this process never have it open at the same time.
        /// </summary>
        static object fileLock = new object();

        /// <summary>
        /// Supplies the log path for every write. It is asked for the path again on each call
        /// rather than caching it.
        /// </summary>
        static Model.Common.Files _files = new Model.Common.Files();

        /// <summary>
        /// Structure of the debug log, containing line and file that has been called
        /// </summary>
        /// <param name="text"></param>
        /// <param name="file"></param>
        /// <param name="member"></param>
        /// <param name="line"></param>
        public static void Log(string text, 
            [CallerFilePath] string file = "",
            [CallerMemberName] string member = "", 
            [CallerLineNumber] int line = 0) 
        {
            // Local time with four fractional digits of seconds and no UTC offset, so lines
            // written across a clock change may sort out of order.
            var date = DateTimeOffset.Now.ToString("yyyy-MM-dd HH:mm:ss.ffff");
            // The caller-info attributes fill file, member and line at each call site unless the
            // caller passes them. Only the file name of the path is kept, giving "timestamp ->
            // Events.cs_SetConfig(n): text".
            var result = $"{date} -> {Path.GetFileName(file)}_{member}({line}): {text}";
            Console.WriteLine(result);

            lock (fileLock) 
            {
                File.AppendAllText(_files.GetProgramLogFile(), result + "\r\n");
            }
        }

        /// <summary>
        /// Create a log from hex bytes
        /// </summary>
        /// <param name="bytes"></param>
        /// <param name="bytesLength"></param>
        public static void HexDump(byte[] bytes, int bytesLength) 
        {
            // Bytes {0x0A, 0xFF} with length 2 become "0A FF". The length must not run past the
            // end of the array, or BitConverter throws.
            string hexString = BitConverter.ToString(bytes, 0, bytesLength).Replace("-", " ");
            string result = $"{hexString}";
            Console.WriteLine(hexString);

            lock (fileLock) 
            {
                File.AppendAllText(_files.GetProgramLogFile(), result + "\r\n");
            }
        }

        /// <summary>
        /// Setup log file and clear log file at 2 starts
        /// </summary>
        static DebugLog() 
        {
            // Creating an empty file first lets ReadAllLines succeed on the very first run. Close
            // releases the handle that File.Create returns, so later appends can open the file.
            if (!File.Exists(_files.GetProgramLogFile()))
            {
                File.Create(_files.GetProgramLogFile()).Close();
            }

            string[] lines = File.ReadAllLines(_files.GetProgramLogFile());
            int startCounter = 0;
            int found = lines.Length;
            for (int i = lines.Length - 1; i >= 0; i--)
            {
                if (lines[i].Contains("********************************* Starting ElreTec *********************************"))
                {
                    startCounter++;
                    if (startCounter == 3)
                    {
                        found = i;
                        break;
                    }
                }
            }
            // With fewer than three markers, found stays at lines.Length and the file is left
            // untouched.
            if (found < lines.Length)
            {
                string[] remainingLines = new string[lines.Length - found];
                Array.Copy(lines, found, remainingLines, 0, lines.Length - found);
                File.WriteAllLines(_files.GetProgramLogFile(), remainingLines);
            }

            // DebugLog
            DebugLog.Log("********************************* Starting ElreTec *********************************");
            DebugLog.Log("Version: " + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString());

            // Logs each data path once per start, so every run's section records which files it
            // used.
            var files = new Model.Common.Files();
            DebugLog.Log("Paths: " + files.FileDir());
            DebugLog.Log("Paths: " + files.GetAlarmFile());
            DebugLog.Log("Paths: " + files.GetBrokerFile());
            DebugLog.Log("Paths: " + files.GetCloudFile());
            DebugLog.Log("Paths: " + files.GetColumnsFile());
            DebugLog.Log("Paths: " + files.GetFloorPlanFile());
            DebugLog.Log("Paths: " + files.GetFloorPlanImgFile());
            DebugLog.Log("Paths: " + files.GetKnownDevicesFile());
            DebugLog.Log("Paths: " + files.GetPeriodicReportsFile());
            DebugLog.Log("Paths: " + files.GetProgramLogFile());
            DebugLog.Log("Paths: " + files.GetEmailFile());

            DebugLog.Log("Old Path: " + Model.Common.DataDir);
            DebugLog.Log("New Path: " + Model.Common.CommonProgramDir);
        }
    }
}
