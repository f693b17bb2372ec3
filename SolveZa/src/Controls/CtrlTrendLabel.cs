using SolveZa.Base;
using SolveZa.TrendWidgetsUpdate;
using System.ComponentModel;
using System.Windows.Forms;

namespace SolveZa.Controls
{
    /// <summary>
    /// 趨勢圖自繪標籤控件
    /// 
    /// 主要功能：
    /// 1. 承載 TrendLabel 繪圖物件
    /// 
    /// 層級關係：
    /// CtrlTrendLabel（標籤控件）→ TrendLabel（繪圖物件）
    /// </summary>
    public class CtrlTrendLabel : CtrlCommon
    {
        #region === 成員變數 ===

        /// <summary>元件容器（Designer 自動產生）</summary>
        private System.ComponentModel.IContainer components;

        /// <summary>標籤繪圖控制項（繪圖邏輯與資料）</summary>
        public TrendLabel LabelChart;

        /// <summary>父容器控制項（顯示區域容器）</summary>
        public TrendLabelForm ParentControl;

        #endregion

        #region === Dispose ===

        /// <summary>
        /// 釋放控制項資源
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region === Windows Form Designer generated code ===

        /// <summary>
        /// Designer 支援所需的方法 - 不要修改
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }

        #endregion

        #region === 建構函式 ===

        /// <summary>
        /// 建立標籤控件
        /// 初始化順序：
        /// 1. 建立 TrendLabel 繪圖控制項
        /// 2. 設定反向參考（ParentControl）
        /// 3. 加入 ControlBases 集合
        /// 4. 設定為當前控制項
        /// 5. 初始化 UI 元件
        /// 6. 標記為已初始化
        /// </summary>
        public CtrlTrendLabel()
            : base()
        {
            LabelChart = new TrendLabel();
            LabelChart.ParentControl = this;

            ControlBases.Add(LabelChart);
            // CurrentControlBase takes the first entry, which is the label only when the
            // collection was empty before the Add above.
            CurrentControlBase = ControlBases[0];
            InitializeComponent();
            // Set last, so OnPaint draws nothing until the label is created and registered.
            IsInstanceCreated = true;
        }

        #endregion

        #region === 繪圖方法 ===

        /// <summary>
        /// 控制項繪製
        /// 
        /// 執行順序：
        /// 1. 檢查初始化狀態
        /// 2. 填滿標籤背景色
        /// 3. 呼叫基底類別繪圖
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            // Uses the base class Graphics property, not e.Graphics, so painting is skipped while
            // it is null.
            if (!IsInstanceCreated || Graphics == null)
            {
                return;
            }

            // 填滿標籤背景色
            Graphics.FillRectangle(LorreNor.QuoteDrawService.BrushColorLabelBG, ClientRectangle);

            // The background is filled first so the base drawing lands on top of it.
            base.OnPaint(e);
        }

        #endregion

        #region === 顯示控制 ===

        /// <summary>
        /// 終止執行顯示
        /// 清理參考和資源
        /// </summary>
        public void DisposeCtrl()
        {
            // With the host reference cleared, PreProcessMessage stops forwarding key releases.
            ParentControl = null;
            LabelChart.Dispose();
        }

        #endregion

        #region === 輔助方法 ===

        /// <summary>
        /// 處理預處理後的 Windows 訊息
        /// 特別處理 WM_KEYUP (257) 訊息
        /// 
        /// 轉發鍵盤事件給父容器（TrendLabelForm）
        /// </summary>
        /// <param name="msg">Windows 訊息</param>
        /// <returns>是否已處理訊息</returns>
        public override bool PreProcessMessage(ref Message msg)
        {
            switch (msg.Msg)
            {
                case 257: // WM_KEYUP
                    // WParam carries the virtual key code, cast directly to Keys; forwarding needs
                    // a CtrlCommon host.
                    if (ParentControl != null && ParentControl.ParentCtrlCommon is CtrlCommon)
                    {
                        (ParentControl.ParentCtrlCommon as CtrlCommon).DoCtrlCommonOnKeyUp(new KeyEventArgs((Keys)(int)msg.WParam));
                        // Marks the key release handled so the base method does not process it
                        // again.
                        return true;
                    }
                    break;
            }
            return base.PreProcessMessage(ref msg); // Pass the message along to the base method
        }

        #endregion
    }
}
