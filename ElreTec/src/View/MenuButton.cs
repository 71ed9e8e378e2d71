/*
 * A flat menu entry: an optional icon followed by white text on the menu's dark background. A
 * click anywhere on it raises OnClicked with the button as sender. Callers highlight the entry by
 * setting BackgroundImage and clear it by setting null.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ElreTec.View
{
    public class MenuButton : UserControl
    {
        private readonly PictureBox _icon = new PictureBox();
        private readonly Label _text = new Label();

        public event EventHandler OnClicked;

        public MenuButton()
        {
            ForeColor = Color.White;
            Size = new Size(270, 20);
            _icon.Size = new Size(20, 20);
            _icon.Dock = DockStyle.Left;
            _icon.BackColor = Color.Transparent;
            _icon.SizeMode = PictureBoxSizeMode.CenterImage;
            _text.Dock = DockStyle.Fill;
            _text.BackColor = Color.Transparent;
            _text.TextAlign = ContentAlignment.MiddleLeft;
            Controls.Add(_text);
            Controls.Add(_icon);
            _icon.Click += (s, e) => OnClick(e);
            _text.Click += (s, e) => OnClick(e);
        }

        public string ButtonText
        {
            get { return _text.Text; }
            set { _text.Text = value; }
        }

        public Image ButtonImage
        {
            get { return _icon.Image; }
            set { _icon.Image = value; }
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            OnClicked?.Invoke(this, e);
        }
    }
}
