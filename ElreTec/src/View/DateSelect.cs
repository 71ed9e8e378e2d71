/*
 * The library's date popup: a month calendar drawn on the popup, where a click on a day picks it
 * or, when already picked, drops it again; each change is raised through OnDateSelected. Days with
 * stored measurements (AvailableDates) are drawn bold, picked days filled blue. The arrows at the
 * top move a month back or forward.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace ElreTec.View
{
    public class DateSelect : ElreTec.Interfaces.PopupMenu
    {
        public delegate void DateSelected(DateTime date, bool userSelected);
        public event DateSelected OnDateSelected;

        private const int _top = 45;
        private const int _cell = 36;
        private const int _left = 16;
        private DateTime _month = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);

        public DateSelect()
        {
            ClientSize = new Size(284, _top + 30 + 20 + 6 * 28 + 10);
        }

        public List<DateTime> SelectedDates { get; } = new List<DateTime>();
        public List<DateTime> AvailableDates { get; set; } = new List<DateTime>();

        /// <summary>
        /// Shows the month of showDate; clear also drops every picked date. Safe from any thread.
        /// </summary>
        public void ResetSelected(DateTime showDate, bool clear)
        {
            if (InvokeRequired && IsHandleCreated)
            {
                BeginInvoke(new Action(() => ResetSelected(showDate, clear)));
                return;
            }
            if (clear)
                SelectedDates.Clear();
            _month = new DateTime(showDate.Year, showDate.Month, 1);
            Invalidate();
        }

        private Rectangle DayCell(DateTime day)
        {
            int offset = ((int)_month.DayOfWeek + 6) % 7;
            int index = offset + day.Day - 1;
            return new Rectangle(_left + (index % 7) * _cell, _top + 50 + (index / 7) * 28, _cell - 2, 26);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var g = e.Graphics;
            using (var font = new Font("Arial", 9f))
            using (var bold = new Font("Arial", 9f, FontStyle.Bold))
            {
                g.DrawString("Select dates", bold, Brushes.Black, 10, 12);
                var center = TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter;
                TextRenderer.DrawText(g, "<", bold, new Rectangle(_left, _top, 30, 24), Color.Black, center);
                TextRenderer.DrawText(g, ">", bold, new Rectangle(_left + 7 * _cell - 30, _top, 30, 24), Color.Black, center);
                TextRenderer.DrawText(g, _month.ToString("MMMM yyyy", CultureInfo.InvariantCulture), bold, new Rectangle(_left + 30, _top, 7 * _cell - 60, 24), Color.Black, center);
                string[] names = { "Mo", "Tu", "We", "Th", "Fr", "Sa", "Su" };
                for (int i = 0; i < 7; i++)
                    TextRenderer.DrawText(g, names[i], font, new Rectangle(_left + i * _cell, _top + 26, _cell, 20), Color.Gray, center);
                var available = new HashSet<DateTime>(AvailableDates);
                for (var day = _month; day.Month == _month.Month; day = day.AddDays(1))
                {
                    var r = DayCell(day);
                    bool picked = SelectedDates.Contains(day);
                    if (picked)
                        g.FillRectangle(Brushes.SteelBlue, r);
                    TextRenderer.DrawText(g, day.Day.ToString(), available.Contains(day) ? bold : font, r,
                        picked ? Color.White : available.Contains(day) ? Color.Black : Color.Gray, center);
                }
            }
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (e.Y >= _top && e.Y < _top + 24)
            {
                if (e.X < _left + 30)
                    ResetSelected(_month.AddMonths(-1), false);
                else if (e.X > _left + 7 * _cell - 30)
                    ResetSelected(_month.AddMonths(1), false);
                return;
            }
            for (var day = _month; day.Month == _month.Month; day = day.AddDays(1))
            {
                if (DayCell(day).Contains(e.Location))
                {
                    Toggle(day);
                    return;
                }
            }
        }

        /// <summary>
        /// Picks the day, or drops it when it was picked, and tells the listeners.
        /// </summary>
        public void Toggle(DateTime day)
        {
            bool add = !SelectedDates.Contains(day.Date);
            if (add)
                SelectedDates.Add(day.Date);
            else
                SelectedDates.Remove(day.Date);
            Invalidate();
            OnDateSelected?.Invoke(day.Date, add);
        }
    }
}
