/*
 * A filter panel control that extends a base company filter control. Its layout override copies
 * each item's filter text, keeps the item list in a public property, and refreshes filter data
 * once if any item is a dependent or tree-view filter. Its Paint handler flows the visible child
 * controls left to right and wraps to a new row when the next visible control would pass the panel
 * width.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

using TalreRo.BaseControls.Items;
using TalreRo.SpecialEntity.Entity;
using DevExpress.XtraEditors;
using System.Threading;
namespace RenreLin.UI.UserControls
{
        public class SCCompanyLnszieE : TalreRo.CustomControls.SCCompanyLnszie
        {
            /// <summary>
            /// Running placement position, used only inside the Paint handler and reset at the
            /// start of each pass.
            /// </summary>
            private int _loctionX;
            private int _loctionY;

            /// <summary>
            /// Set to the base items collection in InitLayoutSubControl; null until that runs.
            /// </summary>
            private List<SCItemControl> scItemControl;

            private System.ComponentModel.IContainer components;

            public List<SCItemControl> ScItemControl
            {
                get { return scItemControl; }
                set { scItemControl = value; }
            }
            public SCCompanyLnszieE()
            {
                InitializeComponent();
            }
            /// <summary>
            /// 初始化布局子控件
            /// </summary>
          protected override void  InitLayoutSubControl()
            {
                int rowNum = this.RowCount;
             
                bool RedefreshFilterItem = false;
                for (int i = 0; i < this.items.Count; i++)
                {
                    SCItemControl c = this.items[i];
                    if (c == null)
                    {
                        continue;
                    }
                    FilterMode fm = c.FilterModeItem;
                    c.TextInfo = c.FilterModeItem.Text;
                    // A single dependent or tree-view item is enough to trigger one refresh after
                    // the loop, not one per item.
                    if (fm.ControlType == FilterMode.ContnrolModeType.DependControl
                        || fm.ControlType == FilterMode.ContnrolModeType.TreeView)
                    {
                        RedefreshFilterItem = true;
                    }
                }
                scItemControl = this.items;
                if (RedefreshFilterItem)
                {
                 
                    // This blocks the calling thread for 250 ms before the refresh. On the UI
                    // thread, the control does not respond for that time.
                    Thread.Sleep(250);
                    this.RefresdFilterData();
                }
            }


            private void SCCompanyLnszieE_Paint(object sender, PaintEventArgs e)
            {
                Control.ControlCollection controlCollection = this.Controls;
                if (controlCollection == null)
                {
                    return;
                }
                _loctionX = 0;//宽度
                _loctionY = 5;//高度
                for (int i = 0; i < controlCollection.Count; i++)
                {
                    Control c = controlCollection[i];
                    if (c == null || !c.Visible)
                    {
                        continue;
                    }
                    Control next = null;
                    // This finds the next visible control after c. If none after c is visible,
                    // next ends as the last control checked, even though it is hidden. It stays
                    // null only when c is the last control.
                    for (int j = i + 1; j < controlCollection.Count; j++)
                    {
                        next = controlCollection[j];
                        if (next.Visible)
                        {
                            break;
                        }
                    }

                    c.Location = new Point(_loctionX, _loctionY);
                    _loctionX += c.Width;
                    // With width 301 and controls 150 wide, the first goes at x 0 and the second
                    // at 150, since 150+150 = 300 fits. The third would need 450, so x resets to 0
                    // and y grows by the current control's height plus 10. Row height therefore
                    // follows the control placed last, not the tallest one in the row.
                    if (next != null && _loctionX + next.Width > this.Width)
                    {
                        _loctionX = 0;
                        _loctionY += c.Height + 10;
                    }
                }
            }


            #region 组件设计器生成的代码

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SCCompanyLnszieE));
            this.SuspendLayout();
            // 
            // Appearance
            // 
            this.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(229)))), ((int)(((byte)(232)))));
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.DefaultFilter = ((System.Collections.Generic.Dictionary<string, object>)(resources.GetObject("$this.DefaultFilter")));
            this.Name = "SCCompanyLnszieE";
            this.Size = new System.Drawing.Size(301, 148);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.SCCompanyLnszieE_Paint);
            this.ResumeLayout(false);

        }

        #endregion


        #endregion
    }
}
