/*
 * Numbers report section kinds with the same values as the Controller enum, but has no Dosimeter
 * (6).
 */
namespace ElreTec.Model.Reporting {
	public enum SectionType {
		DeviceSummary = 0,
		LineChart = 1,
		DayColumns = 2,
		HourColumns = 3,
		Lden = 4,
		DailyLineChart = 5
	}
}
