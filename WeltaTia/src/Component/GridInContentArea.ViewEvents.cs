/*
 * Sets up six AdvBandedGridView views (viewM1 to viewM4, viewS1, viewS2) and the toolbar items
 * that sit above them in this control. InitialDefaultUI loads the toolbar glyphs, gives every view
 * the same focus and selection colours, and attaches each view's Click and CustomColumnDisplayText
 * handlers, while RegisterEvent attaches the toolbar ItemClick handlers. The per-view handlers do
 * no work of their own: they forward to shared helpers (MouseRightClick, GridGotFocus,
 * GridLostFocus), so behaviour is kept in one place for all six views. Both setup methods add
 * event subscriptions, so each should run once per instance or the handlers fire more than once.
 */
namespace WeltaTia.Component {
    using DevExpress.Utils;
    using DevExpress.XtraBars;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraGrid;
    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraGrid.Views.Base;
    using DevExpress.XtraGrid.Views.BandedGrid;
    using DevExpress.XtraGrid.Views.Grid;
    using DevExpress.XtraLayout;
    using WeltaTia;
    using WeltaTia.Component;
    using WeltaTia.Entity;
    using static WeltaTia.Entity.DelegateEvent;
    using EmGraph.Component;
    using DraviNix;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public partial class GridInContentArea : UserControl {

        /// <summary>
        /// 初始化默认的UI
        /// </summary>
        private void InitialDefaultUI() {
            // Every toolbar glyph is taken from the same image file, icon2.png, through the
            // client's UIService, passing a pixel offset into that image and a 16x16 size; only
            // the offset differs between items, so a changed icon means a changed offset here.
            this.ClearAllNorm.Glyph = ClientCallBack.GetInstance().UIService.GetImage("icon2.png", new Point(0x110, 0), new System.Drawing.Size(0x10, 0x10));
            this.ModifyNorm.Glyph = ClientCallBack.GetInstance().UIService.GetImage("icon2.png", new Point(0x410, 0), new System.Drawing.Size(0x10, 0x10));
            this.DeleteNorm.Glyph = ClientCallBack.GetInstance().UIService.GetImage("icon2.png", new Point(0x170, 0), new System.Drawing.Size(0x10, 0x10));
            this.UpMoveNorm.Glyph = ClientCallBack.GetInstance().UIService.GetImage("icon2.png", new Point(320, 0x10), new System.Drawing.Size(0x10, 0x10));
            this.DownMoveNorm.Glyph = ClientCallBack.GetInstance().UIService.GetImage("icon2.png", new Point(0x150, 0x10), new System.Drawing.Size(0x10, 0x10));
            this.HelpNorm.Glyph = ClientCallBack.GetInstance().UIService.GetImage("icon2.png", new Point(240, 0x10), new System.Drawing.Size(0x10, 0x10));
            // The focused cell, the focused row and HideSelectionRow of each view all get the same
            // colour pair with white text, and each colour needs its matching UseBackColor or
            // UseForeColor flag set to true or the view keeps its default look; GridGotFocus and
            // GridLostFocus later rewrite the focused-cell part of this.
            this.viewM1.Appearance.FocusedCell.BackColor = Color.FromArgb(0xf9, 0x6b, 0x27);
            this.viewM1.Appearance.FocusedCell.Options.UseBackColor = true;
            this.viewM1.Appearance.FocusedCell.ForeColor = Color.White;
            this.viewM1.Appearance.FocusedCell.Options.UseForeColor = true;
            this.viewM1.Appearance.FocusedRow.BackColor = Color.FromArgb(0xf9, 0x6b, 0x27);
            this.viewM1.Appearance.FocusedRow.Options.UseBackColor = true;
            this.viewM1.Appearance.FocusedRow.ForeColor = Color.White;
            this.viewM1.Appearance.FocusedRow.Options.UseForeColor = true;
            // HideSelectionRow is the DevExpress appearance for selected rows while the view
            // itself does not have focus; giving it the focused colours keeps the selection
            // visible after the user moves to another control.
            this.viewM1.Appearance.HideSelectionRow.BackColor = Color.FromArgb(0xf9, 0x6b, 0x27);
            this.viewM1.Appearance.HideSelectionRow.Options.UseBackColor = true;
            this.viewM1.Appearance.HideSelectionRow.ForeColor = Color.White;
            this.viewM1.Appearance.HideSelectionRow.Options.UseForeColor = true;
            // Each view gets its own pair of handlers, but they all behave the same: clicks go to
            // MouseRightClick and DBNull cells are shown as "--".
            this.viewM1.Click += new EventHandler(this.viewM1_Click);
            this.viewM1.CustomColumnDisplayText += new CustomColumnDisplayTextEventHandler(this.viewM1_CustomColumnDisplayText);
            // Same appearance block and handler wiring as viewM1, repeated for viewM2; the six
            // blocks must stay in step if the colours change.
            this.viewM2.Appearance.FocusedCell.BackColor = Color.FromArgb(0xf9, 0x6b, 0x27);
            this.viewM2.Appearance.FocusedCell.Options.UseBackColor = true;
            this.viewM2.Appearance.FocusedCell.ForeColor = Color.White;
            this.viewM2.Appearance.FocusedCell.Options.UseForeColor = true;
            this.viewM2.Appearance.FocusedRow.BackColor = Color.FromArgb(0xf9, 0x6b, 0x27);
            this.viewM2.Appearance.FocusedRow.Options.UseBackColor = true;
            this.viewM2.Appearance.FocusedRow.ForeColor = Color.White;
            this.viewM2.Appearance.FocusedRow.Options.UseForeColor = true;
            this.viewM2.Appearance.HideSelectionRow.BackColor = Color.FromArgb(0xf9, 0x6b, 0x27);
            this.viewM2.Appearance.HideSelectionRow.Options.UseBackColor = true;
            this.viewM2.Appearance.HideSelectionRow.ForeColor = Color.White;
            this.viewM2.Appearance.HideSelectionRow.Options.UseForeColor = true;
            this.viewM2.Click += new EventHandler(this.viewM2_Click);
            this.viewM2.CustomColumnDisplayText += new CustomColumnDisplayTextEventHandler(this.viewM2_CustomColumnDisplayText);
            this.viewM3.Appearance.FocusedCell.BackColor = Color.FromArgb(0xf9, 0x6b, 0x27);
            this.viewM3.Appearance.FocusedCell.Options.UseBackColor = true;
            this.viewM3.Appearance.FocusedCell.ForeColor = Color.White;
            this.viewM3.Appearance.FocusedCell.Options.UseForeColor = true;
            this.viewM3.Appearance.FocusedRow.BackColor = Color.FromArgb(0xf9, 0x6b, 0x27);
            this.viewM3.Appearance.FocusedRow.Options.UseBackColor = true;
            this.viewM3.Appearance.FocusedRow.ForeColor = Color.White;
            this.viewM3.Appearance.FocusedRow.Options.UseForeColor = true;
            this.viewM3.Appearance.HideSelectionRow.BackColor = Color.FromArgb(0xf9, 0x6b, 0x27);
            this.viewM3.Appearance.HideSelectionRow.Options.UseBackColor = true;
            this.viewM3.Appearance.HideSelectionRow.ForeColor = Color.White;
            this.viewM3.Appearance.HideSelectionRow.Options.UseForeColor = true;
            this.viewM3.Click += new EventHandler(this.viewM3_Click);
            this.viewM3.CustomColumnDisplayText += new CustomColumnDisplayTextEventHandler(this.viewM3_CustomColumnDisplayText);
            this.viewM4.Appearance.FocusedCell.BackColor = Color.FromArgb(0xf9, 0x6b, 0x27);
            this.viewM4.Appearance.FocusedCell.Options.UseBackColor = true;
            this.viewM4.Appearance.FocusedCell.ForeColor = Color.White;
            this.viewM4.Appearance.FocusedCell.Options.UseForeColor = true;
            this.viewM4.Appearance.FocusedRow.BackColor = Color.FromArgb(0xf9, 0x6b, 0x27);
            this.viewM4.Appearance.FocusedRow.Options.UseBackColor = true;
            this.viewM4.Appearance.FocusedRow.ForeColor = Color.White;
            this.viewM4.Appearance.FocusedRow.Options.UseForeColor = true;
            this.viewM4.Appearance.HideSelectionRow.BackColor = Color.FromArgb(0xf9, 0x6b, 0x27);
            this.viewM4.Appearance.HideSelectionRow.Options.UseBackColor = true;
            this.viewM4.Appearance.HideSelectionRow.ForeColor = Color.White;
            this.viewM4.Appearance.HideSelectionRow.Options.UseForeColor = true;
            this.viewM4.Click += new EventHandler(this.viewM4_Click);
            this.viewM4.CustomColumnDisplayText += new CustomColumnDisplayTextEventHandler(this.viewM4_CustomColumnDisplayText);
            // The two S views are set up exactly like the four M views.
            this.viewS1.Appearance.FocusedCell.BackColor = Color.FromArgb(0xf9, 0x6b, 0x27);
            this.viewS1.Appearance.FocusedCell.Options.UseBackColor = true;
            this.viewS1.Appearance.FocusedCell.ForeColor = Color.White;
            this.viewS1.Appearance.FocusedCell.Options.UseForeColor = true;
            this.viewS1.Appearance.FocusedRow.BackColor = Color.FromArgb(0xf9, 0x6b, 0x27);
            this.viewS1.Appearance.FocusedRow.Options.UseBackColor = true;
            this.viewS1.Appearance.FocusedRow.ForeColor = Color.White;
            this.viewS1.Appearance.FocusedRow.Options.UseForeColor = true;
            this.viewS1.Appearance.HideSelectionRow.BackColor = Color.FromArgb(0xf9, 0x6b, 0x27);
            this.viewS1.Appearance.HideSelectionRow.Options.UseBackColor = true;
            this.viewS1.Appearance.HideSelectionRow.ForeColor = Color.White;
            this.viewS1.Appearance.HideSelectionRow.Options.UseForeColor = true;
            this.viewS1.Click += new EventHandler(this.viewS1_Click);
            this.viewS1.CustomColumnDisplayText += new CustomColumnDisplayTextEventHandler(this.viewS1_CustomColumnDisplayText);
            this.viewS2.Appearance.FocusedCell.BackColor = Color.FromArgb(0xf9, 0x6b, 0x27);
            this.viewS2.Appearance.FocusedCell.Options.UseBackColor = true;
            this.viewS2.Appearance.FocusedCell.ForeColor = Color.White;
            this.viewS2.Appearance.FocusedCell.Options.UseForeColor = true;
            this.viewS2.Appearance.FocusedRow.BackColor = Color.FromArgb(0xf9, 0x6b, 0x27);
            this.viewS2.Appearance.FocusedRow.Options.UseBackColor = true;
            this.viewS2.Appearance.FocusedRow.ForeColor = Color.White;
            this.viewS2.Appearance.FocusedRow.Options.UseForeColor = true;
            this.viewS2.Appearance.HideSelectionRow.BackColor = Color.FromArgb(0xf9, 0x6b, 0x27);
            this.viewS2.Appearance.HideSelectionRow.Options.UseBackColor = true;
            this.viewS2.Appearance.HideSelectionRow.ForeColor = Color.White;
            this.viewS2.Appearance.HideSelectionRow.Options.UseForeColor = true;
            this.viewS2.Click += new EventHandler(this.viewS2_Click);
            this.viewS2.CustomColumnDisplayText += new CustomColumnDisplayTextEventHandler(this.viewS2_CustomColumnDisplayText);
            // The Style3 and Style4 check items start disabled; nothing in this file turns them
            // back on.
            this.barCheckItem_Style3.Enabled = false;
            this.barCheckItem_Style4.Enabled = false;
        }

        /// <summary>
        /// Only DBNull.Value is replaced, so an empty database field shows "--"; a plain null or an
        /// empty string is not matched and keeps the grid's default text. Every other value also
        /// keeps the text the view formatted for it.
        /// </summary>
        private void viewS2_CustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e) {
            if (e.Value == DBNull.Value) {
                e.DisplayText = "--";
            }
        }

        /// <summary>
        /// Same DBNull-to-"--" rule as the other five views.
        /// </summary>
        private void viewS1_CustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e) {
            if (e.Value == DBNull.Value) {
                e.DisplayText = "--";
            }
        }

        /// <summary>
        /// Same DBNull-to-"--" rule as the other five views.
        /// </summary>
        private void viewM4_CustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e) {
            if (e.Value == DBNull.Value) {
                e.DisplayText = "--";
            }
        }

        /// <summary>
        /// Same DBNull-to-"--" rule as the other five views.
        /// </summary>
        private void viewM3_CustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e) {
            if (e.Value == DBNull.Value) {
                e.DisplayText = "--";
            }
        }

        /// <summary>
        /// Same DBNull-to-"--" rule as the other five views.
        /// </summary>
        private void viewM2_CustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e) {
            if (e.Value == DBNull.Value) {
                e.DisplayText = "--";
            }
        }

        /// <summary>
        /// Same DBNull-to-"--" rule as the other five views.
        /// </summary>
        private void viewM1_CustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e) {
            if (e.Value == DBNull.Value) {
                e.DisplayText = "--";
            }
        }

        /// <summary>
        /// Click is declared with plain EventArgs, so the cast depends on the view passing a
        /// MouseEventArgs (or a subclass); any other argument type would make the cast throw
        /// InvalidCastException. The sender is passed on unchanged, so MouseRightClick can tell
        /// which of the six views was clicked.
        /// </summary>
        private void viewS2_Click(object sender, EventArgs e) {
            this.MouseRightClick(sender, (MouseEventArgs) e);
        }

        /// <summary>
        /// Forwards to the shared MouseRightClick with the same cast as viewS2_Click.
        /// </summary>
        private void viewS1_Click(object sender, EventArgs e) {
            this.MouseRightClick(sender, (MouseEventArgs) e);
        }

        /// <summary>
        /// Forwards to the shared MouseRightClick with the same cast as viewS2_Click.
        /// </summary>
        private void viewM4_Click(object sender, EventArgs e) {
            this.MouseRightClick(sender, (MouseEventArgs) e);
        }

        /// <summary>
        /// Forwards to the shared MouseRightClick with the same cast as viewS2_Click.
        /// </summary>
        private void viewM3_Click(object sender, EventArgs e) {
            this.MouseRightClick(sender, (MouseEventArgs) e);
        }

        /// <summary>
        /// Forwards to the shared MouseRightClick with the same cast as viewS2_Click.
        /// </summary>
        private void viewM2_Click(object sender, EventArgs e) {
            this.MouseRightClick(sender, (MouseEventArgs) e);
        }

        /// <summary>
        /// Forwards to the shared MouseRightClick with the same cast as viewS2_Click.
        /// </summary>
        private void viewM1_Click(object sender, EventArgs e) {
            this.MouseRightClick(sender, (MouseEventArgs) e);
        }
        /// <summary>
        /// The focus handlers pass the view field itself rather than sender, so each handler is
        /// tied to one view no matter which object raises the event.
        /// </summary>
        private void viewS2_GotFocus(object sender, EventArgs e) {
            this.GridGotFocus(this.viewS2);
        }

        private void viewS2_LostFocus(object sender, EventArgs e) {
            this.GridLostFocus(this.viewS2);
        }

        private void viewS1_GotFocus(object sender, EventArgs e) {
            this.GridGotFocus(this.viewS1);
        }

        private void viewS1_LostFocus(object sender, EventArgs e) {
            this.GridLostFocus(this.viewS1);
        }


        private void viewM4_GotFocus(object sender, EventArgs e) {
            this.GridGotFocus(this.viewM4);
        }

        private void viewM4_LostFocus(object sender, EventArgs e) {
            this.GridLostFocus(this.viewM4);
        }

        private void viewM3_GotFocus(object sender, EventArgs e) {
            this.GridGotFocus(this.viewM3);
        }

        private void viewM3_LostFocus(object sender, EventArgs e) {
            this.GridLostFocus(this.viewM3);
        }

        private void viewM2_GotFocus(object sender, EventArgs e) {
            this.GridGotFocus(this.viewM2);
        }

        private void viewM2_LostFocus(object sender, EventArgs e) {
            this.GridLostFocus(this.viewM2);
        }

        private void viewM1_GotFocus(object sender, EventArgs e) {
            this.GridGotFocus(this.viewM1);
        }

        private void viewM1_LostFocus(object sender, EventArgs e) {
            this.GridLostFocus(this.viewM1);
        }

        /// <summary>
        /// Puts the focused-cell colours back to the values InitialDefaultUI set, undoing
        /// GridLostFocus for this view.
        /// </summary>
        private void GridGotFocus(AdvBandedGridView view)
        {
            // Only FocusedCell is restored here; HideSelectionRow is not touched, so the black
            // text set by GridLostFocus stays on that appearance after the view regains focus.
            view.Appearance.FocusedCell.BackColor = Color.FromArgb(0xf9, 0x6b, 0x27);
            view.Appearance.FocusedCell.Options.UseBackColor = true;
            view.Appearance.FocusedCell.ForeColor = Color.White;
            view.Appearance.FocusedCell.Options.UseForeColor = true;
        }
        /// <summary>
        /// Dims the focused cell while the view is not focused, so only the grid with focus shows
        /// the strong highlight.
        /// </summary>
        private void GridLostFocus(AdvBandedGridView view)
        {
            // The focused cell gets a grey background and black text in place of the highlight
            // colour and white text.
            view.Appearance.FocusedCell.BackColor = Color.FromArgb(0xe0, 0xe1, 0xe1);
            view.Appearance.FocusedCell.Options.UseBackColor = true;
            view.Appearance.FocusedCell.ForeColor = Color.Black;
            view.Appearance.FocusedCell.Options.UseForeColor = true;
            // HideSelectionRow gets black text but keeps the highlight background from
            // InitialDefaultUI, so a selected row in an unfocused view shows black text on that
            // colour.
            view.Appearance.HideSelectionRow.ForeColor = Color.Black;
            view.Appearance.HideSelectionRow.Options.UseForeColor = true;
        }

        /// <summary>
        /// 注册事件处理器
        /// </summary>
        private void RegisterEvent() {
            // The Excel export item is wired to barButtonItem_ExportData_ItemClick, a handler
            // whose name differs from the item's, so searches by item name will not find it.
            this.barButtonItem_ExportDataToExcel.ItemClick += new ItemClickEventHandler(this.barButtonItem_ExportData_ItemClick);
            //新增表
            this.barButtonItem_AddSheet.ItemClick += new ItemClickEventHandler(this.barButtonItem_AddSheet_ItemClick);
            //保存模板
            this.barButtonItem_SaveTemplate.ItemClick += new ItemClickEventHandler(this.barButtonItem_SaveTemplate_ItemClick);
            //删除指标
            this.DeleteNorm.ItemClick += new ItemClickEventHandler(this.DeleteNorm_ItemClick);
            //清除所有
            this.ClearAllNorm.ItemClick += new ItemClickEventHandler(this.ClearAllNorm_ItemClick);
            //向上移动
            this.UpMoveNorm.ItemClick += new ItemClickEventHandler(this.UpMoveNorm_ItemClick);
            //向下移动
            this.DownMoveNorm.ItemClick += new ItemClickEventHandler(this.DownMoveNorm_ItemClick);
            //帮助
            this.HelpNorm.ItemClick += new ItemClickEventHandler(this.HelpNorm_ItemClick);
            // ModifyNorm is the only item here without a label comment; its glyph is also set in
            // InitialDefaultUI.
            this.ModifyNorm.ItemClick += new ItemClickEventHandler(this.ModifyNorm_ItemClick);
        }

        /// <summary>
        /// Does no sheet work itself: it only raises EventAddNewSheet, leaving the work to whatever
        /// the host has subscribed.
        /// </summary>
        private void barButtonItem_AddSheet_ItemClick(object sender, ItemClickEventArgs e) {
            // The null check skips the call when nothing has subscribed, which would otherwise
            // throw NullReferenceException; with several subscribers, each one is called in order.
            if (this.EventAddNewSheet != null) {
                this.EventAddNewSheet();
            }
        }
    }
}
