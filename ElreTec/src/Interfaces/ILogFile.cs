/*
 * Contract for reading a log file: test whether a path holds a valid log, and list its
 * measurements using the given culture.
 */
using ElreTec.Controller;
using System.Collections.Generic;
using System.Globalization;

namespace ElreTec.Interfaces {
	interface ILogFile {
		bool IsValidLog(string path);
		List<LoggedMeasurement> AvailableMeasurements(string path, CultureInfo culture);
	}
}
