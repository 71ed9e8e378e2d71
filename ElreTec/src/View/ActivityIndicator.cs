/*
 * The header's status display for background work. It listens to ProgressIndicator and
 * CommandProgress, which are raised from worker threads, and shows the current action, a
 * progress bar (100 means done, and the bar then hides) and the last error or notice (a file the
 * importers refuse) in a warning colour, which stays until the next action.
 * Mouse-downs on its parts are passed on through OnMoveEvent, so the window can be dragged by it.
 */
using ElreTec.Model;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ElreTec.View
{
    public class ActivityIndicator : UserControl
    {
        private readonly Label _text = new Label();
        private readonly ProgressBar _progress = new ProgressBar();

        public event Header.MoveEvent OnMoveEvent;

        public ActivityIndicator()
        {
            _text.Dock = DockStyle.Fill;
            _text.TextAlign = ContentAlignment.MiddleLeft;
            _progress.Dock = DockStyle.Bottom;
            _progress.Height = 8;
            _progress.Visible = false;
            Controls.Add(_text);
            Controls.Add(_progress);
            _text.MouseDown += Part_MouseDown;
            _progress.MouseDown += Part_MouseDown;

            ProgressIndicator.OnDescriptionCallback += Describe;
            ProgressIndicator.OnInfoCallback += Error;
            ProgressIndicator.OnProgressCallback += Progress;
            ProgressIndicator.OnErrorCallback += Error;
            CommandProgress.OnDescriptionCallback += Describe;
            CommandProgress.OnProgressCallback += Progress;
            CommandProgress.OnErrorCallback += Error;
        }

        /// <summary>
        /// The text now shown, an action, an info or an error.
        /// </summary>
        public string CurrentText
        {
            get { return _text.Text; }
        }

        protected override void Dispose(bool disposing)
        {
            ProgressIndicator.OnDescriptionCallback -= Describe;
            ProgressIndicator.OnInfoCallback -= Error;
            ProgressIndicator.OnProgressCallback -= Progress;
            ProgressIndicator.OnErrorCallback -= Error;
            CommandProgress.OnDescriptionCallback -= Describe;
            CommandProgress.OnProgressCallback -= Progress;
            CommandProgress.OnErrorCallback -= Error;
            base.Dispose(disposing);
        }

        private void OnUi(Action a)
        {
            if (IsDisposed)
                return;
            if (InvokeRequired)
                BeginInvoke(a);
            else
                a();
        }

        private void Describe(string desc)
        {
            OnUi(() =>
            {
                _text.ForeColor = ForeColor;
                _text.Text = desc;
            });
        }

        private void Progress(int percent)
        {
            OnUi(() =>
            {
                _progress.Value = Math.Max(0, Math.Min(100, percent));
                _progress.Visible = percent < 100;
                if (percent >= 100 && _text.ForeColor == ForeColor)
                    _text.Text = "";
            });
        }

        private void Error(string desc)
        {
            OnUi(() =>
            {
                _progress.Visible = false;
                _text.ForeColor = Color.Orange;
                _text.Text = desc;
            });
        }

        private void Part_MouseDown(object sender, MouseEventArgs e)
        {
            OnMoveEvent?.Invoke(e);
        }
    }
}
