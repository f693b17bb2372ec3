/*
 * Hosts two tabs, single-industry and combination output, and hands this control's Parameters to
 * one of them on load, chosen by the treeType key. The combination control is not placed on its
 * tab at design time; it is attached when the second tab is selected.
 */
using System;
using System.Windows.Forms;

using Microsoft.Win32;

using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.Utils;
using DevExpress.XtraBars;

using EmSocketClient;
using DorsaTec;
using LanraVel;
using CyriTo;
namespace WeldaZa
{
    public partial class IndustryProfitIndex : ControlBase
    {

       #region 构造
        public IndustryProfitIndex()
        {
            try
            {
                InitializeComponent();
                this.LoadIn += new EventHandler(IndustryProfitIndex_Load);
            }
            catch (Exception)
            {
            }
        }
       #endregion

       #region 页面载入
        private void IndustryProfitIndex_Load(object sender, EventArgs e)
        {

            // Hashtable returns null for a missing key, so non-empty Parameters without treeType
            // go to the combination tab, while empty Parameters or any treeType go to the single
            // tab.
            if (Parameters.Count > 0  && Parameters["treeType"] == null)//组合方式
            {
                this.xtraTabControl1.SelectedTabPageIndex = 1;
                this.combinationIndustryControl1.Parameters = this.Parameters;
            }
            else //单行业
            {
                this.xtraTabControl1.SelectedTabPageIndex = 0;
                this.singleIndustryControl1.Parameters = this.Parameters;
                if (Parameters["treeType"] != null)
                {
                    // The radio selection is set only when treeType was supplied.
                    this.singleIndustryControl1.SetRadioSelectIndex();
                }
                
            }
        }
#region "选项卡切换事件"
        private void xtraTabControl1_TabPageSelectionChanged(EMTabPageChangedEventArgs e)
        {
            // The Controls.Count check attaches the combination control only on the first visit,
            // never twice.
            if (this.xtraTabControl1.SelectedTabPageIndex == 1&&this.xtraTabPage2.Controls.Count==0)
            {
                xtraTabPage2.Controls.Add(this.combinationIndustryControl1);
            }
        }
#endregion
#endregion
    }
}
