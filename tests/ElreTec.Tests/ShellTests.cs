/*
 * The program's start: the main window with its header and side menu, menu clicks reaching the
 * window, the known-device list kept on disk, and the program log.
 */
using ElreTec.DebugTools;
using ElreTec.Model;
using ElreTec.Shared;
using ElreTec.View;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace ElreTec.Tests
{
    /// <summary>
    /// Each test starts with Setup, which drops the handlers that windows, alarm monitors and MQTT
    /// links of earlier tests left on the program's static events.
    /// </summary>
    public class ShellTests
    {
        public ShellTests()
        {
            TestEnvironment.Setup();
        }

        /// <summary>
        /// Walks every control below c, depth first, giving each control before its children; c
        /// itself is not given. SettingsTests.Find searches through this walk too.
        /// </summary>
        internal static IEnumerable<Control> All(Control c)
        {
            foreach (Control k in c.Controls)
            {
                yield return k;
                foreach (var d in All(k))
                    yield return d;
            }
        }

        [Fact]
        public void MainWindowHasHeaderAndMenuAndAMenuClickShowsItsPage()
        {
            using (var window = new MainWindow())
            {
                window.Show();
                Assert.Single(All(window).OfType<Header>());
                var menu = All(window).OfType<SidemenuBasic>().Single();
                Assert.True(menu.Visible);

                // A click on "My devices" in the SETUP section goes through the side menu to the window.
                var item = All(menu).OfType<Label>().First(l => l.Text == "My devices");
                // OnClick is protected, so it is called through reflection. It raises Click as a
                // user's click would, with no mouse or focus needed.
                typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(item, new object[] { EventArgs.Empty });

                Assert.IsType<MyDevices>(window.CurrentPage);
                Assert.True(window.CurrentPage.Visible);
                window.Close();
            }
        }

        [Fact]
        public void KnownDevicesSurviveAReloadAndRaiseTheirEvents()
        {
            var added = new List<string>();
            var removed = new List<string>();
            Common.KnownDeviceEvent onAdded = d => added.Add(d.UniqueId);
            Common.KnownDeviceEvent onRemoved = d => removed.Add(d.UniqueId);
            Common.OnKnownDeviceAdded += onAdded;
            Common.OnKnownDeviceRemoved += onRemoved;
            try
            {
                // Adding 4712 and removing it again raises one added event and one removed event.
                Common.AddKnownDevice(new KnownDevice { Name = "Hall", UniqueId = "4711", AlarmThreshold = 80 });
                Common.AddKnownDevice(new KnownDevice { Name = "Yard", UniqueId = "4712" });
                Common.RemoveKnownDevice("4712");

                // The list is read back from disk. The assertions below show that this reload
                // raises no further added events, since added holds exactly the two ids.
                Common.LoadKnownDevices();

                Assert.Equal(new[] { "4711", "4712" }, added);
                Assert.Equal(new[] { "4712" }, removed);
                // The alarm threshold of 4711 survives the reload.
                Assert.Equal(80, Common.DeviceFromUniqueId("4711").AlarmThreshold);
                Assert.Null(Common.DeviceFromUniqueId("4712"));
            }
            finally
            {
                Common.OnKnownDeviceAdded -= onAdded;
                Common.OnKnownDeviceRemoved -= onRemoved;
                // The data folders are shared by all tests of the run, so 4711 is removed here and
                // is not carried into later tests.
                Common.RemoveKnownDevice("4711");
            }
        }

        /// <summary>
        /// A saved file is read back only with the program's own types in it: an exported device
        /// list loads, a file holding any other object is unreadable.
        /// </summary>
        [Fact]
        public void ASavedFileIsReadOnlyWithTheProgramsOwnTypes()
        {
            string devices = Path.Combine(Common.CommonProgramDir, "exported.bin");
            string foreign = Path.Combine(Common.CommonProgramDir, "foreign.bin");
            var device = new KnownDevice { Name = "Hall", UniqueId = "4711" };
            device.FwVersions.Add(new Shared.Structures.DeviceVersion { Name = "Main", Major = 2 });
            Common.SaveDeviceList(devices, new List<KnownDevice> { device });
            // The foreign file holds a Hashtable, which is not one of the program's own types.
            Controller.Helpers.SerializeToFile(foreign, new System.Collections.Hashtable { { "Name", "Hall" } });

            var read = (List<KnownDevice>)Controller.Helpers.DeserializeFromFile(devices);
            // The nested DeviceVersion list comes back with its values intact.
            Assert.Equal(2, read.Single().FwVersions.Single().Major);
            // Assert.Throws matches the exact type, so the read must throw Exception itself and
            // not a subclass.
            Assert.Throws<Exception>(() => Controller.Helpers.DeserializeFromFile(foreign));
        }

        [Fact]
        public void DebugLogWritesToTheProgramLogFile()
        {
            // Guid.Empty keeps the marker the same on every run.
            DebugLog.Log("marker " + Guid.Empty);
            string log = File.ReadAllText(new Common.Files().GetProgramLogFile());
            Assert.Contains("Starting ElreTec", log);
            // The log line carries the caller's file name and member name joined by an underscore,
            // as this assertion expects.
            Assert.Contains("ShellTests.cs_DebugLogWritesToTheProgramLogFile", log);
        }
    }
}
