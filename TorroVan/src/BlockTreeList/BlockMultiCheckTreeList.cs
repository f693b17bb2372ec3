/*
 * A WinForms control that shows the base class's data source as a tree with checkboxes. On Load it
 * sets the checkbox options and wires events. BlockTreeBind then rebuilds one hidden column per
 * source column, shows only the EmDataMember column, and binds the source by key and parent
 * fields.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace TorroVan.BlockTreeList
{
    public class BlockMultiCheckTreeList : TreeListBase
    {
        private IContainer components;

        public BlockMultiCheckTreeList()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 初始化属性
        /// </summary>
        public override void InitProperty()
        {
            treeList.OptionsView.ShowCheckBoxes = true;
            // A node's checkbox can also take a third, indeterminate state besides checked and
            // unchecked.
            treeList.OptionsBehavior.AllowIndeterminateCheckState = true;
        }

        public int BlockTreeBind()
        {
            try
            {
                //清除数据
                treeList.Nodes.Clear();
                // Columns are cleared along with nodes so that binding again does not add
                // duplicate columns.
                treeList.Columns.Clear();

                //treelist初始化
                for (int i = 0; i < EmDataSource.Columns.Count; i++)
                {
                    String strType = EmDataSource.Columns[i].DataType.FullName;

                    //col		
                    TreeListColumn col = treeList.Columns.Add();
                    col.Name = EmDataSource.Columns[i].ColumnName;
                    col.FieldName = EmDataSource.Columns[i].ColumnName;
                    col.Caption = EmDataSource.Columns[i].Caption;
                    // The column type comes from the base class's SwitchDataColumnType, given the
                    // full .NET type name.
                    col.UnboundType = SwitchDataColumnType(strType);
                    col.Visible = false;
                }

                //展示指定列
                treeList.Columns[EmDataMember].Visible = true;
                // Key and parent fields are set before DataSource so the hierarchy is known when
                // binding builds the nodes.
                treeList.KeyFieldName = EmKeyFieldName;
                treeList.ParentFieldName = EmParentFieldName;
                treeList.DataSource = EmDataSource;
            }
            catch (Exception)
            {
                // Any failure returns 0, and 1 means success. The tree may already be cleared by
                // then.
                return 0;
            }

            return 1;
        }

        private void BlockMultiCheckTreeListLoad(object sender, EventArgs e)
        {
            InitProperty();
            InitEvents();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Name = "BlockMultiCheckTreeList";
            this.Size = new Size(244, 443);
            this.Load += new EventHandler(this.BlockMultiCheckTreeListLoad);
            this.ResumeLayout(false);
        }
    }
}
