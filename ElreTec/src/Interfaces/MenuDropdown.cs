/*
 * Provides three menu containers that all report through an ItemClicked event carrying an item
 * index and data. Item -1 with null data is what the close button and dismissal send. DropDown is
 * a bordered user control sized by its designer. DropDownForm builds a close button and a
 * one-pixel separator in code, and moves them on resize so they stay at the bottom right.
 * PopupMenu is a borderless topmost form with a close button and a top separator, and it also
 * reports -1 when it loses activation. Each class raises the event through its own HandleClick,
 * which does nothing when no handler is attached.
 */
using System.Windows.Forms;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace ElreTec.Interfaces
{
    // Custom clickable list with dropdown length and data
    public partial class DropDown : UserControl
    {
        public event View.MenuDropDown.MenuItemClicked ItemClicked;

        /// <summary>
        /// Forwards the index and data unchanged. With no subscribers the click is ignored.
        /// </summary>
        protected void HandleClick(int item, object data)
        {
            if (ItemClicked != null)
            {
                ItemClicked(item, data);
            }
        }

        private void SetupDropdown()
        {
            SuspendLayout();
            BorderStyle = BorderStyle.FixedSingle;
            Name = "DropDownForm";
            ResumeLayout(false);
        }

        /// <summary>
        /// SetupDropdown runs after InitializeComponent, so its border and its Name of
        /// "DropDownForm" replace the designer's values.
        /// </summary>
        public DropDown() 
        {
            InitializeComponent();
            SetupDropdown();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            HandleClick(-1, null);
        }

        /// <summary>
        /// Repaints only when the control is larger than 86 by 50, the same limits DropDownForm
        /// uses for its bottom-right button. Any exception is swallowed, so a resize never throws.
        /// </summary>
        private void DropDown_Resize(object sender, EventArgs e)
        {
            try
            {
                if (Height > 50 && Width > 86)
                {
                    Invalidate();
                }
            }
            catch { }
        }
    }

    // Custom clickable list with dropdown length and data
    public class DropDownForm : UserControl
    {
        public event View.MenuDropDown.MenuItemClicked ItemClicked;

        protected void HandleClick(int item, object data)
        {
            if (ItemClicked != null)
            {
                ItemClicked(item, data);
            }
        }

        /// <summary>
        /// Positions are taken from the size at the time of the call: the button sits 86 from the
        /// right and 50 from the bottom, and the line sits 62 from the bottom with 5-pixel side
        /// margins. They stay there until the resize handler moves them.
        /// </summary>
        private void SetupDropdown()
        {
            btnClose = new Button();
            panel1 = new Panel();
            SuspendLayout();
            btnClose.FlatAppearance.BorderSize = 0;
            btnClose.FlatAppearance.MouseDownBackColor = Color.Silver;
            btnClose.FlatAppearance.MouseOverBackColor = Color.FromArgb(224, 224, 224);
            btnClose.FlatStyle = FlatStyle.Flat;
            btnClose.Font = new Font("Segoe UI", 11.25F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            btnClose.Location = new Point(Width - 86, Height - 50);
            btnClose.Name = "btnClose";
            btnClose.Size = new Size(76, 28);
            btnClose.TabIndex = 14;
            btnClose.Text = "CLOSE X";
            btnClose.TextAlign = ContentAlignment.MiddleRight;
            btnClose.UseVisualStyleBackColor = true;
            btnClose.Click += new EventHandler(btnClose_Click);
            panel1.BackColor = Color.Black;
            panel1.Location = new Point(5, Height - 62);
            panel1.Name = "panel1";
            panel1.Size = new Size(Width - 10, 1);
            panel1.TabIndex = 13;
            BorderStyle = BorderStyle.FixedSingle;
            Controls.Add(btnClose);
            Controls.Add(panel1);
            Name = "DropDownForm";
            ResumeLayout(false);
        }

        /// <summary>
        /// Hooks the resize handler and then calls SetupDropdown last. The btnClose and panel1
        /// fields end up pointing at the controls created there, and those are the ones the resize
        /// handler moves.
        /// </summary>
        private void InitializeComponent()
        {
            btnClose = new System.Windows.Forms.Button();
            panel1 = new System.Windows.Forms.Panel();
            SuspendLayout();
            btnClose.FlatAppearance.BorderSize = 0;
            btnClose.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Silver;
            btnClose.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            btnClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            btnClose.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            btnClose.Location = new System.Drawing.Point(this.Width - 86, this.Height - 50);
            btnClose.Name = "btnClose";
            btnClose.Size = new System.Drawing.Size(76, 28);
            btnClose.TabIndex = 14;
            btnClose.Text = "CLOSE X";
            btnClose.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            btnClose.UseVisualStyleBackColor = true;
            btnClose.Click += new System.EventHandler(btnClose_Click);
            panel1.BackColor = System.Drawing.Color.Black;
            panel1.Location = new System.Drawing.Point(5, this.Height - 62);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(this.Width - 10, 1);
            panel1.TabIndex = 13;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(btnClose);
            this.Controls.Add(panel1);
            this.Name = "DropDownForm";
            this.Resize += new System.EventHandler(this.DropDownForm_Resize);
            this.ResumeLayout(false);
            SetupDropdown();
        }
        #region Event Handlers

        private void btnClose_Click(object sender, EventArgs e)
        {
            HandleClick(-1, null);
        }

        /// <summary>
        /// At 397×167 the separator moves to y=117, 377 wide, and the 76×28 button to (311,130),
        /// leaving 10 pixels on the right and 9 below.
        /// </summary>
        private void DropDownForm_Resize(object sender, EventArgs e)
        {
            try
            {
                // The limits keep Height-50 and Width-86 positive, so neither control is placed at
                // a negative offset.
                if (Height > 50 && Width > 86)
                {
                    panel1.Location = new Point(5, Height - 50);
                    panel1.Size = new Size(Width - 10, 1);
                    btnClose.Location = new Point(Width - 86, Height - 37);
                    Invalidate();
                }
            }
            catch { }
        }

        #endregion

        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Panel panel1;
    }

    public partial class PopupMenu : Form
    {
        public event View.MenuDropDown.MenuItemClicked ItemClicked;

        protected void HandleClick(int item, object data)
        {
            if (ItemClicked != null)
            {
                ItemClicked(item, data);
            }
        }

        /// <summary>
        /// SetupDropdown runs after InitializeComponent so that it measures from the designer size.
        /// Deactivate makes any loss of activation report a close, just like the button.
        /// </summary>
        public PopupMenu()
        {
            InitializeComponent();
            SetupDropdown();
            this.Owner = Program.MainForm;
            Deactivate += new EventHandler(PopupMenu_Deactivate); ;
        }

        /// <summary>
        /// Passing true skips SetupDropdown, leaving a blank form with no close button or
        /// separator. Dismissal is still reported through Deactivate.
        /// </summary>
        public PopupMenu(bool empty)
        {
            InitializeComponent();
            if (!empty)
                SetupDropdown();
            this.Owner = Program.MainForm;

            Deactivate += new EventHandler(PopupMenu_Deactivate); ;
        }

        /// <summary>
        /// Fires when another window takes activation, for example a click outside the popup, and
        /// sends -1 with null data.
        /// </summary>
        void PopupMenu_Deactivate(object sender, EventArgs e)
        {
            HandleClick(-1, null);
        }

        #region Event Handlers

        private void btnClose_Click(object sender, EventArgs e)
        {
            HandleClick(-1, null);
        }
        #endregion
        /// <summary>
        /// With the designer width of 284 and no border, the 20×20 button lands at (254,10) and the
        /// line at y=35 is 274 wide. PopupMenu_Resize only repaints, so these positions keep their
        /// setup values after a resize.
        /// </summary>
        protected void SetupDropdown()
        {
            btnClose = new Button();
            panel1 = new Panel();
            panelTop = new Panel();
            SuspendLayout();
            btnClose.FlatAppearance.BorderSize = 0;
            btnClose.FlatAppearance.MouseDownBackColor = Color.Silver;
            btnClose.FlatAppearance.MouseOverBackColor = Color.FromArgb(224, 224, 224);
            btnClose.FlatStyle = FlatStyle.Flat;
            btnClose.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            btnClose.Location = new Point(Width - 30, 10);
            btnClose.Name = "btnClose";
            btnClose.Size = new Size(20, 20);
            btnClose.TabIndex = 1;
            btnClose.Text = "";
            btnClose.TextAlign = ContentAlignment.MiddleRight;
            btnClose.UseVisualStyleBackColor = true;
            btnClose.Click += new EventHandler(btnClose_Click);
            btnClose.BackgroundImage = ElreTec.Properties.Resources._14x14_luk_aktiv;
            btnClose.BackgroundImageLayout = ImageLayout.Stretch;
            panelTop.BackColor = Color.Black;
            panelTop.Location = new Point(5, 35);
            panelTop.Name = "panelTop";
            panelTop.Size = new Size(Width - 10, 1);
            panelTop.TabIndex = 3;
            Controls.Add(btnClose);
            Controls.Add(panelTop);
            Name = "DropDownForm";
            ResumeLayout(false);
        }

        private void PopupMenu_FormClosing(object sender, FormClosingEventArgs e)
        {

        }

        private void PopupMenu_Resize(object sender, EventArgs e)
        {
            try
            {
                if (Height > 50 && Width > 86)
                {
                    Invalidate();
                }
            }
            catch { }
        }

        /// <summary>
        /// Draws to Width-1 and Height-1 because a rectangle's outline covers one extra pixel on
        /// the right and bottom. This line is the form's only frame, since the form has no border.
        /// </summary>
        private void PopupMenu_Paint(object sender, PaintEventArgs e)
        {
            var pen = new Pen(Color.Black, 1f);
            e.Graphics.DrawRectangle(pen, 0, 0, Width-1, Height-1);
            pen.Dispose();
        }

        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panelTop;
    }
}
