/*
 * Multi-column menu list control: items fill columns of twelve rows top to bottom, then left to
 * right, and the control sizes itself to fit them whenever MenuListItems is assigned. Painting is
 * double-buffered, and mouse movement tracks the hovered cell for highlighting. A click checks
 * that item alone, stores a copy as MenuListItemSelected and raises SectorSelected. OnPaint,
 * OnMouseMove and OnMouseDown each compute a cell rectangle from the item index with the same
 * column/row arithmetic, so a layout change must be made in all three together.
 */
using System;
using LorreNor;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Drawing.Drawing2D;

namespace SolveZa.SectorCtrl {
    internal class UCMenuList : UserControl {
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Width of every cell. It starts at 70 and CalcItemWidth only ever raises it, so it stays
        /// the widest padded text seen across all assignments of MenuListItems.
        /// </summary>
        private int _ItemWidth = 70;
        private readonly int _ItemHeight = 25;
        /// <summary>
        /// Rows per column: item i sits in column i / 12 and row i % 12.
        /// </summary>
        private readonly int _GroupCount = 12;
        /// <summary>
        /// Cell under the pointer, or Rectangle.Empty. OnPaint matches each cell against it by
        /// equality to pick the highlighted one.
        /// </summary>
        private Rectangle _RectangleMouseIn = Rectangle.Empty;
        private StringFormat _WriteFormat;
        private List<MenuListItem> _MenuListItems;
        /// <summary>
        /// Separate object built in OnSectorSelected, not one of the list's own items.
        /// </summary>
        private MenuListItem _MenuListItemSelected;
        /// <summary>
        /// Only Dispose() cleans up; the finalizer's Dispose(false) touches nothing managed.
        /// Clear empties the very list the caller assigned, because the setter keeps that
        /// reference.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if(disposing) {
                SectorSelected = null;
                _WriteFormat.Dispose();
                _MenuListItems.Clear();
                _MenuListItems = null;
            }
            if(disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent() {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Name = "UCMenuList";
            this.Size = new System.Drawing.Size(90, 25);
            this.ResumeLayout(false);
        }
        public List<MenuListItem> MenuListItems {
            get {
                return _MenuListItems;
            }
            // Assigning a list resizes the control at once, so the list must be non-null with its
            // text already set. Later edits to the same list do not resize.
            set {
                _MenuListItems = value;
                ClientResize();
            }
        }
        public MenuListItem MenuListItemSelected {
            get {
                return _MenuListItemSelected;
            }
        }
        public event SectorSelectedHandler SectorSelected;
        public UCMenuList() {
            InitializeComponent();
            // One shared format for all item text: left-aligned, vertically centred, single line,
            // no trimming.
            _WriteFormat = new StringFormat();
            _WriteFormat.Alignment = StringAlignment.Near;
            _WriteFormat.LineAlignment = StringAlignment.Center;
            _WriteFormat.Trimming = StringTrimming.None;
            _WriteFormat.FormatFlags = StringFormatFlags.NoWrap;
        }
        private void CalcItemWidth() {
            int textWidth;
            foreach(MenuListItem menuItem in MenuListItems) {
                // Adds 10 pixels of padding to the measured text. For example, text measuring 84
                // wide makes the cell 94 wide if that beats the current width.
                textWidth = TextRenderer.MeasureText(menuItem.MenuText, this.Font).Width + 10;
                if(_ItemWidth < textWidth) {
                    _ItemWidth = textWidth;
                }
            }
        }
        private void ClientResize() {
            CalcItemWidth();
            // Columns are the ceiling of count / 12, and height is a full 12 rows once count
            // reaches 12. So 30 items give 3 columns and 300 pixels of height, while 5 items give
            // 1 column and 125 pixels.
            int columnSize = Convert.ToInt32(Math.Ceiling(MenuListItems.Count / (decimal)_GroupCount));
            int width = columnSize * _ItemWidth;
            int height = MenuListItems.Count / _GroupCount > 0 ? _GroupCount * _ItemHeight : MenuListItems.Count * _ItemHeight;
            this.Size = new Size(width, height);
        }
        protected override void OnLoad(EventArgs e) {
            base.OnLoad(e);
        }
        protected override void OnLayout(LayoutEventArgs e) {
            base.OnLayout(e);
        }
        protected override void OnPaint(PaintEventArgs e) {
            BufferedGraphicsContext context = BufferedGraphicsManager.Current;
            // The buffer covers only the clip rectangle; everything is drawn off-screen and copied
            // to the screen in one Render call at the end.
            BufferedGraphics grBuffer = context.Allocate(e.Graphics, e.ClipRectangle);
            Graphics gr = grBuffer.Graphics;
            gr.Clear(this.BackColor);
            int index = 0;
            Rectangle rectangle = Rectangle.Empty;
            foreach(MenuListItem menuItem in this._MenuListItems) {
                // Example: index 13 gives column 1, row 1, so x = _ItemWidth and y = 25.
                int x = _ItemWidth * (index / _GroupCount);
                int y = _ItemHeight * (index % _GroupCount);
                rectangle = new Rectangle(x, y, _ItemWidth, _ItemHeight);
                string menuText = string.Empty;
                // Unchecked items get two spaces in place of the check mark so their text starts
                // at roughly the same place.
                if(menuItem.IsChecked) {
                    menuText = "√" + menuItem.MenuText;
                } else {
                    menuText = "  " + menuItem.MenuText;
                }
                // The hovered cell is filled, outlined and drawn with white text; all others get
                // plain ForeColor text.
                if(this._RectangleMouseIn.Equals(rectangle)) {
                    using(SolidBrush brush = new SolidBrush(Color.FromArgb(249, 107, 39))) {
                        gr.FillRectangle(brush, this._RectangleMouseIn);
                    }
                    using(Pen pen = new Pen(Color.FromArgb(193, 83, 31))) {
                        // Width and height are reduced by 1 so the outline's right and bottom
                        // edges fall inside the cell.
                        gr.DrawRectangle(pen, this._RectangleMouseIn.X, this._RectangleMouseIn.Y, this._RectangleMouseIn.Width - 1, this._RectangleMouseIn.Height - 1);
                    }
                    using(SolidBrush brush = new SolidBrush(Color.White)) {
                        gr.DrawString(menuText, this.Font, brush, this._RectangleMouseIn, this._WriteFormat);
                    }
                } else {
                    using(SolidBrush brush = new SolidBrush(this.ForeColor)) {
                        gr.DrawString(menuText, this.Font, brush, rectangle, this._WriteFormat);
                    }
                }
                index++;
            }
            // Render copies the buffer to the screen before the graphics and buffer are disposed.
            grBuffer.Render();
            gr.Dispose();
            grBuffer.Dispose();
        }
        protected override void OnSizeChanged(EventArgs e) {
            base.OnSizeChanged(e);
        }
        /// <summary>
        /// Empty: OnPaint clears the whole buffer with BackColor itself, so a separate background
        /// pass would only be overwritten.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e) {
        }
        protected override void OnMouseMove(MouseEventArgs e) {
            base.OnMouseMove(e);
            Rectangle rectangle = Rectangle.Empty;
            int x, y;
            // Stops at the first cell containing the pointer. Reaching the last item without a hit
            // clears the hover; with an empty list the loop never runs and the previous hover
            // stays.
            for(int i = 0; i < this._MenuListItems.Count; i++) {
                x = _ItemWidth * (i / _GroupCount);
                y = _ItemHeight * (i % _GroupCount);
                rectangle = new Rectangle(x, y, _ItemWidth, _ItemHeight);
                if(rectangle.Contains(e.Location)) {
                    this._RectangleMouseIn = rectangle;
                    break;
                } else if(i == this._MenuListItems.Count - 1) {
                    this._RectangleMouseIn = Rectangle.Empty;
                }
            }
            // Repaints on every move, even when the hovered cell did not change.
            this.Invalidate();
        }
        protected override void OnMouseEnter(EventArgs e) {
            base.OnMouseEnter(e);
        }
        protected override void OnMouseLeave(EventArgs e) {
            base.OnMouseLeave(e);
            // Leaving the control drops the highlight.
            this._RectangleMouseIn = Rectangle.Empty;
            this.Invalidate();
        }
        protected override void OnMouseDown(MouseEventArgs e) {
            base.OnMouseDown(e);
            Rectangle rectangle = Rectangle.Empty;
            int x, y;
            for(int i = 0; i < this._MenuListItems.Count; i++) {
                x = _ItemWidth * (i / _GroupCount);
                y = _ItemHeight * (i % _GroupCount);
                rectangle = new Rectangle(x, y, _ItemWidth, _ItemHeight);
                // A click outside every cell, such as the unused lower part of the last column,
                // does nothing.
                if(rectangle.Contains(e.Location)) {
                    OnSectorSelected(this._MenuListItems[i]);
                    return;
                }
            }
        }
        private void OnSectorSelected(MenuListItem sectorSelected) {
            foreach(MenuListItem menuItem in this._MenuListItems) {
                // Reference comparison: only the clicked item stays checked, so at most one item
                // is checked after a click.
                menuItem.IsChecked = menuItem == sectorSelected;
            }
            // A new object with the clicked item's text and value, marked checked.
            this._MenuListItemSelected = new MenuListItem();
            this._MenuListItemSelected.MenuText = sectorSelected.MenuText;
            this._MenuListItemSelected.MenuValue = sectorSelected.MenuValue;
            this._MenuListItemSelected.IsChecked = true;
            // Raised only when there are subscribers; the args carry MenuValue as SectorID and
            // MenuText as SectorName.
            if(this.SectorSelected != null) {
                SectorSelectedEventArgs args = new SectorSelectedEventArgs();
                args.SectorID = sectorSelected.MenuValue;
                args.SectorName = sectorSelected.MenuText;
                this.SectorSelected(this, args);
            }
        }
    }
}
