/*
 * Wraps a UCMenuList so that a sector list can be placed as an item in a ToolStrip or in a
 * sub-menu's drop-down. The constructor creates the list control and hands it to
 * ToolStripControlHost, which keeps it as Control. The two properties read back from that control,
 * and GetPreferredSize decides how much room the strip gives the item. Callers fill the list and
 * subscribe to its SectorSelected event through UCMenuList after construction, as SectorBarButton
 * does when it builds its drop-down.
 */
using System;
using System.Windows.Forms;
using LorreNor;

namespace SolveZa.SectorCtrl
{
    /// <summary>
    /// Hosts a UCMenuList inside a ToolStrip, so a sector list can be a top-level entry or sit
    /// inside a sub-menu's drop-down. Every override below but GetPreferredSize only calls the
    /// base class; GetPreferredSize gives the hosted list's size when the item is not AutoSize, as
    /// mono lays a drop-down's items out by their preferred size.
    /// </summary>
    class ToolStripMenuBoxItem : ToolStripControlHost
    {
        /// <summary>
        /// Each item builds its own UCMenuList, so no two items share a list control. The list
        /// starts empty until a caller assigns MenuListItems.
        /// </summary>
        public ToolStripMenuBoxItem() :
            base(new UCMenuList())
        {

        }

        public UCMenuList UCMenuList
        {
            // Gives null if the hosted control is not a UCMenuList.
            get { return this.Control as UCMenuList; }
        }

        /// <summary>
        /// Nothing is cached here; each read asks the hosted list, so the value follows the list's
        /// own state at call time.
        /// </summary>
        public MenuListItem MenuListItemSelected
        {
            // Casts directly, so it throws where UCMenuList returns null.
            get { return ((UCMenuList)this.Control).MenuListItemSelected; }
        }

        #region override function

        /// <summary>
        /// ToolStripItem.AutoSize is true by default, so the hosted control's size is used only
        /// after a caller sets AutoSize to false, as SectorBarButton does for every item it
        /// creates.
        /// </summary>
        public override System.Drawing.Size GetPreferredSize(System.Drawing.Size constrainingSize)
        {
            // With AutoSize off, constrainingSize is ignored and the item takes the list's current
            // Size unchanged. For example, a list sized 200 by 150 gives a 200 by 150 item, so
            // resizing the list control is the way to resize the item.
            return this.AutoSize ? base.GetPreferredSize(constrainingSize) : this.Control.Size;
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
        }

        protected override void OnAvailableChanged(EventArgs e)
        {
            base.OnAvailableChanged(e);
        }

        protected override void OnBackColorChanged(EventArgs e)
        {
            base.OnBackColorChanged(e);
        }

        protected override void OnBoundsChanged()
        {
            base.OnBoundsChanged();
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
        }

        protected override void OnDisplayStyleChanged(EventArgs e)
        {
            base.OnDisplayStyleChanged(e);
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnDoubleClick(e);
        }

        protected override void OnDragDrop(DragEventArgs dragEvent)
        {
            base.OnDragDrop(dragEvent);
        }

        protected override void OnDragEnter(DragEventArgs dragEvent)
        {
            base.OnDragEnter(dragEvent);
        }

        protected override void OnDragLeave(EventArgs e)
        {
            base.OnDragLeave(e);
        }

        protected override void OnDragOver(DragEventArgs dragEvent)
        {
            base.OnDragOver(dragEvent);
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
        }

        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
        }

        protected override void OnForeColorChanged(EventArgs e)
        {
            base.OnForeColorChanged(e);
        }

        protected override void OnGiveFeedback(GiveFeedbackEventArgs giveFeedbackEvent)
        {
            base.OnGiveFeedback(giveFeedbackEvent);
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
        }

        /// <summary>
        /// The base call keeps the host's bounds in step when the hosted list is resized. Dropping
        /// it would leave the item at its old size in the strip.
        /// </summary>
        protected override void OnHostedControlResize(EventArgs e)
        {
            base.OnHostedControlResize(e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);
        }

        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
        }

        protected override void OnLocationChanged(EventArgs e)
        {
            base.OnLocationChanged(e);
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
        }

        protected override void OnMouseHover(EventArgs e)
        {
            base.OnMouseHover(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
        }

        protected override void OnMouseMove(MouseEventArgs mea)
        {
            base.OnMouseMove(mea);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
        }

        protected override void OnOwnerChanged(EventArgs e)
        {
            base.OnOwnerChanged(e);
        }

        protected override void OnOwnerFontChanged(EventArgs e)
        {
            base.OnOwnerFontChanged(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
        }

        protected override void OnParentBackColorChanged(EventArgs e)
        {
            base.OnParentBackColorChanged(e);
        }

        protected override void OnParentChanged(ToolStrip oldParent, ToolStrip newParent)
        {
            base.OnParentChanged(oldParent, newParent);
        }

        protected override void OnParentEnabledChanged(EventArgs e)
        {
            base.OnParentEnabledChanged(e);
        }

        protected override void OnParentForeColorChanged(EventArgs e)
        {
            base.OnParentForeColorChanged(e);
        }

        protected override void OnParentRightToLeftChanged(EventArgs e)
        {
            base.OnParentRightToLeftChanged(e);
        }

        protected override void OnQueryContinueDrag(QueryContinueDragEventArgs queryContinueDragEvent)
        {
            base.OnQueryContinueDrag(queryContinueDragEvent);
        }

        protected override void OnRightToLeftChanged(EventArgs e)
        {
            base.OnRightToLeftChanged(e);
        }

        /// <summary>
        /// The base call wires the hosted list's events so that they are raised again as this
        /// item's events. OnUnsubscribeControlEvents undoes this wiring when the control is
        /// detached.
        /// </summary>
        protected override void OnSubscribeControlEvents(Control control)
        {
            base.OnSubscribeControlEvents(control);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
        }

        protected override void OnUnsubscribeControlEvents(Control control)
        {
            base.OnUnsubscribeControlEvents(control);
        }

        protected override void OnValidated(EventArgs e)
        {
            base.OnValidated(e);
        }

        protected override void OnValidating(System.ComponentModel.CancelEventArgs e)
        {
            base.OnValidating(e);
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
        }

        #endregion
    }
}
