/*
 * Summarises noise readings in two ways. GetPercentage splits chart points into shares below,
 * between and above two limits. GetHighestAverage slides a fixed-length window across a time range
 * and reports the window with the largest LEQ mean.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms.DataVisualization.Charting;
using Helpers = ElreTec.Controller.Helpers;
using MeasurementCollection = ElreTec.Shared.Measurements.MeasurementCollection;

namespace ElreTec.Controller.Reporting
{
	public class NoiseCalculator
	{
		private int[] _peakLimits = { 105, 110, 115, 120 };
		private int[] _peakCounts = new int[4];

		public NoiseCalculator() {;}
	
		/// <summary>
		/// The bands are half-open: 2, 5 and 3 out of 10 points give 20, 50 and 30. Points with a
		/// NaN value fall in no band. With no points at all, every share is NaN from the float
		/// division.
		/// </summary>
		public float[] GetPercentage(IEnumerable<DataPoint> s, float lower, float upper)
		{
			var percentages = new float[3] { 0, 0, 0 };

			var lessThan = s.Where(x => x.YValues[0] < lower);
			var greaterThan = s.Where(x => x.YValues[0] >= upper);
			var between = s.Where(x => x.YValues[0] >= lower && x.YValues[0] < upper);
			var total = lessThan.Count() + greaterThan.Count() + between.Count();

			percentages[0] = (lessThan.Count() * (100.0f)) / total;
			percentages[1] = (between.Count() * (100.0f)) / total;
			percentages[2] = (greaterThan.Count() * (100.0f)) / total;

			return percentages;
		}

		public static HighestAverage GetHighestAverage(DateTime start, DateTime end, TimeSpan duration, MeasurementCollection measurement)
		{
			var ha = new HighestAverage { Start = DateTime.MinValue, End = DateTime.MinValue, Value = 0 };

			// If we have no data then there is no point continuing
			if (measurement.Xvalues.Length == 0)
				return ha;

			try
			{
				var averages = new Dictionary<DateTime, double>();
				var clock = Helpers.TimeSpanFromMeasurement(measurement.Type);

				// Window starts begin at start and step by the measurement clock while they are
				// at or before end minus duration. For example, 08:00 to 09:00 with a 15 minute duration
				// and a one-minute clock gives starts 08:00 through 08:45.
				for (DateTime current = start; current <= end.Subtract(duration); current = current.Add(clock))
				{
					var leq = new LEQ();

					for (int i=0, length = measurement.Xvalues.Length; i < length; i++)
						{
						var time = DateTime.FromOADate(measurement.Xvalues[i]);
						if (time >= current && time < current.Add(duration))
						{
							leq.NewLAEQ(measurement.Yvalues[i], false);
						}
					}

					leq.CalculateMean();
					var average = leq.Mean;
					averages.Add(current, average);
				}

				// If no window fits, First throws, and the catch returns the default result with
				// MinValue times and 0.
				var max = averages.First(x => x.Value == averages.Max(y => y.Value));
				ha.Value = max.Value;
				ha.Start = max.Key;
				ha.End = ha.Start.Add(duration);
			}
			catch (Exception ex)
			{
				System.Console.WriteLine(ex.Message);
			}

			return ha;
		}

		public class HighestAverage
		{
			public DateTime Start { get; set; }
			public DateTime End { get; set; }
			public Double Value { get; set; }
		}
	}
}
