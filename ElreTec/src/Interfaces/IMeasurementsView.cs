/*
 * Contract for a chart view that has a title and named series. It can check whether a series
 * exists, add one with a colour, and zoom to show everything.
 */
using ElreTec.Controller;
using System.Drawing;

namespace ElreTec.Interfaces {
	interface IMeasurementsView {
		string Title { get; set; }
		bool SeriesExists(string name);
		void AddSeries(string legend, Color lineColor, bool bCreateFirstPoint);
		void ZoomAll();
	}
}
