/*
 * A labelled check-combo control, with a label docked left and a popup edit whose drop-down holds
 * a CheckComboxTree. InitCommon must run before the popup is used, because it builds the popup
 * container and hooks the edit's Closed event. When the popup closes, the checked items' values
 * are copied into FilterModeItem. Resizing the label moves the edit so that it fills the width
 * left over.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using WellaNia.XtraEditors;
using TalreRo.BaseControls.Items;
using TalreRo.Controls.Items.Other;
using TalreRo.SpecialCommon;
using TalreRo.SpecialEntity.Entity;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TalreRo.Controls
{
    public class SCCheckedCombox : SCItemControl
    {
        public SCCheckedCombox()
        {
            // InitializeComponent must run first, because it sets TextEditStyle to Standard and
            // the next line replaces that with HideTextEditor, so the value can't be typed and is
            // chosen only through the popup.
            this.InitializeComponent();
            this.cbInfo.Properties.TextEditStyle = TextEditStyles.HideTextEditor;
        }

        protected override void Dispose(bool disposing)
        {
            // Any exception raised while disposing the label, the edit, the container or the base
            // is passed to CommonService.Log and not rethrown.
            try
            {
                if (this.lblText != null)
                {
                    this.lblText.Dispose();
                }
                if (this.cbInfo != null)
                {
                    this.cbInfo.Dispose();
                }
                if (disposing && (this.components != null))
                {
                    this.components.Dispose();
                }
                base.Dispose(disposing);
            }
            catch (Exception exception)
            {
                CommonService.Log(exception);
            }
        }

        private void InitializeComponent()
        {
            this.lblText = new EMLabelControl();
            this.cbInfo = new PopupContainerEdit();
            this.cbInfo.Properties.BeginInit();
            base.SuspendLayout();
            this.lblText.AutoSizeMode = LabelAutoSizeMode.Horizontal;
            this.lblText.Dock = DockStyle.Left;
            this.lblText.EMName = null;
            this.lblText.Location = new Point(0, 0);
            this.lblText.Name = "lblText";
            this.lblText.Padding = new Padding(5, 4, 5, 0);
            this.lblText.Size = new Size(10, 0x12);
            this.lblText.TabIndex = 0;
            this.lblText.Resize += new EventHandler(this.lblText_Resize);
            this.cbInfo.Dock = DockStyle.Fill;
            this.cbInfo.Location = new Point(0, 0);
            this.cbInfo.Margin = new Padding(0);
            this.cbInfo.Name = "cbInfo";
            this.cbInfo.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            this.cbInfo.Properties.TextEditStyle = TextEditStyles.Standard;
            this.cbInfo.Size = new Size(0xd7, 20);
            this.cbInfo.TabIndex = 1;
            base.AutoScaleDimensions = new SizeF(7f, 14f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.Controls.Add(this.lblText);
            base.Controls.Add(this.cbInfo);
            base.Name = "SCCheckedCombox";
            base.Size = new Size(0xd7, 0x18);
            this.cbInfo.Properties.EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        private void lblText_Resize(object sender, EventArgs e)
        {
            // Places cbInfo right of the label, 2 pixels down, filling the rest; with a 60-pixel
            // label in a 215 by 24 control, the edit goes to (60, 2) with size 155 by 22.
            Point point = new Point(this.lblText.Width, 2);
            Size size = new Size(base.Width - point.X, base.Height - point.Y);
            // Fill docking would override the manual Location and Size, so docking is turned off
            // first.
            this.cbInfo.Dock = DockStyle.None;
            this.cbInfo.Location = point;
            this.cbInfo.Size = size;
        }

        /// <summary>
        /// Public so callers can fill and read the tree; InitCommon puts it inside the popup.
        /// </summary>
        public CheckComboxTree CheckComboxTree = new CheckComboxTree();
        private IContainer components;
        private EMLabelControl lblText;
        public PopupContainerEdit cbInfo;

        public override string TextInfo
        {
            get
            {
                return this.lblText.Text;
            }
            set
            {
                // A null value is ignored and the label keeps its current text; other values are
                // trimmed first.
                if (value != null)
                {
                    this.lblText.Text = value.Trim();
                }
            }
        }
        /// <summary>
        /// Call this after the control has its final width, because the popup takes Width at this
        /// moment and a fixed height of 200 pixels.
        /// </summary>
        public override void InitCommon()
        {
            this.CheckComboxTree.Name = "CheckComboxTree";
            this.CheckComboxTree.Location = new Point(0, 0);
            this.CheckComboxTree.Dock = DockStyle.Fill;

            EMPopupContainerControl ecc = new EMPopupContainerControl();
            ecc.Width = Width;
            ecc.Height = 200;
            ecc.Controls.Add(this.CheckComboxTree);
            this.cbInfo.Properties.PopupControl = ecc;

            // Keeps the popup at least 140 pixels wide; a height of 0 sets no minimum height.
            this.cbInfo.Properties.PopupFormMinSize = new System.Drawing.Size(140, 0);
            this.cbInfo.Properties.PopupSizeable = false;
            this.cbInfo.Properties.ShowPopupCloseButton = false;

            // Selections are read back only when the popup closes, through this handler.
            cbInfo.Closed += new ClosedEventHandler(cbInfo_Closed);


        }

        void cbInfo_Closed(object sender, ClosedEventArgs e)
        {
            // Value is cleared first, so it holds null rather than the old selection while the
            // checked nodes are gathered.
            FilterModeItem.Value = null;

            // GetCheckedNodes is called before ListedCheckedNodeId is read below.
            this.CheckComboxTree.GetCheckedNodes();
            TalreRo.SpecialEntity.Entity.ComboxItem comboxItem = null;
            System.Collections.Generic.List<string> values = new System.Collections.Generic.List<string>();
            System.Collections.Generic.List<ComboxItem> comboxList = new System.Collections.Generic.List<ComboxItem>();
            for (int i = 0; i < this.CheckComboxTree.ListedCheckedNodeId.Count; i++)
            {
                comboxItem = this.CheckComboxTree.ListedCheckedNodeId[i];
                // Null items and items with an empty Value are skipped; for checked values "A", ""
                // and "B", Value becomes ["A", "B"] and Tag holds only those two items.
                if (comboxItem != null && !string.IsNullOrEmpty(comboxItem.Value))
                {
                    values.Add(comboxItem.Value);
                    comboxList.Add(comboxItem);
                }
            }
            // Value and Tag line up index by index, since both come from the same filtered loop.
            FilterModeItem.Value = values.ToArray();
            FilterModeItem.Tag = comboxList;
        }
    }
}
