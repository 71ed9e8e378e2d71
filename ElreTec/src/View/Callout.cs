/*
 * A small hover note: multi-line text with an optional image, shown in screen coordinates next to
 * the item under the mouse. It is a borderless topmost window that never takes the focus, so the
 * view beneath keeps its mouse events.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ElreTec.View
{
    public class Callout : Form
    {
        private readonly Label _text = new Label();
        private readonly PictureBox _image = new PictureBox();

        public Callout()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.Manual;
            ShowInTaskbar = false;
            TopMost = true;
            BackColor = Color.FromArgb(255, 255, 225);
            Size = new Size(200, 60);
            _image.Dock = DockStyle.Right;
            _image.SizeMode = PictureBoxSizeMode.CenterImage;
            _image.Width = 0;
            _text.Dock = DockStyle.Fill;
            _text.Font = new Font("Arial", 9F);
            _text.Padding = new Padding(4);
            Controls.Add(_text);
            Controls.Add(_image);
        }

        protected override bool ShowWithoutActivation
        {
            get { return true; }
        }

        public void SetText(string text)
        {
            _text.Text = text;
        }

        public void SetImage(Image image)
        {
            _image.Image = image;
            _image.Width = image == null ? 0 : image.Width + 8;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.DrawRectangle(Pens.Gray, 0, 0, Width - 1, Height - 1);
        }
    }
}
