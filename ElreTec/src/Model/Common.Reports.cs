/*
 * The oldest report definitions: a list of ReportGenerator kept in ReportsFile. At start
 * Controller.Reporting.Common loads them, converts each to a periodic report and deletes the file.
 * The converted reports write their PDFs to CommonGeneratedReportsDir.
 */
using ElreTec.Controller;
using System;
using System.Collections.Generic;
using System.IO;

namespace ElreTec.Model
{
    public partial class Common
    {
        public static string ReportsFile
        {
            get { return CommonProgramDir + "reports.bin"; }
        }

        public static List<ReportGenerator> Reports { get; private set; } = new List<ReportGenerator>();

        /// <summary>
        /// Reads ReportsFile; a missing or unreadable file gives an empty list.
        /// </summary>
        public static void LoadReports()
        {
            Reports = new List<ReportGenerator>();
            try
            {
                if (File.Exists(ReportsFile) && Helpers.DeserializeFromFile(ReportsFile) is List<ReportGenerator> list)
                    Reports = list;
            }
            catch (Exception ex) { DebugTools.DebugLog.Log(ex.Message); }
        }

        public static string CommonGeneratedReportsDir
        {
            get { return Folder(Path.Combine(DataDir, "Reports"), ""); }
        }
    }
}
