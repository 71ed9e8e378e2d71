/*
 * Relays user interface requests through static events: one asks for a device's menu, the other
 * flips a shared maximized flag and reports it.
 */
using ElreTec.Shared;

namespace ElreTec.Model
{
    class Gui
    {
        public delegate void dRequestDeviceMenu(KnownDevice device);
        public static event dRequestDeviceMenu OnRequestDeviceMenu;

        public static void RequestDeviceMenu(KnownDevice device)
        {
            if (OnRequestDeviceMenu != null)
            {
                OnRequestDeviceMenu(device);
            }
        }

        private static bool _maximized = false;
        public delegate void dRequestMaximize(bool maximized);
        public static event dRequestMaximize OnRequestMaximizeToggle;

        /// <summary>
        /// The flag flips before the event, so the returned value equals what handlers received.
        /// </summary>
        public static bool RequestMaximizeToggle()
        {
            _maximized = !_maximized;
            if (OnRequestMaximizeToggle != null)
            {
                OnRequestMaximizeToggle(_maximized);
            }
            return _maximized;
        }
    }
}
