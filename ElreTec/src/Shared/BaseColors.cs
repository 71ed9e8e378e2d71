/*
 * One colour per series name, shared by the charts on screen and in the reports, so a device's
 * line, its columns and its legend swatch always match. Names get the palette's colours in the
 * order they are first asked for; ClearHistory forgets the assignments before a new load.
 */
using System.Collections.Generic;
using System.Drawing;

namespace ElreTec.Shared
{
    public static class BaseColors
    {
        private static readonly Color[] _palette =
        {
            Color.FromArgb(31, 119, 180), Color.FromArgb(255, 127, 14), Color.FromArgb(44, 160, 44),
            Color.FromArgb(214, 39, 40), Color.FromArgb(148, 103, 189), Color.FromArgb(140, 86, 75),
            Color.FromArgb(227, 119, 194), Color.FromArgb(127, 127, 127), Color.FromArgb(188, 189, 34),
            Color.FromArgb(23, 190, 207)
        };
        private static readonly Dictionary<string, Color> _history = new Dictionary<string, Color>();

        public static Color GetColor(string name)
        {
            lock (_history)
            {
                if (!_history.TryGetValue(name ?? "", out Color c))
                {
                    c = _palette[_history.Count % _palette.Length];
                    _history[name ?? ""] = c;
                }
                return c;
            }
        }

        public static void ClearHistory()
        {
            lock (_history)
                _history.Clear();
        }
    }
}
