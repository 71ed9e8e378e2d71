/*
 * Extension methods that slide a WinForms control in or out in 20 steps, about 10 ms apart. Each
 * call reads the control's size on the calling thread, then runs the loop on a background thread
 * that changes Left and Width through Control.Invoke. The control therefore needs a created
 * handle, and each step waits for the UI thread. The hide variants set Visible to false at the
 * end. The show variants make the control visible first and set Left to endX at the end; the
 * callback overloads then run the callback.
 */
using System.Threading;
using System.Windows.Forms;

namespace ElreTec.Controller
{
    public static class Animations
    {
        /// <summary>
        /// Runs on the UI thread, because it is called inside the final Invoke.
        /// </summary>
        public delegate void CompleteCallback();

        /// <summary>
        /// Shrinks the control from its left edge while the right edge stays put. steps rounds up,
        /// so 20 steps cover at least the whole width: a width of 150 gives 150/20+1 = 8. The
        /// original width and left position are restored after hiding, so the control reappears at
        /// its old size and place.
        /// </summary>
        public static void SlideToRightAndHide(this Control ctrl)
        {
            int steps = ctrl.Width / 20 + 1;
            int origWidth = ctrl.Width;
            int origLeft = ctrl.Left;

            var thr = new Thread((ThreadStart)delegate
            {
                for (int i = 0; i < 20; ++i)
                {
                    ctrl.Invoke((MethodInvoker)(() =>
                    {
                        ctrl.Width -= steps;
                        ctrl.Left += steps;
                    }));
                    Thread.Sleep(10);
                }

                ctrl.Invoke((MethodInvoker)delegate
                {
                    ctrl.Visible = false;
                    ctrl.Width = origWidth;
                    ctrl.Left = origLeft;
                });
            });
            thr.IsBackground = true;
            thr.Start();
        }

        /// <summary>
        /// Moves the control left by at least its width, with the same rounding up. Left is not
        /// restored, and the SlideFromLeft methods reset Left themselves.
        /// </summary>
        public static void SlideToLeftAndHide(this Control ctrl)
        {
            int steps = ctrl.Width / 20 + 1;

            var thr = new Thread((ThreadStart)delegate
            {
                for (int i = 0; i < 20; ++i)
                {
                    ctrl.Invoke((MethodInvoker)(() => ctrl.Left -= steps));
                    Thread.Sleep(10);
                }

                ctrl.Invoke((MethodInvoker)delegate
                {
                    ctrl.Visible = false;
                });
            });
            thr.IsBackground = true;
            thr.Start();
        }

        public static void SlideFromRight(this Control ctrl, int endX)
        {
            // steps rounds down and then subtracts one: a width of 150 gives 6, so the loop covers
            // 120 px. The final Invoke then sets Width to 150 and Left to endX.
            int steps = ctrl.Width / 20 - 1;
            int origWidth = ctrl.Width;
            // With width 0 and Left moved right by the old width, the right edge stays where it
            // was and the control grows leftward from there.
            ctrl.Width = 0;
            ctrl.Left += origWidth;
            ctrl.Visible = true;

            var thr = new Thread((ThreadStart)delegate
            {
                for (int i = 0; i < 20; ++i)
                {
                    ctrl.Invoke((MethodInvoker)(() =>
                    {
                        ctrl.Left -= steps;
                        ctrl.Width += steps;
                    }));
                    Thread.Sleep(10);
                }

                ctrl.Invoke((MethodInvoker)delegate
                {
                    ctrl.Width = origWidth;
                    ctrl.Left = endX;
                });
            });
            thr.IsBackground = true;
            thr.Start();
        }

        public static void SlideFromLeft(this Control ctrl, int endX)
        {
            // steps rounds down, so the loop can stop short of endX; the final Invoke sets the
            // exact position. Starting at -Width puts the control just past the parent's left
            // edge.
            int steps = ctrl.Width / 20;
            ctrl.Left = -ctrl.Width;
            ctrl.Visible = true;

            var thr = new Thread((ThreadStart)delegate
            {
                for (int i = 0; i < 20; ++i)
                {
                    ctrl.Invoke((MethodInvoker)(() => ctrl.Left += steps));
                    Thread.Sleep(10);
                }

                ctrl.Invoke((MethodInvoker)delegate
                {
                    ctrl.Left = endX;
                });
            });
            thr.IsBackground = true;
            thr.Start();
        }

        /// <summary>
        /// Same movement as the overload without a callback. The callback runs after Left is set to
        /// endX, and only if it is not null.
        /// </summary>
        public static void SlideFromLeft(this Control ctrl, int endX, CompleteCallback callback)
        {
            int steps = ctrl.Width / 20;
            ctrl.Left = -ctrl.Width;
            ctrl.Visible = true;

            var thr = new Thread((ThreadStart)delegate
            {
                for (int i = 0; i < 20; ++i)
                {
                    ctrl.Invoke((MethodInvoker)(() => ctrl.Left += steps));
                    Thread.Sleep(10);
                }

                ctrl.Invoke((MethodInvoker)delegate
                {
                    ctrl.Left = endX;

                    if (callback != null)
                        callback();
                });
            });
            thr.IsBackground = true;
            thr.Start();
        }

        public static void SlideFromRight(this Control ctrl, int endX, CompleteCallback callback)
        {
            // Same rounding as the overload without a callback: a width of 150 gives 6 per step.
            // The callback runs after the width and position are set.
            int steps = ctrl.Width / 20 - 1;
            int origWidth = ctrl.Width;
            ctrl.Width = 0;
            ctrl.Left += origWidth;
            ctrl.Visible = true;

            var thr = new Thread((ThreadStart)delegate
            {
                for (int i = 0; i < 20; ++i)
                {
                    ctrl.Invoke((MethodInvoker)(() =>
                    {
                        ctrl.Left -= steps;
                        ctrl.Width += steps;
                    }));
                    Thread.Sleep(10);
                }

                ctrl.Invoke((MethodInvoker)delegate
                {
                    ctrl.Width = origWidth;
                    ctrl.Left = endX;

                    if (callback != null)
                        callback();
                });
            });
            thr.IsBackground = true;
            thr.Start();
        }

    }
}
