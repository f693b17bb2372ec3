/*
 * Hosts one valuation calculator chosen by the mode-type parameter, filling the control with a
 * Beta, DDM or WACC view for the given stock code and name. Each LoadIn compares the current
 * Parameters with those that built the shown view and rebuilds only on first load or when the mode
 * type or stock code differ. Securities picked in the keyboard assistant go to the hosted
 * calculator when it accepts them, otherwise to the base handler.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using CyriTo;

using SolvaNo.Common;
namespace SolvaNo
{
    public class ValuationMain : ControlBase
    {
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Needed because the empty starting table can match the parameters: if both lack mode type
        /// and stock code, Equals(null, null) is true and only this flag forces the first build.
        /// </summary>
        bool isFirstLoadIn = true;
        /// <summary>
        /// 屏幕跳转参数
        /// </summary>
        System.Collections.Hashtable UrlParameters = new Hashtable();
        /// <summary>
        /// 构造函数
        /// </summary>
        public ValuationMain()
        {
            InitializeComponent();
             //载入函数
            this.LoadIn += new EventHandler(fromLoad);
              
        }
        //初始化UserControl
        private void fromLoad(object sender, EventArgs e)
        {
            //是否是第一次载入；同一页换了测算类型或股票(壳程序按模块键和 modType 复用页面)时也重建
            if (isFirstLoadIn || !Equals(this.Parameters[DataConst.ModType], UrlParameters[DataConst.ModType]) || !Equals(this.Parameters[DataConst.StockCode], UrlParameters[DataConst.StockCode]))
            {
                // Kept so the next LoadIn can compare against the parameters that built the
                // current view.
                UrlParameters = this.Parameters;
                //测算类型
                string modType = UrlParameters[DataConst.ModType] as string;                
                //股票代码
                string stockCode = UrlParameters[DataConst.StockCode] as string;
                //股票名称
                string stockName = UrlParameters[DataConst.StockName] as string; 
                // A null or unknown mode type matches no case, so the previous calculator stays
                // shown even though UrlParameters now holds the new values.
                switch (modType)
                {
                    case "beta":
                        Componet.BetaControl bc = new Componet.BetaControl(stockCode,stockName);
                        bc.Dock = DockStyle.Fill;
                        // Clearing first leaves the new calculator as the only child, which
                        // SecuAsstCallBack relies on when it reads Controls[0].
                        Controls.Clear();
                        Controls.Add(bc);
                        break;
                    case "ddm":
                        Componet.DDMControl ddm = new Componet.DDMControl(stockCode,stockName);
                        ddm.Dock = DockStyle.Fill;
                        Controls.Clear();
                        Controls.Add(ddm);
                        break;
                    case "wacc":
                        Componet.WACCControl wacc = new Componet.WACCControl(stockCode, stockName);
                        wacc.Dock = DockStyle.Fill;
                        Controls.Clear();
                        Controls.Add(wacc);
                        break;
                    default:
                        break;
                }
                    

            }
            // Cleared after any load; a later LoadIn (tab switch) rebuilds only for new parameters.
            isFirstLoadIn = false;
        }

        /// <summary>
        /// 键盘精灵选中的证券交给显示的计算器(DDM/WACC/Beta)，由它取数计算
        /// </summary>
        public override bool SecuAsstCallBack(LanraVel.Security security)
        {
            // With no child, or a child that lacks the callback interface, the call falls through
            // to the base handler.
            if (Controls.Count > 0 && Controls[0] is PriroVel.ISecurityCallBack calculator)
            {
                calculator.SecurityCallBack(security);
                return true;
            }
            return base.SecuAsstCallBack(security);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "ValuationMain";
            this.Size = new System.Drawing.Size(277, 243);
            this.ResumeLayout(false);
        }
    }
}
