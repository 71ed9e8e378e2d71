/*
 * Layout containers that paint through a double buffer, so the menus, headers and charts they hold
 * do not flicker while they resize or repaint. Apart from that they are the plain WinForms
 * TableLayoutPanel, Panel and FlowLayoutPanel.
 */
using System.Windows.Forms;

namespace ElreTec.View
{
    public class NoFlickerTableLayout : TableLayoutPanel
    {
        public NoFlickerTableLayout()
        {
            DoubleBuffered = true;
        }
    }

    public class NoFlickerPanel : Panel
    {
        public NoFlickerPanel()
        {
            DoubleBuffered = true;
        }
    }

    public class NoFlickerFlowLayout : FlowLayoutPanel
    {
        public NoFlickerFlowLayout()
        {
            DoubleBuffered = true;
        }
    }
}
