/*
 * Implements a one-point K-line drawing object that shows user-entered text at its anchor point.
 * An object made with a position starts in edit mode. Its first mouse-down opens a modal config
 * form, and confirming with non-empty text stores the text, size and colour, leaves edit mode and
 * rebuilds the hit-test region. When the form closes, the owning list gets a synthetic mouse-up,
 * and the object is removed if it still has no text. A double-click on the selected object reopens
 * the form to edit it. Painting and hit testing both size the text box by measuring the text in
 * the chosen font.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CyriTo;
using LorreNor;

namespace SolveZa.KLineDrawTools
{
    public class DrawText : DrawObject
    {
        /// <summary>
        /// Raised with `false` when the config form closes.
        /// </summary>
        public delegate void DrawTextCloseDelegate(bool isClosed);
        public event DrawTextCloseDelegate DrawTextClosed;
        /// <summary>
        /// True while the text is still being entered; no text is painted and no text box is added
        /// to the hit path during that time.
        /// </summary>
        private bool FlagRichTextBoxEdit;
        private string _strText;
        public DrawTextConfigForm PopUpForm;

        private int _currentFontSize;
        private Color _currentTextColor;

        /// <summary>
        /// Width of the text box: the measured text width rounded up, or 12 when there is no text.
        /// </summary>
        private int _richTextBoxWidth
        {
            get
            {
                if (!string.IsNullOrEmpty(_strText))
                    return (int)Math.Ceiling(QuoteFontManager.GraphicsMeasure.MeasureString(_strText, CurrentFont).Width);
                return 12;
            }
        }

        /// <summary>
        /// Height of the text box, found the same way as the width.
        /// </summary>
        private int _richTextBoxHeight
        {
            get
            {
                if (!string.IsNullOrEmpty(_strText))
                    return (int)Math.Ceiling(QuoteFontManager.GraphicsMeasure.MeasureString(_strText, CurrentFont).Height);
                return 12;
            }
        }

        /// <summary>
        /// Maps the chosen size to a shared font. Only even sizes from 8 to 24 have a font of their
        /// own; any other value, such as 0 or 13, falls back to `Font12`.
        /// </summary>
        private Font CurrentFont
        {
            get
            {
                if (_currentFontSize > 0)
                {
                    switch (_currentFontSize)
                    {
                        case 8:
                            return QuoteFontManager.CurrentQuoteFont.Font8;
                        case 10:
                            return QuoteFontManager.CurrentQuoteFont.Font10;
                        case 12:
                            return QuoteFontManager.CurrentQuoteFont.Font12;
                        case 14:
                            return QuoteFontManager.CurrentQuoteFont.Font14;
                        case 16:
                            return QuoteFontManager.CurrentQuoteFont.Font16;
                        case 18:
                            return QuoteFontManager.CurrentQuoteFont.Font18;
                        case 20:
                            return QuoteFontManager.CurrentQuoteFont.Font20;
                        case 22:
                            return QuoteFontManager.CurrentQuoteFont.Font22;
                        case 24:
                            return QuoteFontManager.CurrentQuoteFont.Font24;

                    }
                }
                return QuoteFontManager.CurrentQuoteFont.Font12;

            }

        }
        public DrawText()
        {
            this.KeyPointsCount = 1;
            // One key point, the text's top-left anchor, with its bar index in the K-line.
            KeyPoints = new Point[KeyPointsCount];
            KeyPointIndexInKLine = new int[KeyPointsCount];
            this.MouseCursor = Cursors.Cross;
            PopUpForm = new DrawTextConfigForm(Color.Red, 12, "");
            // The closing hook is attached only to the form built here.
            PopUpForm.Shell.FormClosing += Shell_FormClosing;
        }

        void Shell_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (DrawTextClosed != null)
            {
                DrawTextClosed(false);
            }
            // `ConfirmBtnClicked` is subscribed again on each showing, so it is removed here so
            // confirms do not fire more than once.
            PopUpForm.ConfirmBtnClicked -= PopUpForm_ConfirmBtnClicked;
            FlagRichTextBoxEdit = false;
            if (GList != null)
            {
                // Sends the owning list a left-button mouse-up at the form's location, which
                // finishes the drawing operation in the list.
                GList.MouseUp(this, new MouseEventArgs(MouseButtons.Left, 1, PopUpForm.Location.X, PopUpForm.Location.Y, 0));
                if (string.IsNullOrEmpty(_strText))
                {
                    // A text object closed without text is dropped from the drawing.
                    GList.DrawList.Remove(this);
                }
            }
        }

        /// <summary>
        /// DrawText 第一个参数就是原始位置
        /// </summary>
        public DrawText(int x1, int y1, int pointIndex, GraphicsList parentList)
            : this()
        {
            // The anchor and its bar index come from where the user first clicked.
            ParentList = parentList;
            StartPoint = new Point(x1, y1);
            KeyPoints[0] = StartPoint;
            KeyPointIndexInKLine[0] = pointIndex;
            // A new object starts in edit mode, so its first mouse-down opens the form.
            FlagRichTextBoxEdit = true;
            _strText = "";
        }

        public override void DrawPath(Graphics graphics)
        {
            if (!string.IsNullOrEmpty(_strText) && !FlagRichTextBoxEdit)
            {
                // The box is placed at the anchor and sized by the measured text; it is outlined
                // only when key points are to be shown.
                var rec = new Rectangle(Convert.ToInt32(KeyPoints[0].X), Convert.ToInt32(KeyPoints[0].Y), _richTextBoxWidth, _richTextBoxHeight);
                graphics.DrawString(_strText, CurrentFont, new SolidBrush(_currentTextColor), rec, QuoteDrawService.StringFormat_VCenter_HLeft);
                if (DrawKeyPoint)
                {
                    graphics.DrawRectangle(QuoteDrawService.PenVolume, rec);
                }
            }
        }

        public override void MouseMove(MouseEventArgs e, Point p, int pIndex)
        {
            if (FlagSelected)
            {
                // A selected object moves as a whole; otherwise a selected key point is moved
                // alone.
                MoveLine(LastPoint, LastPointIndexInKline, p, pIndex);
                return;
            }
            if (FlagKeyPointSelect)
            {
                MoveSpecifiedPoint(p, pIndex, SelectedPointIndex);
            }
        }

        public override void MouseUp(MouseEventArgs e, Point p, int pIndex)
        {
            // The hit region is rebuilt after every mouse-up so it follows any move.
            RecordPath();
        }
        public override void MouseDown(MouseEventArgs e, Point p, int pIndex)
        {
            // Mouse-downs open the form only while the object is in edit mode.
            if (!FlagRichTextBoxEdit)
                return;
            if (PopUpForm == null || PopUpForm.IsDisposed)
            {
                PopUpForm = new DrawTextConfigForm(Color.Red, 12, "");
            }
            // An already visible form is not shown again.
            if (PopUpForm.Visible)
            {
                return;
            }
            PopUpForm.Location = p;
            PopUpForm.ConfirmBtnClicked += PopUpForm_ConfirmBtnClicked;
            // `ShowDialog` blocks until the form closes, so text and flags are already set from
            // the confirm when this returns.
            PopUpForm.ShowDialog(Win32Window.GetInstance());
            LogUtilities.LogMessage("jdoe DrawText ShowDialog location : " + p.X + " , " + p.Y);

        }

        private void PopUpForm_ConfirmBtnClicked(string message, int fontsize, Color color)
        {
            _strText = message;
            _currentFontSize = fontsize;
            _currentTextColor = color;
            // Empty text keeps the object in edit mode, and its hit region is not rebuilt.
            if (!string.IsNullOrEmpty(_strText))
            {
                FlagRichTextBoxEdit = false;
                RecordPath();
            }
        }
        public override void RecordPath()
        {
            // The path is rebuilt from nothing each time. With text, it is the text rectangle
            // widened by a pen whose width is the font size, which widens the clickable area.
            GPath.Reset();
            if (!string.IsNullOrEmpty(_strText) && !FlagRichTextBoxEdit)
            {
                if (_richTextBoxWidth > 0)
                    GPath.AddRectangle(new RectangleF(KeyPoints[0].X, KeyPoints[0].Y, _richTextBoxWidth, _richTextBoxHeight));

                var pen = new Pen(this._currentTextColor, this._currentFontSize);
                GPath.Widen(pen);
                pen.Dispose();
            }
            else
            {
                // While editing or without text, no shape is added before widening.
                var p = new Pen(Color.Yellow, 8);
                GPath.Widen(p);
                p.Dispose();
            }
            if (RegPath != null)
                RegPath.Dispose();
            RegPath = new Region(GPath);
        }

        public override void OnMouseDoubleClick(object sender, MouseEventArgs e)
        {
            base.OnMouseDoubleClick(sender, e);
            // A recreated form is seeded with the current text, size and colour, so the user edits
            // the existing values.
            if (PopUpForm == null || PopUpForm.IsDisposed)
            {
                PopUpForm = new DrawTextConfigForm(this._currentTextColor, this._currentFontSize, _strText);
            }
            if (PopUpForm.Visible)
                return;
            // Editing is reached only on an object that is already selected.
            if (!FlagSelected)
                return;
            PopUpForm.Location = new Point(e.X, e.Y);
            PopUpForm.ConfirmBtnClicked += PopUpForm_ConfirmBtnClicked;
            PopUpForm.ShowDialog();
        }
    }
}
