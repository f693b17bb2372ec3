/*
 * Releases the control's resources when it is disposed. It first clears a flag on
 * threadQueryClass. It then disposes and nulls the popup menu, the quote table and the
 * term-structure data source, and empties the selected-code collection. Next it disposes each
 * designer control field in turn, then the components container when disposing is true, and
 * finally the base control. Every step after the flag sits in one try block, so the first
 * exception ends the sequence and is logged instead of being rethrown to the caller.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraCharts;
using DevExpress.XtraEditors;

using CyriTo;
using LanraVel;
using DevExpress.Utils;

namespace RenmeDor
{
    /// <summary>
    /// 比价搜寻器
    /// </summary>
    public partial class QuotedPricesOfBonds : ControlBase, PriroVel.ISecurityCallBack
    {
        #region 最终版本

        #region 释放cs文件

        /// <summary>
        /// This method runs its releases for both values of disposing. Only the components
        /// container below is guarded by the flag, so the field-by-field disposal also runs when
        /// disposing is false.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The flag is written before anything is released, so code that polls
            // isThreadContinueWork can see the stop request while the fields it may use still
            // exist. This method only writes the flag and does not wait for any other work to
            // finish.
            threadQueryClass.isThreadContinueWork = false;

            // Everything from here on shares one try block. If any Dispose call throws, every
            // later step is skipped, including the remaining controls, components and
            // base.Dispose.
            try
            {
                // Each owned field is disposed and then set to null. A second call to Dispose
                // therefore finds null and skips it instead of disposing the same object twice.
                if (m_ChartPopupMenu != null)
                {
                    m_ChartPopupMenu.Dispose();
                    m_ChartPopupMenu = null;
                }
                if (_allBaoJiaoInfoTable != null)
                {
                    _allBaoJiaoInfoTable.Dispose();
                    _allBaoJiaoInfoTable = null;
                }
                if (m_TermStructureDataSource != null)
                {
                    m_TermStructureDataSource.Dispose();
                    m_TermStructureDataSource = null;
                }
                // _selectedCodes is emptied and dropped rather than disposed. Because Clear acts
                // on the collection itself, any other code still holding the same reference also
                // sees it empty.
                if (_selectedCodes != null)
                {
                    _selectedCodes.Clear();
                    _selectedCodes = null;
                }

                #region Dispose
                // The designer-created controls are disposed one by one behind null checks but are
                // not set to null afterwards. Once this method returns, these fields still
                // reference disposed controls, and a repeated Dispose call reaches them again.
                if (this.splitContainerControl1 != null)
                {
                    this.splitContainerControl1.Dispose();
                }
                if (this.panelControl1 != null)
                {
                    this.panelControl1.Dispose();
                }
                if (this.btn_GetData != null)
                {
                    this.btn_GetData.Dispose();
                }
                if (this.labelControl1 != null)
                {
                    this.labelControl1.Dispose();
                }
                if (this.cmbJiaGeLeiXing != null)
                {
                    this.cmbJiaGeLeiXing.Dispose();
                }
                if (this.dateEdit1 != null)
                {
                    this.dateEdit1.Dispose();
                }
                if (this.labelControl6 != null)
                {
                    this.labelControl6.Dispose();
                }
                if (this.labelControl4 != null)
                {
                    this.labelControl4.Dispose();
                }
                if (this.labelControl2 != null)
                {
                    this.labelControl2.Dispose();
                }
                if (this.labelControl5 != null)
                {
                    this.labelControl5.Dispose();
                }
                if (this.labelControl3 != null)
                {
                    this.labelControl3.Dispose();
                }
                if (this.cmbLiChaJiSuanJiZhun != null)
                {
                    this.cmbLiChaJiSuanJiZhun.Dispose();
                }
                if (this.cmbJunJiaJiSuanFangShi != null)
                {
                    this.cmbJunJiaJiSuanFangShi.Dispose();
                }
                if (this.cmbPiaoXiLeiXing != null)
                {
                    this.cmbPiaoXiLeiXing.Dispose();
                }
                // The grid views ucGridTableView1 through ucGridTableView4_Curve are separate
                // fields, each released here independently in the order listed.
                if (this.ucGridTableView1 != null)
                {
                    this.ucGridTableView1.Dispose();
                }
                if (this.xtraTabControl1 != null)
                {
                    this.xtraTabControl1.Dispose();
                }
                if (this.xtraTabPage1 != null)
                {
                    this.xtraTabPage1.Dispose();
                }
                if (this.xtraTabPage2 != null)
                {
                    this.xtraTabPage2.Dispose();
                }
                if (this.xtraTabPage3 != null)
                {
                    this.xtraTabPage3.Dispose();
                }
                if (this.splitContainerControl2 != null)
                {
                    this.splitContainerControl2.Dispose();
                }
                if (this.panelControl2 != null)
                {
                    this.panelControl2.Dispose();
                }
                if (this.labelControl10 != null)
                {
                    this.labelControl10.Dispose();
                }
                if (this.labelControl9 != null)
                {
                    this.labelControl9.Dispose();
                }
                if (this.labelControl8 != null)
                {
                    this.labelControl8.Dispose();
                }
                if (this.labelControl7 != null)
                {
                    this.labelControl7.Dispose();
                }
                if (this.spEndNianXian != null)
                {
                    this.spEndNianXian.Dispose();
                }
                if (this.spStartNianXian != null)
                {
                    this.spStartNianXian.Dispose();
                }
                if (this.pcZhaiQuanLeiXing != null)
                {
                    this.pcZhaiQuanLeiXing.Dispose();
                }
                if (this.btn_Export != null)
                {
                    this.btn_Export.Dispose();
                }
                if (this.buttonBondCode != null)
                {
                    this.buttonBondCode.Dispose();
                }
                if (this.lblTiShi != null)
                {
                    this.lblTiShi.Dispose();
                }
                if (this.labelControl11 != null)
                {
                    this.labelControl11.Dispose();
                }
                if (this.ucGridTableView2_FangXiang != null)
                {
                    this.ucGridTableView2_FangXiang.Dispose();
                }
                if (this.lblJianCheng != null)
                {
                    this.lblJianCheng.Dispose();
                }
                if (this.ckJiaGeFanWei != null)
                {
                    this.ckJiaGeFanWei.Dispose();
                }
                if (this.ckChengJiaoJia != null)
                {
                    this.ckChengJiaoJia.Dispose();
                }
                if (this.ckPingJunMaiRu != null)
                {
                    this.ckPingJunMaiRu.Dispose();
                }
                if (this.ckMaiRuBaoJia != null)
                {
                    this.ckMaiRuBaoJia.Dispose();
                }
                if (this.spJiaGeJuLi != null)
                {
                    this.spJiaGeJuLi.Dispose();
                }
                if (this.labelControl13 != null)
                {
                    this.labelControl13.Dispose();
                }
                if (this.ucGridTableView3_MingXi != null)
                {
                    this.ucGridTableView3_MingXi.Dispose();
                }
                if (this.panelControl3 != null)
                {
                    this.panelControl3.Dispose();
                }
                if (this.ckShowGuanJian != null)
                {
                    this.ckShowGuanJian.Dispose();
                }
                if (this.lblShowGuanJian != null)
                {
                    this.lblShowGuanJian.Dispose();
                }
                if (this.ucGridTableView4_Curve != null)
                {
                    this.ucGridTableView4_Curve.Dispose();
                }
                if (this.ckPingJunMaiChu != null)
                {
                    this.ckPingJunMaiChu.Dispose();
                }
                if (this.ckMaiChuBaoJia != null)
                {
                    this.ckMaiChuBaoJia.Dispose();
                }
                if (this.btnCurve != null)
                {
                    this.btnCurve.Dispose();
                }
                if (this.panelControl4 != null)
                {
                    this.panelControl4.Dispose();
                }
                if (this.btnChangeChart != null)
                {
                    this.btnChangeChart.Dispose();
                }
                // chartStructure is disposed only after btnChangeChart. Both run before
                // toolTipController1 and lblShowNoCode, the last designer fields released.
                if (this.chartStructure != null)
                {
                    this.chartStructure.Dispose();
                }
                if (this.toolTipController1 != null)
                {
                    this.toolTipController1.Dispose();
                }
                if (this.lblShowNoCode != null)
                {
                    this.lblShowNoCode.Dispose();
                }
                #endregion

                // The components container is released only when disposing is true, which means on
                // an explicit Dispose call rather than from finalization.
                if (disposing && (components != null))
                {
                    components.Dispose();
                }

                // base.Dispose comes last and sits inside the try, so it runs only if every step
                // above completed without throwing.
                base.Dispose(disposing);
            }
            catch (Exception ex)
            {
                // A failure is written to the log under the category string with its message and
                // stack trace at Error level, then swallowed. The caller sees a normal return even
                // when part of the disposal was skipped.
                LogWriter.Write("债券", "初始化错误：" + ex.Message + "\r\n" + ex.StackTrace, LogScope.Error);
            }

        }
        #endregion

        #endregion
    }
}
