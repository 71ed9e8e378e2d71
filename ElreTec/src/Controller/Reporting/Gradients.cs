/*
 * Named three-colour sets for chart columns. A static list holds them, and the charts fetch one by
 * its exact name. The plain Green, Yellow and Red sets mark the average chart's limit bands; the
 * Lden sets mark the device charts' noise bands.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace ElreTec.Controller.Reporting
{
    public class Gradients
    {
        /// <summary>
        /// Each entry's colours are given in constructor order: first gradient colour, base, second
        /// gradient colour. Adding a band colour means adding an entry here and using its name in
        /// the chart code.
        /// </summary>
        private static List<Gradient> _gradients = new List<Gradient>() {new Gradient("Black", Color.FromArgb(0, 0, 0),
            Color.FromArgb(155, 155, 155), Color.FromArgb(100, 100, 100)),
                                                                        new Gradient("Green", Color.FromArgb(0, 164, 60),
            Color.FromArgb(71, 188, 96), Color.FromArgb(36, 129, 66)),
                                                                        new Gradient("Yellow", Color.FromArgb(255, 221, 109),
            Color.FromArgb(255, 246, 182), Color.FromArgb(236, 178, 0)),
                                                                        new Gradient("Red", Color.FromArgb(235, 18, 23),
            Color.FromArgb(255, 140, 143), Color.FromArgb(210, 54, 57)),
                //Lden
                                                                        new Gradient("LdenGreen", Color.FromArgb(194, 255, 102),
            Color.FromArgb(116, 227, 27), Color.FromArgb(194, 255, 102)),
                                                                        new Gradient("LdenYellow", Color.FromArgb(255, 255, 102),
            Color.FromArgb(205, 209, 29), Color.FromArgb(255, 255, 10)),
                                                                        new Gradient("LdenOrange", Color.FromArgb(255, 194, 102),
            Color.FromArgb(191, 146, 27), Color.FromArgb(255, 194, 102)),
                                                                        new Gradient("LdenRed", Color.FromArgb(255, 133, 102),
            Color.FromArgb(191, 66, 23), Color.FromArgb(255, 133, 102)),
                                                                        new Gradient("LdenPurple", Color.FromArgb(194, 133, 224),
            Color.FromArgb(151, 29, 191), Color.FromArgb(194, 133, 224))
                                                         };

        /// <summary>
        /// Compares names exactly, including letter case, and returns the first match. An unknown
        /// name returns null.
        /// </summary>
        public static Gradient GradientFromName(string name)
        {
            return _gradients.FirstOrDefault(x => x.Description == name);
        }

        /// <summary>
        /// A plain mutable holder. The constructor takes the name first, followed by the three
        /// colours.
        /// </summary>
        public class Gradient
        {
            public Gradient(string desc, Color g1, Color b, Color g2)
            {
                Gradient1 = g1;
                Base = b;
                Gradient2 = g2;
                Description = desc;
            }

            public Color Gradient1
            {
                set;
                get;
            }

            public Color Base
            {
                set;
                get;
            }

            public Color Gradient2
            {
                set;
                get;
            }

            public string Description
            {
                set;
                get;
            }
        }
    }
}
