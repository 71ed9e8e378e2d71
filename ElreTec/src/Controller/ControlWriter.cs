/*
 * A TextWriter that appends text to a TextBox and moves each call onto the UI thread with Invoke
 * when needed. Only Write(char) and Write(string) are overridden, so other TextWriter writes reach
 * the box through them.
 */
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace ElreTec.Controller
{
    public class ControlWriter : TextWriter
    {
        private Control textbox;

        public ControlWriter(Control textbox)
        {
            this.textbox = textbox;
        }

        public override void Write(char value)
        {
            if (textbox.InvokeRequired)
            {
                // Invoke calls this same method again on the UI thread, where InvokeRequired is
                // false. The control must be a TextBox, or the cast throws.
                textbox.Invoke(new WriteChar(Write), value);
            }
            else
            {
                ((TextBox)textbox).AppendText(new string(value, 1));
            }
        }

        public override void Write(string value)
        {
            if (textbox.InvokeRequired)
            {
                textbox.Invoke(new WriteText(Write), value);
            }
            else
            {
                ((TextBox)textbox).AppendText(value);
            }
        }

        public override Encoding Encoding
        {
            get
            {
                return System.Text.Encoding.ASCII;
            }
        }

        private delegate void WriteChar(char val);
        private delegate void WriteText(string txt);
    }
}
