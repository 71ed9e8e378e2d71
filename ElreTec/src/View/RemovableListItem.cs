/*
 * One entry of a list the user can remove entries from: the text, and a cross at the right end.
 * Clicking the cross raises OnDeleteItem, clicking elsewhere OnItemClicked, both with ListItem.
 * Everything is painted on the control itself, so its mouse events are the item's own. Name is
 * the item text, so a list can find the entry by key.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ElreTec.View
{
    public class RemovableListItem : UserControl
    {
        public delegate void DeleteItem(object item);
        public delegate void ItemClicked(object item, int count);

        public event DeleteItem OnDeleteItem;
        public event ItemClicked OnItemClicked;

        private string _itemText = "";

        public RemovableListItem()
        {
            DoubleBuffered = true;
            Height = 30;
            Margin = new Padding(3);
            BackColor = Color.White;
            Font = new Font("Arial", 11F);
        }

        public object ListItem { get; set; }

        public string ItemText
        {
            get { return _itemText; }
            set { _itemText = value ?? ""; Name = _itemText; Invalidate(); }
        }

        private Rectangle Cross
        {
            get { return new Rectangle(Width - Height, 0, Height, Height); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            TextRenderer.DrawText(e.Graphics, _itemText, Font, new Rectangle(6, 0, Width - Height - 6, Height), ForeColor,
                TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
            Rectangle c = Cross;
            c.Inflate(-10, -10);
            using (var pen = new Pen(Color.DimGray, 2))
            {
                e.Graphics.DrawLine(pen, c.Left, c.Top, c.Right, c.Bottom);
                e.Graphics.DrawLine(pen, c.Left, c.Bottom, c.Right, c.Top);
            }
            e.Graphics.DrawRectangle(Pens.LightGray, 0, 0, Width - 1, Height - 1);
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (Cross.Contains(e.Location))
                OnDeleteItem?.Invoke(ListItem);
            else
                OnItemClicked?.Invoke(ListItem, e.Clicks);
        }
    }
}
