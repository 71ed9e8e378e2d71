/*
 * The program's resources. The artwork of the first commit is not part of it, so every image is
 * a blank (transparent) placeholder of the size its name gives (16x16 where the name gives
 * none); the passive tabs and buttons, which carry white titles, are plain dark plates in the
 * menu colour, so that the titles show on white pages too. cert is the broker's self-signed TLS
 * certificate (cert.pfx, embedded; its password is the literal Broker and Se3Mqtt open it with).
 */
using System.Drawing;
using System.IO;

namespace ElreTec.Properties
{
    /// <summary>
    /// Every property builds a new Bitmap on each read, so two reads never share an object; the
    /// caller owns the image it gets, and disposing it affects no other caller.
    /// </summary>
    internal static class Resources
    {
        internal static Bitmap Alarm_40x40 { get { return new Bitmap(40, 40); } }
        internal static Bitmap AlnoTor_logo { get { return new Bitmap(240, 60); } }
        /// <summary>
        /// The Plate-backed names differ from the blank ones only in their fill. For example,
        /// Fane_pasiv_154x34 gives a 154 by 34 bitmap filled edge to edge with one opaque colour.
        /// </summary>
        internal static Bitmap Fane_pasiv_154x34 { get { return Plate(154, 34); } }
        internal static Bitmap Fane_pasiv_210x34_pix { get { return Plate(210, 34); } }
        internal static Bitmap _1000x464_graf_back { get { return new Bitmap(1000, 464); } }
        internal static Bitmap _140x34_display { get { return new Bitmap(140, 34); } }
        internal static Bitmap _14x14_luk_aktiv { get { return new Bitmap(14, 14); } }
        internal static Bitmap _16x16_connected_aktiv { get { return new Bitmap(16, 16); } }
        internal static Bitmap _16x16_connected_pasiv { get { return new Bitmap(16, 16); } }
        internal static Bitmap _192x40_configuration_pasiv { get { return Plate(192, 40); } }
        internal static Bitmap _192x40_configurer_aktiv { get { return new Bitmap(192, 40); } }
        internal static Bitmap _20x20_bag_menu_aktiv { get { return new Bitmap(20, 20); } }
        internal static Bitmap _20x86_top_baggrund { get { return new Bitmap(20, 86); } }
        internal static Bitmap _212x26_knap_pasiv { get { return Plate(212, 26); } }
        internal static Bitmap _212x26_menu_pasiv { get { return Plate(212, 26); } }
        internal static Bitmap _272x24_gray_line { get { return new Bitmap(272, 24); } }
        internal static Bitmap _34x22_pasiv_i_dock { get { return new Bitmap(34, 22); } }
        internal static Bitmap _34x22_pasiv_minimer { get { return new Bitmap(34, 22); } }
        internal static Bitmap _360_x_80_SElogo { get { return new Bitmap(360, 80); } }
        internal static Bitmap _54x22_luk_ned { get { return new Bitmap(54, 22); } }
        internal static Bitmap _700x210_quick_guide_visning { get { return new Bitmap(700, 210); } }
        internal static Bitmap down_black { get { return new Bitmap(16, 16); } }
        internal static Bitmap fane_aktiv_154x34 { get { return new Bitmap(154, 34); } }
        internal static Bitmap fane_aktiv_210x34_pix { get { return new Bitmap(210, 34); } }
        internal static Bitmap library_help { get { return new Bitmap(16, 16); } }
        internal static Bitmap limit_back { get { return new Bitmap(40, 200); } }
        internal static Bitmap listBack { get { return new Bitmap(270, 24); } }
        internal static Bitmap listTop { get { return new Bitmap(270, 10); } }
        internal static Bitmap maximize { get { return new Bitmap(16, 16); } }
        internal static Bitmap minimize { get { return new Bitmap(16, 16); } }
        internal static Bitmap report { get { return new Bitmap(40, 40); } }
        internal static Bitmap right { get { return new Bitmap(16, 16); } }
        internal static Bitmap signal0 { get { return new Bitmap(24, 16); } }
        internal static Bitmap signal1 { get { return new Bitmap(24, 16); } }
        internal static Bitmap signal2 { get { return new Bitmap(24, 16); } }
        internal static Bitmap signal3 { get { return new Bitmap(24, 16); } }
        internal static Bitmap signal4 { get { return new Bitmap(24, 16); } }
        internal static Bitmap signal5 { get { return new Bitmap(24, 16); } }
        internal static Bitmap up_black { get { return new Bitmap(16, 16); } }

        /// <summary>
        /// Clear paints every pixel with the given colour. FromArgb with three arguments sets alpha
        /// to 255, so the plate is fully opaque, unlike the transparent blanks.
        /// </summary>
        private static Bitmap Plate(int width, int height)
        {
            var b = new Bitmap(width, height);
            // The using block disposes the Graphics before the bitmap is returned. The bitmap
            // itself stays undisposed and is handed to the caller.
            using (var g = Graphics.FromImage(b))
                g.Clear(Color.FromArgb(58, 69, 76));
            return b;
        }

        /// <summary>
        /// Each access reopens the embedded stream and returns a fresh byte array, so a caller may
        /// change its copy without affecting later reads.
        /// </summary>
        internal static byte[] cert
        {
            get
            {
                // The name must match the assembly's default namespace, folder and file name
                // exactly. If it does not, GetManifestResourceStream returns null and the CopyTo
                // below throws a NullReferenceException.
                using (var s = typeof(Resources).Assembly.GetManifestResourceStream("ElreTec.Properties.cert.pfx"))
                using (var m = new MemoryStream())
                {
                    // CopyTo reads from the stream's current position, which is the start for a
                    // freshly opened resource stream, so the whole file is copied.
                    s.CopyTo(m);
                    // ToArray copies only the bytes written, not the MemoryStream's spare buffer
                    // capacity, so the array length equals the resource's size.
                    return m.ToArray();
                }
            }
        }
    }
}
