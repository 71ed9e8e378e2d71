/*
 * The library's daily time window popup: a start and an end time in half-hour steps. End "24:00"
 * stands for 23:59:59, the last second of the day. Each change is raised through OnTimeChanged.
 * Set times fall on the step at or before a start and at or after an end.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ElreTec.View
{
    public class TimeSelect : ElreTec.Interfaces.PopupMenu
    {
        public delegate void TimeChanged(TimeSpan start, TimeSpan end);
        public event TimeChanged OnTimeChanged;

        private readonly ComboBox _start = new ComboBox();
        private readonly ComboBox _end = new ComboBox();

        public TimeSelect()
        {
            ClientSize = new Size(284, 130);
            var font = new Font("Arial", 10f);
            Controls.Add(new Label { Text = "Daily time window", Font = new Font("Arial", 9f, FontStyle.Bold), Location = new Point(10, 12), AutoSize = true });
            Controls.Add(new Label { Text = "From", Font = font, Location = new Point(20, 58), AutoSize = true });
            Controls.Add(new Label { Text = "To", Font = font, Location = new Point(20, 93), AutoSize = true });
            foreach (var box in new[] { _start, _end })
            {
                box.DropDownStyle = ComboBoxStyle.DropDownList;
                box.Font = font;
                box.Width = 100;
                Controls.Add(box);
            }
            _start.Location = new Point(80, 55);
            _end.Location = new Point(80, 90);
            for (int i = 0; i < 48; i++)
            {
                _start.Items.Add(TimeSpan.FromMinutes(30 * i).ToString(@"hh\:mm"));
                _end.Items.Add(i == 47 ? "24:00" : TimeSpan.FromMinutes(30 * (i + 1)).ToString(@"hh\:mm"));
            }
            _start.SelectedIndex = 0;
            _end.SelectedIndex = 47;
            _start.SelectedIndexChanged += (s, e) => OnTimeChanged?.Invoke(StartTime, EndTime);
            _end.SelectedIndexChanged += (s, e) => OnTimeChanged?.Invoke(StartTime, EndTime);
        }

        public TimeSpan StartTime
        {
            get { return TimeSpan.FromMinutes(30 * _start.SelectedIndex); }
            set { _start.SelectedIndex = (int)(value.TotalMinutes / 30); }
        }

        public TimeSpan EndTime
        {
            get { return _end.SelectedIndex == 47 ? new TimeSpan(23, 59, 59) : TimeSpan.FromMinutes(30 * (_end.SelectedIndex + 1)); }
            set { _end.SelectedIndex = (int)Math.Ceiling(value.TotalMinutes / 30) - 1; }
        }
    }
}
