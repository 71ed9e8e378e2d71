/*
 * SEdialog with a list to pick one entry from; SelectedItem is the picked text (null if none).
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace ElreTec.View
{
    public class SEdialogWithList : SEdialog
    {
        private readonly ListBox _list = new ListBox { Width = 420, Height = 120 };

        public SEdialogWithList()
        {
            ClientSize = new System.Drawing.Size(460, 320);
            Body.Controls.Add(_list);
        }

        public List<string> ListSource
        {
            get { return _list.DataSource as List<string>; }
            set { _list.DataSource = value; }
        }

        public string SelectedItem
        {
            get { return _list.SelectedItem as string; }
        }
    }
}
