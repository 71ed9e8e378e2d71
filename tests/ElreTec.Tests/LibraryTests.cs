/*
 * The library: devices, dates and measurements picked in LibrarySelect load from the measurement
 * database into the chart, which the CSV export writes out as shown. The database is filled
 * through the program's MeasurementDatabase: two devices, two days, per-minute rows 08:00-08:59
 * and per-second rows 08:00:00-08:09:59, at one level per device and day.
 */
using ElreTec.Controller.ExcelSqlite;
using ElreTec.Model;
using ElreTec.Shared.Measurements;
using ElreTec.View;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace ElreTec.Tests
{
    /// <summary>
    /// Fills the measurement database once through Store, then drives the library page of a shown
    /// MainWindow. Open ticks the Hall and Yard boxes, waits until both are selected and Day2 is
    /// offered, toggles the dates in the order given and clicks "Show..."; Shown waits for both
    /// series and reads back the chart's CSV export. The tests check the minute view, the Days view
    /// and the per-second view, with the dates picked in either order. Private fields, the menu's
    /// items and Control.OnClick are reached by reflection, so these names must stay in step with
    /// the view code.
    /// </summary>
    public class LibraryTests
    {
        internal static readonly DateTime Day1 = new DateTime(2024, 3, 4);
        internal static readonly DateTime Day2 = new DateTime(2024, 3, 5);
        /// <summary>
        /// Static, so it is shared by every instance of the class in the process and the database
        /// rows are written only once, not once per test.
        /// </summary>
        private static bool _stored;

        public LibraryTests()
        {
            TestEnvironment.Setup();
            // Setup runs first because Store works through Common.MeasurementDatabase.
            Store();
        }

        /// <summary>
        /// Hall is at 50 dB on day 1 and 60 dB on day 2, Yard at 70 and 80.
        /// </summary>
        internal static void Store()
        {
            if (_stored)
                return;
            _stored = true;
            // As the program's start does.
            Common.MeasurementDatabase.CreateDeviceTable();
            Common.MeasurementDatabase.UpdateDatabase();
            foreach (var dev in new[] { Tuple.Create("Hall", 9101, 50.0), Tuple.Create("Yard", 9102, 70.0) })
            {
                Common.MeasurementDatabase.AddDevice(dev.Item1, dev.Item2);
                var slow = new DeviceMeasurements { Id = dev.Item2.ToString(), Name = dev.Item1 };
                var fast = new DeviceMeasurements { Id = dev.Item2.ToString(), Name = dev.Item1 };
                foreach (var day in new[] { Day1, Day2 })
                {
                    // Day2 adds 10 dB: Hall gives 50 then 60, Yard 70 then 80.
                    double level = dev.Item3 + (day == Day2 ? 10 : 0);
                    // Per-minute rows: 60 values at one-minute steps give 08:00 to 08:59.
                    // Per-second rows below: 600 values at one-second steps give 08:00:00 to
                    // 08:09:59.
                    Fill(slow, new[] { Measurement.fastdBA, Measurement.slowdBA, Measurement.leq1min, Measurement.leq15min, Measurement.leq60min, Measurement.LCpeak }, day, 60, TimeSpan.FromMinutes(1), level);
                    Fill(fast, new[] { Measurement.fastdBA, Measurement.slowdBA, Measurement.laeq1s, Measurement.LCpeak }, day, 600, TimeSpan.FromSeconds(1), level);
                }
                // Each device's collections for both days are stored in one call per table, after
                // the day loop.
                Common.MeasurementDatabase.AddSlowMeasurements(new List<DeviceMeasurements> { slow });
                Common.MeasurementDatabase.AddFastMeasurements(new List<DeviceMeasurements> { fast });
            }
        }

        private static void Fill(DeviceMeasurements d, Measurement[] types, DateTime day, int count, TimeSpan step, double level)
        {
            foreach (var type in types)
            {
                // A new collection is made for each type and day, so a DeviceMeasurements ends up
                // with one collection per type for each of the two days.
                var m = new MeasurementCollection(count) { Type = type };
                for (int i = 0; i < count; i++)
                    m.Add(day.AddHours(8).Add(TimeSpan.FromTicks(step.Ticks * i)).ToOADate(), level);
                d.AddMeasurementCollection(m);
            }
        }

        internal static T Field<T>(object o, string name)
        {
            // Reads a private instance field by its name. GetField returns null for a name that is
            // not found, so the GetValue call then throws.
            return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
        }

        internal static void Click(Control c)
        {
            // OnClick is protected on Control; invoking it raises Click as a user's click would.
            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(c, new object[] { EventArgs.Empty });
        }

        /// <summary>
        /// Opens the library in the main window, ticks the devices and then the dates in the
        /// order given, and presses "Show...".
        /// </summary>
        internal static LibrarySelect Open(MainWindow window, params DateTime[] dates)
        {
            window.Show();
            window.OnMenuClicked(Sidemenu.MenuItems.FileOpenLib, null);
            // The side-menu entry makes the library page the window's current page.
            var library = (LibrarySelect)window.CurrentPage;
            Assert.True(library.IsActive);
            var devices = Field<SelectDevices>(library, "_selectDevices");
            foreach (var box in ShellTests.All(devices).OfType<CheckBox>().Where(c => c.Text == "Hall" || c.Text == "Yard"))
                box.Checked = true;
            var selected = Field<IList>(library, "_selectedMeasurements");
            var dateSelect = Field<DateSelect>(library, "_selectStartDate");
            // Two selected entries and Day2 among the available dates show that both devices' data
            // are loaded. The pump lets the page settle before dates are toggled.
            Assert.True(TestEnvironment.WaitFor(() => selected.Count == 2 && dateSelect.AvailableDates.Contains(Day2)));
            TestEnvironment.Pump(200);
            // Toggling follows the given order, so a test can pick the later day first.
            foreach (var date in dates)
                dateSelect.Toggle(date);
            Click(Field<Button>(library, "btnLoad"));
            return library;
        }

        /// <summary>
        /// The chart's CSV export as (name, time, value) rows, once the chart shows both devices.
        /// </summary>
        internal static List<string[]> Shown(Control library)
        {
            var chart = ShellTests.All(library).OfType<RealTimeData>().Single();
            // One series per ticked device; the extra pump lets the chart finish drawing before it
            // is exported.
            Assert.True(TestEnvironment.WaitFor(() => chart.GetSeriesCount() == 2));
            TestEnvironment.Pump(300);
            var path = Path.Combine(TestEnvironment.Root, "shown.csv");
            chart.SaveAllToCsv(path);
            // Skips the header line and splits each row into name, time and value.
            return File.ReadAllLines(path).Skip(1).Select(l => l.Split(';')).ToList();
        }

        [Fact]
        public void TwoDevicesOverTwoDatesLoadAsTwoSeriesWithTheStoredValuesAndExportAsShown()
        {
            using (var window = new MainWindow())
            {
                var library = Open(window, Day1, Day2);
                var rows = Shown(library);

                // LAeq,1min: 60 rows a day for each device, at its stored level.
                Assert.Equal(240, rows.Count);
                Assert.All(rows.Where(r => r[0] == "Hall" && r[1].StartsWith("2024-03-04")), r => Assert.Equal("50.0", r[2]));
                Assert.All(rows.Where(r => r[0] == "Yard" && r[1].StartsWith("2024-03-05")), r => Assert.Equal("80.0", r[2]));
                // Yard on Day2 has one row for each of the 60 stored minutes, all within the 08:
                // hour.
                Assert.Equal(60, rows.Count(r => r[0] == "Yard" && r[1].StartsWith("2024-03-05 08:")));

                // The selection goes on to the export of the database rows.
                Assert.Contains(Common.SelectedRange.Device.Name, new[] { "Hall", "Yard" });
                var export = Path.Combine(TestEnvironment.Root, "export.csv");
                new ExportData().Export(export);
                // One header line plus one device's 60 minutes on each of the two days.
                Assert.Equal(1 + 120, File.ReadAllLines(export).Length);
                window.Close();
            }
        }

        [Fact]
        public void DaysViewGivesOneValuePerDay()
        {
            using (var window = new MainWindow())
            {
                var library = Open(window, Day1, Day2);
                Shown(library);

                var showAs = ShellTests.All(library).OfType<MenuDropDown>().First(m => m.Title.StartsWith("Show as"));
                // The "Days" entry is found through the dropdown's private _items and each item's
                // Text field; clicking its Label selects it.
                var days = ((IEnumerable)Field<object>(showAs, "_items")).Cast<object>().First(i => (string)i.GetType().GetField("Text").GetValue(i) == "Days");
                Click((Label)days.GetType().GetField("Label").GetValue(days));
                var rows = Shown(library);

                // Each device and day shows a single value, equal to the constant level stored for
                // it.
                Assert.Equal(new[] { "Hall;2024-03-04;50.0", "Hall;2024-03-05;60.0", "Yard;2024-03-04;70.0", "Yard;2024-03-05;80.0" },
                    rows.Select(r => string.Join(";", r)).OrderBy(r => r));
                window.Close();
            }
        }

        [Fact]
        public void DatesPickedInReverseOrderKeepBothDaysData()
        {
            using (var window = new MainWindow())
            {
                var library = Open(window, Day2, Day1);
                Shown(library);

                // LAeq,1s comes from the per-second table, one day after the other.
                ShellTests.All(library).OfType<LaeqSlider>().Single().SetValue(0, true);
                var rows = Shown(library);

                foreach (var name in new[] { "Hall", "Yard" })
                {
                    // 600 per-second rows for each device and day, matching the stored count, so
                    // neither day's data is lost when the later day is picked first.
                    Assert.Equal(600, rows.Count(r => r[0] == name && r[1].StartsWith("2024-03-04")));
                    Assert.Equal(600, rows.Count(r => r[0] == name && r[1].StartsWith("2024-03-05")));
                }
                window.Close();
            }
        }
    }
}
