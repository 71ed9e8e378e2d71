/*
 * Every test runs against data folders of its own: the settings that Common reads its paths from
 * point at a fresh temporary folder. Tests share the program's static state, so they run one at
 * a time.
 */
using ElreTec.Controller.UsbProtocol;
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ElreTec.Tests
{
    public static class TestEnvironment
    {
        public static readonly string Root = Path.Combine(Path.GetTempPath(), "elretec-tests-" + Guid.NewGuid().ToString("N"));

        static TestEnvironment()
        {
            Properties.Settings.Default.DataDir = Path.Combine(Root, "data");
            Properties.Settings.Default.ProgramDataDir = Path.Combine(Root, "program");
        }

        public static void Setup()
        {
            DropClosedWindows(typeof(MainWindow).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters).ToArray());
        }

        /// <summary>
        /// Windows that earlier tests closed stay subscribed to the program's static events, and
        /// so do the pages' views that were not on show (not disposed with the window, and out of
        /// any form). Under Mono the Invoke of the first throws, which stops the event before the
        /// later subscribers get it; the Invoke of the others waits for a message loop that may
        /// not run. So do the alarm monitors that earlier tests started, and each would mail the
        /// same alarm again. So do the MQTT links (Se3Mqtt) of earlier tests, and on a site id
        /// change each would stop the one broker again. In the program the one window, the one
        /// alarm monitor and the one MQTT link live as long as the process; here those handlers
        /// are dropped before each test.
        /// </summary>
        private static void DropClosedWindows(params Type[] types)
        {
            foreach (var type in types)
                foreach (var field in type.GetFields(BindingFlags.Static | BindingFlags.NonPublic).Where(f => typeof(Delegate).IsAssignableFrom(f.FieldType)))
                {
                    var handlers = (Delegate)field.GetValue(null);
                    foreach (var handler in handlers?.GetInvocationList() ?? new Delegate[0])
                        if (handler.Target is Control control && (control.IsDisposed || control.FindForm() == null)
                            || handler.Target is Controller.AlarmMonitor || handler.Target?.GetType().DeclaringType == typeof(Controller.AlarmMonitor)
                            || handler.Target is Controller.Mqtt.Se3Mqtt)
                            handlers = Delegate.Remove(handlers, handler);
                    field.SetValue(null, handlers);
                }
        }

        /// <summary>
        /// The simulated meter goes on streaming after its link is closed, which the program does
        /// only on exit: a fixture that opened one lets go of it, so that its levels do not reach
        /// the tests after it.
        /// </summary>
        public static void Unplug(USBProtocol usb)
        {
            var port = typeof(USBProtocol).GetField("_usbPort", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(usb);
            port.GetType().GetField("OnDataRecieved", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(port, null);
        }

        /// <summary>
        /// Lets the window's message loop run for a while, so that Invoke and timers get through.
        /// </summary>
        public static void Pump(int ms)
        {
            var end = DateTime.Now.AddMilliseconds(ms);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Waits, pumping messages, until the condition holds or the time is up. A condition that
        /// throws while the program's threads still fill what it reads (a list being rebuilt) does
        /// not hold yet; the last try after the time is up throws.
        /// </summary>
        public static bool WaitFor(Func<bool> condition, int ms = 10000)
        {
            var end = DateTime.Now.AddMilliseconds(ms);
            while (DateTime.Now < end)
            {
                try
                {
                    if (condition())
                        return true;
                }
                catch (Exception)
                {
                }
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
            return condition();
        }
    }
}
