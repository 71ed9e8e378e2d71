/*
 * Every test runs against data folders of its own: the settings that Common reads its paths from
 * point at a fresh temporary folder. Tests share the program's static state, so they run one at
 * a time.
 */
using System;
using System.IO;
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
        /// Waits, pumping messages, until the condition holds or the time is up.
        /// </summary>
        public static bool WaitFor(Func<bool> condition, int ms = 10000)
        {
            var end = DateTime.Now.AddMilliseconds(ms);
            while (DateTime.Now < end)
            {
                if (condition())
                    return true;
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
            return condition();
        }
    }
}
