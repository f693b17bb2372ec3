using System;
using System.Drawing;
using System.Windows.Forms;

using LanraVel;
using DraviNix;
using SolvaNo.Common;
using SolvaNo.Data.Common;
using SolvaNo.Data.DDM;
using DevExpress.XtraBars;

namespace SolvaNo.Componet
{
    /// <summary>
    /// DDM计算器：键盘精灵回调、开始计算、代码输入、Beta选择、定时器、帮助与图片
    /// </summary>
    public partial class DDMControl
    {
        #region 委托

        private delegate void CallServiceDelegate();

        private delegate void BindDelegate(RateResultData resultData);

        private delegate void BindCalculateDelegate(DdmCalculateResultData resultData);

        private delegate void SetButtonModeDelegate(Boolean isEnabled);

        #endregion

        #region ISecurityCallBack

        /// <summary>
        /// 键盘精灵选中证券：填入代码与简称并开始计算
        /// </summary>
        public void SecurityCallBack(Security security)
        {
            if (security == null)
            {
                return;
            }
            this.securityCodeButtonEdit.EditValueChanged -= new EventHandler(securityCodeButtonEdit_EditValueChanged);
            this._securityCode = security.EmCode;
            this._securityName = security.Chinese;
            this.securityCodeButtonEdit.EditValue = this._securityCode;
            this.lblSecurityName.Text = this._securityName;
            this.securityCodeButtonEdit.EditValueChanged += new EventHandler(securityCodeButtonEdit_EditValueChanged);
            this.timer2.Enabled = true;
        }

        #endregion

        #region 事件

        /// <summary>
        /// 手工改代码：简称与提示作废，计算时以输入的代码为准
        /// </summary>
        private void securityCodeButtonEdit_EditValueChanged(object sender, EventArgs e)
        {
            if (this.securityCodeButtonEdit.Text.Trim() != this._securityCode)
            {
                this.lblSecurityName.Text = "";
                this.lblTip.Text = "";
            }
        }

        /// <summary>
        /// 回车开始计算
        /// </summary>
        private void securityCodeButtonEdit_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                startRunButton_Click(sender, EventArgs.Empty);
            }
        }

        /// <summary>
        /// 开始计算：检查代码，取计算条件，后台取数计算
        /// </summary>
        private void startRunButton_Click(object sender, EventArgs e)
        {
            string code = this.securityCodeButtonEdit.Text.Trim();
            if ("".Equals(code) || code.Length < 6)
            {
                this.lblTip.Text = TIP_STOCK_CD_INPUT;
                this.securityCodeButtonEdit.Focus();
                return;
            }
            this.lblTip.Text = "";
            if (this._conditionData != null && code == this._conditionData.FullStockCd && this._ddmCalculateResultData != null)
            {
                // 同一证券已取过数：按界面上默认、情景1、情景2的条件重新计算
                this._conditionData = GetDdmCalculateConditionData();
                this._ddmCalculateResultData = DdmCalculateResultData.FormatData(this._conditionData);
                DisplayCalculateData(this._ddmCalculateResultData);
                return;
            }
            if (code != this._securityCode)
            {
                this._securityCode = code;
                this._securityName = "";
            }
            this._conditionData = GetDdmCalculateConditionData();
            SetButtonMode(false);
            CallServiceDelegate del = new CallServiceDelegate(CalculateSelectStock);
            del.BeginInvoke(null, null);
        }

        /// <summary>
        /// "自定义"时可输入Beta；否则取上次计算所得的调整Beta
        /// </summary>
        private void cmbBetaEdit_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (DataConst.BETADEFINED.Equals(this.cmbBetaEdit.Text.Trim()))
            {
                this.txtBetaDefaultEdit.Enabled = true;
            }
            else
            {
                this.txtBetaDefaultEdit.Enabled = false;

                if (this._ddmCalculateResultData != null)
                {
                    this.txtBetaDefaultEdit.Text = Utility.FormatDoubleValue2Fraction(this._ddmCalculateResultData.DefaultResultData.Beta);
                    this.txtBetaSceneEdit1.Text = Utility.FormatDoubleValue2Fraction(this._ddmCalculateResultData.Scene1ResultData.Beta);
                    this.txtBetaSceneEdit2.Text = Utility.FormatDoubleValue2Fraction(this._ddmCalculateResultData.Scene2ResultData.Beta);
                }
            }
        }

        /// <summary>
        /// 载入后一次：界面初值与结果表格，取无风险收益率与市场收益率；带入了代码(flag)时随即计算
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            this.timer1.Enabled = false;
            InitControlBindData();
            GetInitRateData();
            if (this.flag)
            {
                this.flag = false;
                this.timer2.Enabled = true;
            }
        }

        /// <summary>
        /// 选定证券后一次：收益率取到后开始计算
        /// </summary>
        private void timer2_Tick(object sender, EventArgs e)
        {
            if (this._resultData == null)
            {
                return;
            }
            this.timer2.Enabled = false;
            startRunButton_Click(sender, EventArgs.Empty);
        }

        private void barButtonHelp_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start(DataConst.DDmmPdfUrl);
            }
            catch (Exception ex)
            {
                LogWriter.Write("估值计算器", ex.Message, LogScope.Error);
            }
        }

        private void grvResultView_GotFocus(object sender, EventArgs e)
        {
            this.grvResultView.OptionsSelection.EnableAppearanceFocusedRow = true;
        }

        private void grvResultView_LostFocus(object sender, EventArgs e)
        {
            this.grvResultView.OptionsSelection.EnableAppearanceFocusedRow = false;
        }

        #endregion

        /// <summary>
        /// 从界面图片中切出一块
        /// </summary>
        private Image GetImage(string file, Point location, Size size)
        {
            return ClientCallBack.GetInstance().UIService.GetImage(file, location, size);
        }
    }
}
