/*
 * A collapsible menu section: a header button with the title and an open/closed icon, and below
 * it either a list of items, an inline control (MenuControl) or a popup form (MenuPopup). Clicking
 * the header opens or closes the section and raises OnMenuDropDownChange with the section and a
 * boxed bool that is true when it has just collapsed. Clicking an item selects it and raises
 * OnMenuClick with the value given to AddMenuItem and the item's text. Items are found by their
 * value: SelectMenuItem(n) selects the item whose value converts to n, without raising a click.
 * With IsPopup the item list opens as a drop-down over the view instead of pushing it down.
 */
using ElreTec.Interfaces;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ElreTec.View
{
    /// <summary>
    /// Keeps one open flag and shows the open section in the first of three ways that applies: a
    /// MenuPopup form, a context-menu list when IsPopup is set, or the inline _list panel under the
    /// header. SetOpen changes the flag and the matching view. Every layout change ends in
    /// UpdateHeight, which resizes the whole control to the header plus any inline content, so the
    /// section itself grows and shrinks. Items keep their value, text and label together in _items.
    /// The current selection lives in _selected and shows as the selected colour and a bold font.
    /// </summary>
    public class MenuDropDown : UserControl
    {
        public delegate void DropDownMenuClick(object item, object data);
        public delegate void MenuItemClicked(int item, object data);

        public event DropDownMenuClick OnMenuClick;
        /// <summary>
        /// The data argument is a boxed bool, true when the section has just collapsed.
        /// </summary>
        public event DropDownMenuClick OnMenuDropDownChange;

        private class Item
        {
            public string Text;
            public object Value;
            public Label Label;
            /// <summary>
            /// Kept apart from Label.Visible because WinForms reports a label as invisible while
            /// its parent panel is hidden, and the panel is hidden whenever the section is closed.
            /// </summary>
            public bool Shown = true;
        }

        private readonly List<Item> _items = new List<Item>();
        private readonly Panel _header = new Panel();
        private readonly Panel _list = new Panel();
        private readonly ToolTip _tip = new ToolTip();
        private ContextMenuStrip _popupList;
        private Control _menuControl;
        private PopupMenu _menuPopup;
        private Item _selected;
        private bool _open;
        private bool _headerVisible = true;
        /// <summary>
        /// Set only while UpdateHeight resizes the control, so OnSizeChanged does not take that
        /// height as the header height.
        /// </summary>
        private bool _sizing;
        private int _headerHeight = 33;
        /// <summary>
        /// Time the MenuPopup last closed itself, used by ToggleByUser to ignore a header click
        /// that arrives right after.
        /// </summary>
        private DateTime _popupClosedAt;
        private string _title = "";
        private Font _buttonFont = new Font("Arial", 12F);
        private Image _buttonImage;
        private Image _showIcon, _hideIcon;

        public MenuDropDown()
        {
            DoubleBuffered = true;
            _header.Dock = DockStyle.Top;
            _header.Height = _headerHeight;
            _header.Paint += Header_Paint;
            _header.Click += (s, e) => ToggleByUser();
            _header.MouseEnter += (s, e) => { _header.BackColor = MouseOverBackColor; };
            _header.MouseLeave += (s, e) => { _header.BackColor = Color.Transparent; };
            _list.Dock = DockStyle.Fill;
            _list.AutoScroll = true;
            _list.Visible = false;
            // The list is added before the header so the header's Top dock is laid out first and
            // the Fill list gets the space left below it.
            Controls.Add(_list);
            Controls.Add(_header);
        }

        // Appearance set by the designers

        public string Title { get { return _title; } set { _title = value ?? ""; _header.Invalidate(); } }
        public bool BorderWhenExpanded { get; set; }
        public bool ButtonFrame { get; set; }
        public bool Highlight { get; set; }
        public bool Underline { get; set; }
        public bool IsPopup { get; set; }
        public Font ButtonFont { get { return _buttonFont; } set { _buttonFont = value; _header.Invalidate(); } }
        public Image ButtonImage { get { return _buttonImage; } set { _buttonImage = value; _header.Invalidate(); } }
        public Color ButtonSelectedColor { get; set; } = Color.White;
        public Color ButtonUnselectedColor { get; set; } = Color.White;
        public Color MouseOverBackColor { get; set; } = Color.Transparent;
        public int ButtonWidth { get; set; }
        public int MaxHeight { get; set; } = 300;
        public string HelpText { get { return _tip.GetToolTip(_header); } set { _tip.SetToolTip(_header, value); } }
        public Image ShowIcon { get { return _showIcon; } set { _showIcon = value; _header.Invalidate(); } }
        public Image HideIcon { get { return _hideIcon; } set { _hideIcon = value; _header.Invalidate(); } }
        public ContentAlignment IconAlignment { get; set; } = ContentAlignment.MiddleLeft;
        public Padding MenuPadding { get; set; }

        /// <summary>
        /// False hides the header, leaving only what is open below it.
        /// </summary>
        public bool HeaderVisible
        {
            get { return _headerVisible; }
            set { _headerVisible = value; _header.Visible = value; UpdateHeight(); }
        }

        /// <summary>
        /// A control shown inline below the header while the section is open. A DropDown's item
        /// clicks come out as OnMenuClick.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Control MenuControl
        {
            get { return _menuControl; }
            set
            {
                // Only the old control is taken out of the panel.
                if (_menuControl != null)
                    _list.Controls.Remove(_menuControl);
                _menuControl = value;
                if (value is DropDown dd)
                    dd.ItemClicked += (i, d) => { if (i >= 0) OnMenuClick?.Invoke(i, d); };
                if (value != null)
                {
                    // The control is placed at the menu's left padding, at the top of the list
                    // panel.
                    value.Location = new Point(MenuPadding.Left, 0);
                    _list.Controls.Add(value);
                }
                UpdateHeight();
            }
        }

        /// <summary>
        /// A popup form shown under the header while the section is open; its close (-1) closes
        /// the section.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public PopupMenu MenuPopup
        {
            get { return _menuPopup; }
            set
            {
                _menuPopup = value;
                if (value != null)
                    value.ItemClicked += (i, d) =>
                    {
                        // A close from the popup counts only while the section is open, and it
                        // raises the same collapsed notice as a header click.
                        if (i < 0 && _open)
                        {
                            _popupClosedAt = DateTime.Now;
                            SetOpen(false);
                            OnMenuDropDownChange?.Invoke(this, true);
                        }
                    };
            }
        }

        /// <summary>
        /// The height a designer gives the closed section is the header's height.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            // Example: a designer sets Height to 40 on a closed, visible section, so the header
            // and _headerHeight become 40. Open sections, a hidden header and UpdateHeight's own
            // resizes are left out.
            if (!_sizing && !_open && _headerVisible && Height > 0)
                _headerHeight = _header.Height = Height;
            base.OnSizeChanged(e);
        }

        // Items

        public void AddMenuItem(string text, object value)
        {
            var item = new Item { Text = text, Value = value };
            // The label takes the font, colours, width and padding in force now; later changes to
            // them do not restyle labels already added, apart from what Select sets.
            item.Label = new Label
            {
                Text = text,
                AutoSize = false,
                Height = 26,
                Width = Math.Max(10, Width - 4),
                Font = ButtonFont,
                ForeColor = ButtonUnselectedColor,
                TextAlign = ContentAlignment.MiddleLeft,
                Padding = new Padding(MenuPadding.Left, 0, 0, 0),
                Cursor = Cursors.Hand
            };
            item.Label.Click += (s, e) => ItemClick(item);
            item.Label.MouseEnter += (s, e) => { ((Label)s).BackColor = MouseOverBackColor; };
            item.Label.MouseLeave += (s, e) => { ((Label)s).BackColor = Color.Transparent; };
            _items.Add(item);
            LayoutItems();
        }

        public void RemoveAllMenuItems()
        {
            foreach (var i in _items)
                _list.Controls.Remove(i.Label);
            _items.Clear();
            _selected = null;
            LayoutItems();
        }

        public void MenuItemEnabled(object value, bool enabled)
        {
            // Values match by object.Equals, so a boxed int 3 matches 3 but not a long 3. Every
            // matching item changes, not only the first.
            foreach (var i in _items.FindAll(x => Equals(x.Value, value)))
            {
                i.Label.Enabled = enabled;
                // Disabled items are shown gray; enabling one restores the selected or unselected
                // colour.
                i.Label.ForeColor = enabled ? (i == _selected ? ButtonSelectedColor : ButtonUnselectedColor) : Color.Gray;
            }
        }

        public void MenuItemVisible(object value, bool visible)
        {
            foreach (var i in _items.FindAll(x => Equals(x.Value, value)))
            {
                i.Shown = visible;
                i.Label.Visible = visible;
            }
            // Relayout so the hidden items no longer take up room in the list or the height.
            LayoutItems();
        }

        /// <summary>
        /// Selects the item whose value converts to this number; raises no click.
        /// </summary>
        public void SelectMenuItem(int value)
        {
            foreach (var i in _items)
            {
                // Strings are skipped even though they are IConvertible, so an item with value "5"
                // never matches 5. Enums and numbers convert, and the first match wins.
                if (i.Value is IConvertible && !(i.Value is string) && Convert.ToInt32(i.Value) == value)
                {
                    Select(i);
                    return;
                }
            }
        }

        public void ClearSelection()
        {
            Select(null);
        }

        private void Select(Item item)
        {
            _selected = item;
            foreach (var i in _items)
            {
                // Disabled items stay gray even when selected.
                i.Label.ForeColor = !i.Label.Enabled ? Color.Gray : i == item ? ButtonSelectedColor : ButtonUnselectedColor;
                i.Label.Font = i == item ? new Font(ButtonFont, FontStyle.Bold) : ButtonFont;
            }
        }

        private void ItemClick(Item item)
        {
            // Clicks on disabled items are ignored.
            if (!item.Label.Enabled)
                return;
            Select(item);
            // The popup list closes before OnMenuClick is raised.
            if (IsPopup)
                CloseMenu();
            OnMenuClick?.Invoke(item.Value, item.Text);
        }

        private void LayoutItems()
        {
            int y = 0;
            foreach (var i in _items)
            {
                // In popup mode labels are never added to the panel; ShowPopupList builds menu
                // entries from _items instead.
                if (!_list.Controls.Contains(i.Label) && !IsPopup)
                    _list.Controls.Add(i.Label);
                i.Label.Location = new Point(0, y);
                // Hidden items keep their place but do not move y on. With 26-pixel labels A,
                // hidden B and C, A sits at 0 and both B and C at 26.
                if (i.Shown)
                    y += i.Label.Height;
            }
            UpdateHeight();
        }

        // Open and close

        public void OpenMenu()
        {
            SetOpen(true);
        }

        public void CloseMenu()
        {
            SetOpen(false);
        }

        private void ToggleByUser()
        {
            // A click on the header that closed the popup must not open it again at once.
            if (_menuPopup != null && (DateTime.Now - _popupClosedAt).TotalMilliseconds < 300)
                return;
            SetOpen(!_open);
            // After the toggle, !_open is true exactly when the section has just collapsed.
            OnMenuDropDownChange?.Invoke(this, !_open);
        }

        private void SetOpen(bool open)
        {
            _open = open;
            if (_menuPopup != null)
            {
                if (open && !_menuPopup.Visible)
                {
                    // The form is placed in screen coordinates, right below the header.
                    _menuPopup.Location = PointToScreen(new Point(0, _headerHeight));
                    _menuPopup.Show();
                    _menuPopup.BringToFront();
                }
                else if (!open && _menuPopup.Visible)
                    _menuPopup.Hide();
            }
            else if (IsPopup)
            {
                if (open)
                    ShowPopupList();
                else if (_popupList != null)
                    _popupList.Close();
            }
            // The header is repainted for the new show or hide icon and highlight.
            _header.Invalidate();
            UpdateHeight();
        }

        private void ShowPopupList()
        {
            // A new list is built on each open, so it reflects the current items, enabled states
            // and selection.
            _popupList = new ContextMenuStrip();
            foreach (var i in _items)
            {
                var item = i;
                if (!item.Shown)
                    continue;
                var mi = new ToolStripMenuItem(item.Text) { Enabled = item.Label.Enabled, Checked = item == _selected };
                mi.Click += (s, e) => ItemClick(item);
                _popupList.Items.Add(mi);
            }
            // Closing the list by clicking elsewhere only resets the flag and repaints; no
            // OnMenuDropDownChange is raised.
            _popupList.Closed += (s, e) => { if (_open) { _open = false; _header.Invalidate(); } };
            _popupList.Show(this, new Point(0, _headerHeight));
        }

        private void UpdateHeight()
        {
            int content = 0;
            // Only the inline mode adds height; the popup modes draw outside the control.
            bool inline = _open && _menuPopup == null && !IsPopup;
            if (inline)
            {
                if (_menuControl != null)
                    content = _menuControl.Height;
                else
                    foreach (var i in _items)
                        if (i.Shown)
                            content += i.Label.Height;
                // Example: 15 shown 26-pixel items give 390, which MaxHeight 300 cuts to 300, and
                // the panel scrolls the rest. A MaxHeight of zero or below gives 1.
                content = Math.Min(content, Math.Max(MaxHeight, 1));
            }
            _list.Visible = inline;
            _sizing = true;
            // With the header hidden and the section closed, the control's height becomes 0.
            Height = (_headerVisible ? _headerHeight : 0) + content;
            _sizing = false;
        }

        private void Header_Paint(object sender, PaintEventArgs e)
        {
            var g = e.Graphics;
            // A positive ButtonWidth narrows the painted button, but never beyond the header's
            // width.
            int w = ButtonWidth > 0 ? Math.Min(ButtonWidth, _header.Width) : _header.Width;
            if (_buttonImage != null)
                g.DrawImage(_buttonImage, new Rectangle(0, 0, w, _header.Height));
            Image icon = _open ? _hideIcon : _showIcon;
            int x = MenuPadding.Left;
            if (icon != null)
            {
                bool left = IconAlignment == ContentAlignment.MiddleLeft || IconAlignment == ContentAlignment.TopLeft || IconAlignment == ContentAlignment.BottomLeft;
                // Any left alignment puts the icon 4 pixels from the left edge; every other
                // alignment puts it 4 pixels from the right edge.
                int ix = left ? 4 : w - icon.Width - 4;
                g.DrawImage(icon, ix, (_header.Height - icon.Height) / 2, icon.Width, icon.Height);
                if (left)
                    x = Math.Max(x, ix + icon.Width + 6);
            }
            // Disabled headers are gray; the selected colour is used only when Highlight is set
            // and the section is open.
            Color c = Enabled ? (Highlight && _open ? ButtonSelectedColor : ButtonUnselectedColor) : Color.Gray;
            TextRenderer.DrawText(g, _title, _buttonFont, new Rectangle(x, 0, w - x, _header.Height), c,
                TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
            using (var pen = new Pen(ButtonUnselectedColor))
            {
                if (ButtonFrame || (BorderWhenExpanded && _open))
                    g.DrawRectangle(pen, 0, 0, w - 1, _header.Height - 1);
                if (Underline)
                    g.DrawLine(pen, 0, _header.Height - 1, w, _header.Height - 1);
            }
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            // The header is repainted so its title colour follows the enabled state.
            _header.Invalidate();
        }
    }
}
