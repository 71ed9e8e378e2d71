/*
 * A day picker panel that LibraryChart creates but never shows; it has no content of its own.
 */
using System.Windows.Forms;

namespace ElreTec.View
{
    public class MenuSelectDays : UserControl
    {
    }
}
