/*
 * A panel container control that lays out item controls and assembles itself from layout XML. When
 * the client type is not Office it leaves layout to the base class; otherwise it stacks item
 * controls down its right edge. GetInstance parses the XML into a control list, takes the first
 * container of this type found there or a new one, and attaches the last grid control from the
 * list. Dispose releases the child controls, then the components and the base.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace TalreRo.CustomControls
{
    /// <summary>
    /// 特钢手机端 司处耗能容器类
    /// </summary>
    [SpecialAttribute.Pannel]
    public class SCCompanyLnszie : TalreRo.Controls.IUserControl
    {
        private System.ComponentModel.IContainer components;

        #region 构造函数
        public SCCompanyLnszie()
        {
            InitializeComponent();
            // Runs after InitializeComponent, which separately sets Appearance.BackColor from the
            // same service.
            BackColor = SpecialCommon.CommonService.SetBackColor();
        }
        protected override void InitLayoutSubControl()
        {
            //司处数据处理 嵌套到控件中
            if (SpecialCommon.CommonService.ISCLIENT != SpecialEntity.Entity.ClientType.Office)
            {
                //基类标记
                base.InitLayoutSubControl();
                // Returning here skips the right-aligned stacking below.
                return;
            }

            // Running top offset, e.g. items 20 and 30 high are placed at y 0 and y 20.
            int yPoint = 0;
            foreach (Control item in items)
            {
                BaseControls.Items.SCItemControl tool = item as BaseControls.Items.SCItemControl;
                // Items that are not SCItemControl are skipped and take no vertical space.
                if (tool != null)
                {
                    tool.TextInfo = tool.FilterModeItem.Text;
                    tool.Anchor = AnchorStyles.Right;
                    // A 40-wide item in a 200-wide panel sits at x 160.
                    tool.Location = new Point(Width - tool.Width, yPoint);
                    yPoint += tool.Height;
                }
            }
        }
 
        public SCCompanyLnszie GetInstance(string xml)
        {
            SCCompanyLnszie container = null; //布局的整个容器
            List<Control> ListLayout = new List<Control>();//保存栏位的集合
            MainForm.LayoutlHelper.GetLayoutRoot(xml, ListLayout);
            foreach (Control item in ListLayout)
            {
                if (item is SCCompanyLnszie)
                {
                    container = item as SCCompanyLnszie;
                    break;
                }
            }
            // When the XML yields no container, a new empty one is used.
            if (container == null)
            {
                container = new SCCompanyLnszie();
            }

            foreach (Control item in ListLayout)
            {
                // Each match overwrites the previous one, so the last grid control in the list
                // wins.
                if (item is TalreRo.Controls.IGridControl)
                {
                    container.GridControl = item as TalreRo.Controls.IGridControl;
                }
            }

            return container;
        }
        #endregion

        #region 资源释放
        /// <summary>
        /// 释放正在使用的任何资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // Any exception during disposal is logged and not rethrown.
            try
            {
                //清理列表中的数据
                foreach (Control ctl in this.Controls)
                {
                    ctl.Dispose();
                }
                if (disposing && (components != null))
                {
                    components.Dispose();
                }
                base.Dispose(disposing);
            }
            catch (Exception ex)
            {
                SpecialCommon.CommonService.Log(ex);
            }
        }
        #endregion

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();
            this.Appearance.BackColor = SpecialCommon.CommonService.SetBackColor();
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.Name = "SCCompanyLnszie";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
