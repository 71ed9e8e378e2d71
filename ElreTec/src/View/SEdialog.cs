/*
 * The program's question and message box: a title, a message (lines split by \r\n), OK and,
 * unless ShowCancel is false, Cancel. ShowDialog returns OK or Cancel. SEdialogWithList and
 * LoginDialog add their fields to the body panel.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ElreTec.View
{
    public class SEdialog : Form
    {
        private readonly Label _title = new Label();
        private readonly Label _message = new Label();
        private readonly Button _ok = new Button();
        private readonly Button _cancel = new Button();
        /// <summary>
        /// Room between the message and the buttons for the fields of derived dialogs.
        /// </summary>
        protected readonly FlowLayoutPanel Body = new FlowLayoutPanel();

        public SEdialog()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            MaximizeBox = false;
            MinimizeBox = false;
            BackColor = Color.White;
            Font = new Font("Arial", 10F);
            ClientSize = new Size(460, 200);

            _title.Font = new Font("Arial", 14F, FontStyle.Bold);
            _title.Dock = DockStyle.Top;
            _title.Height = 40;
            _title.Padding = new Padding(10, 10, 10, 0);
            _message.Dock = DockStyle.Top;
            _message.AutoSize = true;
            _message.MaximumSize = new Size(440, 0);
            _message.Padding = new Padding(10);
            Body.Dock = DockStyle.Fill;
            Body.FlowDirection = FlowDirection.TopDown;
            Body.Padding = new Padding(10, 0, 10, 0);

            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 44, FlowDirection = FlowDirection.RightToLeft, Padding = new Padding(5) };
            _ok.Text = "OK";
            _ok.DialogResult = DialogResult.OK;
            _cancel.Text = "Cancel";
            _cancel.DialogResult = DialogResult.Cancel;
            buttons.Controls.Add(_cancel);
            buttons.Controls.Add(_ok);
            AcceptButton = _ok;
            CancelButton = _cancel;

            Controls.Add(Body);
            Controls.Add(buttons);
            Controls.Add(_message);
            Controls.Add(_title);
        }

        public string Title
        {
            get { return _title.Text; }
            set { _title.Text = value; Text = value; }
        }

        public string Message
        {
            get { return _message.Text; }
            set { _message.Text = value; }
        }

        public bool ShowCancel
        {
            get { return _cancel.Visible; }
            set { _cancel.Visible = value; }
        }
    }
}
