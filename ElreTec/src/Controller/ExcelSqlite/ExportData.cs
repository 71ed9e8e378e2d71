/*
 * Writes the measurement table of the device in the currently selected range to a CSV file at the
 * given path. MeasurementDatabase does the work, keyed by the device's UniqueId.
 */
using System;
using System.Data.SQLite;
using ElreTec.Controller.Database;
using ElreTec.Model;
using ElreTec.Model.CloudV2;
using ElreTec.Shared.Devices;

using System.Drawing.Printing;
using System.Drawing.Imaging;
using System.Windows.Forms;







namespace ElreTec.Controller.ExcelSqlite
{
	class ExportData
	{
		public void Export(String path)
		{

			KnownLibraryDevice device = Model.Common.SelectedRange.Device;
			Model.Common.MeasurementDatabase.ExportTableToCSV(device.UniqueId, path);
		}
	}
	

}
