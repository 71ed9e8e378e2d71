/*
 * Numbers each kind of report section with explicit values, so a stored tag keeps its meaning.
 */
using ElreTec.Model.Reporting;

namespace ElreTec.Controller.Reporting {
	/// <summary>One section's type tag.</summary>
	public enum SectionType {
		DeviceSummary = 0,
		LineChart = 1,
		DayColumns = 2,
		HourColumns = 3,
		Lden = 4,
		DailyLineChart = 5,
		Dosimeter = 6
	}
}
