/*
 * The device settings page and the presets page, on the main window as the program builds it,
 * with the simulated meter reporting a noise model (AlnoTor320): a day threshold set on the noise
 * tab is written, held by the meter and read back; the display byte carries the entry and the
 * lock flag both ways; the settings exported as config.bin are read back by the presets page as
 * they were exported, and the preset then lands in the meter.
 */
using ElreTec.Controller.UsbProtocol;
using ElreTec.Model;
using ElreTec.Shared.Structures;
using ElreTec.View;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using UsbLibrary;
using Xunit;

namespace ElreTec.Tests
{
    /// <summary>
    /// One main window for the class, shown with the simulated meter; by default it is a noise
    /// model, so the settings page opens on the noise tab.
    /// </summary>
    public class SettingsWindow : IDisposable
    {
        public readonly MainWindow Window;

        public SettingsWindow() : this(MountingVariant.AlnoTor320)
        {
        }

        protected SettingsWindow(MountingVariant variant)
        {
            TestEnvironment.Setup();
            Common.MeasurementDatabase.CreateDeviceTable();
            SimulatedMeter.Variant = (int)variant;
            Environment.SetEnvironmentVariable("ELRETEC_SIMULATED_METER", "1");
            Window = new MainWindow();
            Environment.SetEnvironmentVariable("ELRETEC_SIMULATED_METER", null);
            // The model is read when the meter is found, the calibration last; the views read
            // their tabs meanwhile. The tests start when all of that is over.
            bool modelRead = false;
            LevelMeter.dMicrophoneConfiguration onCalibration = (value, time, id) => modelRead = true;
            LevelMeter.OnMicrophoneConfiguration += onCalibration;
            Window.Show();
            Assert.True(TestEnvironment.WaitFor(() => modelRead));
            LevelMeter.OnMicrophoneConfiguration -= onCalibration;
            TestEnvironment.Pump(500);
            Assert.Equal(variant, LevelMeter.CurrentVariant);
        }

        public void Dispose()
        {
            TestEnvironment.Unplug(LibraryTests.Field<USBProtocol>(Window, "_usb"));
            Window.Close();
            SimulatedMeter.Variant = 1;
        }
    }

    public class SettingsTests : IClassFixture<SettingsWindow>
    {
        private readonly MainWindow _window;

        public SettingsTests(SettingsWindow fixture)
        {
            _window = fixture.Window;
        }

        private static T Find<T>(Control parent, Func<T, bool> match = null) where T : Control
        {
            return ShellTests.All(parent).OfType<T>().Single(c => match == null || match(c));
        }

        private static void Click(Control c)
        {
            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(c, new object[] { EventArgs.Empty });
        }

        /// <summary>
        /// Clicks a Configure button and waits until the write it starts reports 100 %; a
        /// reported error fails the test.
        /// </summary>
        private static void Configure(Control view)
        {
            var errors = new List<string>();
            bool done = false;
            ProgressIndicator.ProgressCallback onProgress = p => done |= p == 100;
            ProgressIndicator.StringCallback onError = e => errors.Add(e);
            ProgressIndicator.OnProgressCallback += onProgress;
            ProgressIndicator.OnErrorCallback += onError;
            try
            {
                Click(Find<ConfigButton>(view));
                Assert.True(TestEnvironment.WaitFor(() => done || errors.Count > 0));
                Assert.Empty(errors);
            }
            finally
            {
                ProgressIndicator.OnProgressCallback -= onProgress;
                ProgressIndicator.OnErrorCallback -= onError;
            }
        }

        private DefineSettings OpenSettings()
        {
            _window.OnMenuClicked(Sidemenu.MenuItems.DefineSettings, null);
            var settings = Assert.IsType<DefineSettings>(_window.CurrentPage);
            return settings;
        }

        /// <summary>
        /// Clicks a tab, which shows its view and has it read the meter, and waits for the read.
        /// </summary>
        private static T OpenTab<T>(DefineSettings settings, string tab) where T : Control
        {
            bool read = false;
            CommandProgress.ProgressCallback onProgress = p => read |= p == 100;
            CommandProgress.OnProgressCallback += onProgress;
            try
            {
                Click(Find<Button>(settings, b => b.Text == tab));
                Assert.True(TestEnvironment.WaitFor(() => read));
            }
            finally
            {
                CommandProgress.OnProgressCallback -= onProgress;
            }
            return Find<T>(settings);
        }

        [Fact]
        public void ADayThresholdConfiguredOnTheNoiseTabIsHeldByTheMeterAndReadBack()
        {
            var noise = OpenTab<DefineNoiseLevels>(OpenSettings(), "Noise Levels");
            var day = Find<LimitSlider>(noise, s => s.Name == "limitSlider1");
            var held = new List<float>();
            LevelMeter.dLedConfiguration onLed = (led, c) => { if (led == Common.LED.Green) held.Add(c.LowLevel); };
            LevelMeter.OnLedConfiguration += onLed;
            try
            {
                day.SetLimits(58, 66, 80);
                Configure(noise);
                Assert.Equal(58f, held.Last());

                day.SetLimits(20, 80, 85);
                OpenTab<DefineNoiseLevels>(OpenSettings(), "Noise Levels");
                Assert.Equal(new[] { 58f, 66f, 80f }, new[] { Common.LED.Green, Common.LED.Yellow, Common.LED.Red }.Select(day.GetValue));
            }
            finally
            {
                LevelMeter.OnLedConfiguration -= onLed;
            }
        }

        [Fact]
        public void TheDisplayEntryAndLockTravelAsOneByteAndReadBack()
        {
            var settings = OpenSettings();
            var display = OpenTab<DisplayConfig>(settings, "Display");
            var entry = Find<ComboBox>(display);
            var locked = Find<SEcheckBox>(display);

            entry.SelectedIndex = 2;
            locked.Checked = true;
            Assert.Equal(new byte[] { 0x82 }, display.GetRawConfig());
            Configure(display);

            entry.SelectedIndex = 0;
            locked.Checked = false;
            OpenTab<DisplayConfig>(settings, "Display");
            Assert.Equal(2, entry.SelectedIndex);
            Assert.True(locked.Checked);

            // The meter reports its model again: the entry list is rebuilt and the pick stays.
            LevelMeter.SetMountingVariant(BitConverter.GetBytes((int)LevelMeter.CurrentVariant), 4);
            Assert.Equal(new byte[] { 0x82 }, display.GetRawConfig());
        }

        /// <summary>
        /// The export goes to a folder under the presets folder, where the presets page lists it
        /// when first shown.
        /// </summary>
        [Fact]
        public void ExportedSettingsAreReadBackAsAPresetThatLandsInTheMeter()
        {
            var settings = OpenSettings();
            var noise = OpenTab<DefineNoiseLevels>(settings, "Noise Levels");
            Find<LimitSlider>(noise, s => s.Name == "limitSlider1").SetLimits(47, 57, 77);
            Find<LimitSlider>(noise, s => s.Name == "limitSlider2").SetLimits(40, 50, 60);
            Find<SEcheckBox>(noise).Checked = true;
            string folder = Path.Combine(Common.CommonProgramDir, "Presets", "Exported");
            Directory.CreateDirectory(folder);
            ExportToUsb.SaveConfig(folder, settings);

            _window.OnMenuClicked(Sidemenu.MenuItems.FactoryConfig, null);
            var presets = Assert.IsType<QuickPredefined>(_window.CurrentPage);
            TestEnvironment.Pump(1000);
            var preset = Find<RadioButton>(presets, r => r.Text == "Exported");
            var data = (QuickPredefined.PredefinedData)preset.Tag;
            Assert.Equal(new[] { 47f, 57f, 77f }, new[] { data.PreLedConfigGreen, data.PreLedConfigYellow, data.PreLedConfigRed }.Select(c => c.LowLevel));
            Assert.Equal(new[] { 40f, 50f, 60f }, new[] { data.PreLedConfig2Green, data.PreLedConfig2Yellow, data.PreLedConfig2Red }.Select(c => c.LowLevel));
            Assert.True(data.PreNightInterval.TopEnabled && data.PreNightInterval.BottomEnabled);
            Assert.Equal(settings.GetDisplayConfigRaw()[0], data.PreDisplayConfig);

            var held = new List<float>();
            LevelMeter.dLedConfiguration onLed = (led, c) => { if (led == Common.LED.Red) held.Add(c.LowLevel); };
            LevelMeter.OnLedConfiguration2 += onLed;
            try
            {
                preset.Checked = true;
                Configure(presets);
                Assert.True(TestEnvironment.WaitFor(() => held.Contains(60f)));
            }
            finally
            {
                LevelMeter.OnLedConfiguration2 -= onLed;
            }
        }
    }
}
