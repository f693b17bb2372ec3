/*
 * Wraps a dropdown editor whose popup hosts a CheckTreeList, and turns the tree's checked nodes
 * into strings. Load adds the tree to the popup and subscribes to the popup's close and to the
 * tree's selection callback. While the popup is open, SetSelectedValue rewrites the editor text
 * from the checked nodes' EMCODE values. When the popup closes, the checked nodes' ID values
 * become ValueString and PopupClosed fires. SetData binds a table and then either checks every
 * node or restores the checks named in ValueString.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using System.Data;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using System.ComponentModel.Design;
using LanraVel;

namespace RenmeDor
{
    /// <summary>
    /// Combo editor whose dropdown hosts an CheckTreeList. ValueString holds either "全部" or the
    /// checked nodes' IDs as a quoted, comma-separated list.
    /// </summary>
    public class PopupControl : DevExpress.XtraEditors.XtraUserControl
    {
        public delegate void PopupCloseddelegate();

        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraEditors.PopupContainerEdit popupContainerEdit1;
        private DevExpress.XtraEditors.PopupContainerControl popupContainerControl;

        protected override void Dispose(bool disposing)
        {
            try
            {
                // The tree list is a child of the popup and is not held in components, so it is
                // disposed explicitly and nulled; this and the two disposals below run even when
                // disposing is false.
                if (this.myTreeListControl != null)
                {
                    this.myTreeListControl.Dispose();
                    this.myTreeListControl = null;
                }
                if (this.popupContainerEdit1 != null)
                {
                    this.popupContainerEdit1.Dispose();
                }
                if (this.popupContainerControl != null)
                {
                    this.popupContainerControl.Dispose();
                }

                if (disposing && (components != null))
                {
                    components.Dispose();
                }
                base.Dispose(disposing);
            }
            catch (Exception ex)
            {
                // Exceptions thrown while disposing are logged rather than rethrown.
                LogWriter.Write("债券", "初始化错误：" + ex.Message + "\r\n" + ex.StackTrace, LogScope.Error);
            }
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.popupContainerEdit1 = new DevExpress.XtraEditors.PopupContainerEdit();
            this.popupContainerControl = new DevExpress.XtraEditors.PopupContainerControl();
            ((System.ComponentModel.ISupportInitialize)(popupContainerEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupContainerControl)).BeginInit();
            this.SuspendLayout();
            // 
            // popupContainerEdit1
            // 
            this.popupContainerEdit1.Location = new System.Drawing.Point(0, 0);
            this.popupContainerEdit1.Name = "popupContainerEdit1";
            this.popupContainerEdit1.Properties.Buttons.AddRange(
                new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton
                    (DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            this.popupContainerEdit1.Properties.PopupControl = this.popupContainerControl;
            this.popupContainerEdit1.Properties.ShowPopupCloseButton = false;
            this.popupContainerEdit1.Size = new System.Drawing.Size(100, 21);
            this.popupContainerEdit1.TabIndex = 0;
            // 
            // popupContainerControl
            // 
            this.popupContainerControl.Location = new System.Drawing.Point(0, 21);
            this.popupContainerControl.Name = "popupContainerControl";
            this.popupContainerControl.Size = new System.Drawing.Size(100, 210);
            this.popupContainerControl.TabIndex = 1;
            this.popupContainerControl.UseDisabledStatePainter = false;
            // 
            // PopupControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.popupContainerControl);
            this.Controls.Add(this.popupContainerEdit1);
            this.Name = "PopupControl";
            this.Size = new System.Drawing.Size(100, 21);
            this.Load += new System.EventHandler(this.PopupControl_Load);
            this.Resize += new System.EventHandler(PopupControl_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.popupContainerEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupContainerControl)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion


        /// <summary>
        /// Created by a field initializer, which runs before the constructor body, so the
        /// constructor can already hook its inner treeList.
        /// </summary>
        CheckTreeList myTreeListControl = new CheckTreeList();
        /// <summary>
        /// Starting at 全部 means SetData(dt, true) checks every node until a popup close records a
        /// narrower selection.
        /// </summary>
        string valuestring = "全部";

        public PopupControl()
        {
            InitializeComponent();
            // The inner treeList gets the Enter handler here, and the CheckTreeList control gets it
            // in Load, so Enter from either one closes the popup.
            this.myTreeListControl.treeList.PreviewKeyDown += new PreviewKeyDownEventHandler(myTreeListControl_PreviewKeyDown);
        }

        private void PopupControl_Load(object sender, EventArgs e)
        {
            this.myTreeListControl.PreviewKeyDown += new PreviewKeyDownEventHandler(myTreeListControl_PreviewKeyDown);
            this.popupContainerEdit1.Closed += new ClosedEventHandler(popupContainerEdit1_Closed);
            myTreeListControl.SetSelectedValue += new CheckTreeList.SetSelectedValueDelegate(SetSelectedValue);
            myTreeListControl.Dock = DockStyle.Fill;
            popupContainerControl.Controls.Add(myTreeListControl);
        }

        private void myTreeListControl_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyValue == (int)Keys.Enter)
            {
                popupContainerEdit1.ClosePopup();
            }
        }

        private void popupContainerEdit1_Closed(object sender, ClosedEventArgs e)
        {
            if (popupContainerEdit1.Text == "全部")
            {
                valuestring = "全部";
            }
            else
            {
                StringBuilder sb = new StringBuilder();
                // Example: checked IDs 101 and 205 give '101','205' once the trailing comma is
                // trimmed, and no checked nodes give an empty string; if the joined text contains
                // 全部 anywhere, the whole value collapses to 全部.
                foreach (TreeListNode node in myTreeListControl.SelectNodes)
                {
                    sb.Append("'" + node.GetValue("ID").ToString() + "',");
                }
                string sbtemp = sb.ToString().TrimEnd(',');
                sbtemp = sbtemp.Contains("全部") ? "全部" : sbtemp;
                valuestring = sbtemp;
            }
            // Raised after valuestring is updated, so subscribers reading ValueString see the new
            // selection.
            if (PopupClosed != null)
            {
                PopupClosed();
            }
        }

        public DataTable DataSource
        {
            get { return _dataSource; }
        }

        public string ValueString
        {
            get { return valuestring; }
            // Setting this before SetData(dt, true) decides which nodes that call re-checks.
            set { valuestring = value; }
        }

        [Category("属性卡名称")]
        [DefaultValue("属性默认值")]
        [Description("属性描述")]
        [Browsable(true)]
        public string DefaultText
        {
            get { return defaultText; }
            set { defaultText = value; }
        }

        [Category("属性卡名称")]
        [DefaultValue("属性默认值")]
        [Description("属性描述")]
        [Browsable(true)]
        public override string Text
        {
            get { return popupContainerEdit1.Text; }
            set { popupContainerEdit1.Text = value; }
        }

        public List<TreeListNode> SelectNodes
        {
            get { return myTreeListControl.SelectNodes; }
        }

        public PopupCloseddelegate PopupClosed;
        private DataTable _dataSource;
        private string defaultText;

        /// <summary>
        /// With an empty table the editor text is left as it was; otherwise it shows the first
        /// node's EMCODE, or DefaultText when GetValue returns null.
        /// </summary>
        public void SetData(DataTable dt)
        {
            _dataSource = dt;
            myTreeListControl.BindData(dt);
            if (myTreeListControl.treeList.Nodes.Count > 0)
            {
                if (myTreeListControl.treeList.Nodes[0].GetValue("EMCODE") == null)
                {
                    popupContainerEdit1.Text = this.DefaultText;
                    return;
                }
                popupContainerEdit1.Text = myTreeListControl.treeList.Nodes[0].GetValue("EMCODE").ToString();
            }

        }

        public void SetData(DataTable dt, bool isKeepSelectedNode)
        {
            this.SetData(dt);
            // Example: with ValueString '101','205' and isKeepSelectedNode true, those nodes are
            // re-checked and the text is blanked. Passing false, or a ValueString containing 全部,
            // checks every node and shows 全部, replacing the text the first overload set.
            if (!isKeepSelectedNode || this.valuestring.Contains("全部"))
            {
                myTreeListControl.SetAllNodeCheckStatus(true);
                popupContainerEdit1.Text = "全部";
            }
            else
            {
                myTreeListControl.KeepSelectNodesStatus(valuestring);
                popupContainerEdit1.Text = string.Empty;
            }
        }

        public void ClearAllNodes()
        {
            // Expects the tree to be bound to a DataTable, as SetData does; that table's rows are
            // cleared and the table is bound again.
            DataTable dt = myTreeListControl.treeList.DataSource as DataTable;
            dt.Rows.Clear();
            myTreeListControl.BindData(dt);
        }

        /// <summary>
        /// Invoked by the tree through the SetSelectedValue callback; it writes to the popup's
        /// owner editor.
        /// </summary>
        private void SetSelectedValue()
        {
            PopupContainerEdit edit = popupContainerControl.OwnerEdit;
            if (myTreeListControl.SelectNodes.Count == 0)
            {
                edit.Text = string.Empty;
                edit.Tag = string.Empty;
                return;
            }
            if (myTreeListControl.SelectNodes.Count > 0)
            {
                string strName = string.Empty;
                foreach (TreeListNode node in myTreeListControl.SelectNodes)
                {
                    // Example: EMCODEs A and B give Text A,B and Tag A,B, with the Tag keeping the
                    // trailing comma.
                    strName += node.GetValue("EMCODE").ToString() + ",";
                }
                // If any checked EMCODE contains 全部, both Text and Tag show the first root node's
                // EMCODE instead.
                if (strName.Contains("全部"))
                {
                    edit.Text = myTreeListControl.treeList.Nodes[0].GetValue("EMCODE").ToString();
                    edit.Tag = myTreeListControl.treeList.Nodes[0].GetValue("EMCODE").ToString();
                    return;
                }
                {
                    edit.Text = strName.TrimEnd(',');
                    edit.Tag = strName;
                }
            }

        }

        private void PopupControl_Resize(object sender, EventArgs e)
        {
            // Only the width follows the control; the editor keeps its own height.
            this.popupContainerEdit1.Width = this.Width;
        }
    }
}
