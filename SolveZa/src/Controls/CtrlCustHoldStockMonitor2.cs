/*
 * A Windows Forms control that shows a quote report and, under an 18-pixel tab strip, one of four
 * swappable model panels that all share that report. A code selected in the report goes through
 * ModelContainerSetCode into the current model. Tab clicks or SetMonitorTemplate call ChangeModel,
 * which builds each model on first use, caches it, and moves the remembered code and the data
 * subscription from the old model to the new one. Activation hooks the data-receive handler,
 * requests and subscribes data and starts the report's worker thread, and deactivation undoes
 * these steps.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SolveZa.Base;
using SolveZa.ReportForm;
using SolveZa.CommonControls;
using System.ComponentModel;
using CyriTo;
using EmQTCP;

namespace SolveZa.Controls
{
    [Obsolete("请使用CtrlCustHoldStockMonitor")]
    public class CtrlCustHoldStockMonitor2 : CtrlCommon
    {

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Models cached by ID "1" to "4", so each one is built once and reused on later switches.
        /// </summary>
        private Dictionary<string, CHSM_BaseContainer> _Models;
        /// <summary>
        /// Tab strip drawn across the top 18 pixels: left tabs pick a model and right buttons run
        /// commands.
        /// </summary>
        private CustStyleTabContainer _HTableMenu;
        private IApp _AppControlBase = ServiceHelper.GetService<IApp>();

        /// <summary>
        /// Passed to every model, so all models work on the same report.
        /// </summary>
        private CHSM_QuoteReportContainer _QuoteReportContainer;
        private MarketQuoteReportContainer _ReportContainer;

        /// <summary>
        /// The only model that is in ControlBases and gets code changes.
        /// </summary>
        private CHSM_BaseContainer _CurrentModel;
        /// <summary>
        /// Last code pushed to the models, where 0 means none. It blocks repeat selections and
        /// seeds a model on a switch.
        /// </summary>
        private int _Unicode;
        
        #region Dispose
        /// <summary>
        /// Unhooks the block-service handlers and clears outside subscribers before the base
        /// dispose, so the service stops calling back into this control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            _blockService.OnBlockElementUpdated -= new LanraVel.BlockElementUpdateEventHandle(OnCustomBlockElementUpdated);
            _blockService.OnBlockUpdated -= new LanraVel.BlockUpdateEventHandle(OnCustomBlockUpdated);
            this.OnModelViewChanged = null;
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }

        #endregion


        /// <summary>
        /// The report container must exist before model "1" is built, because the model takes it.
        /// Caching model "1" here lets a later ChangeModel("1") reuse it.
        /// </summary>
        public CtrlCustHoldStockMonitor2()
        {
            InitializeComponent();
            _Models = new Dictionary<string, CHSM_BaseContainer>();
            _HTableMenu = new CustStyleTabContainer();
            _HTableMenu.ParentControl = this;
            _HTableMenu.HLeftTabContainer.ActiveIndex = 0;
            _HTableMenu.HLeftTabContainer.TabButtonClick += new EventHandler(HLeftTabContainer_TabButtonClick);
            _HTableMenu.HRightButtonContainer.ButtonClick += new EventHandler<MouseEventArgs>(HRightButtonContainer_ButtonClick);

            _QuoteReportContainer = new CHSM_QuoteReportContainer();
            _QuoteReportContainer.CodeSelectChanged += new ReportForm.CodeSelectChangedHandler(ModelContainerSetCode);
            _QuoteReportContainer.OnCustSectorSelected += new EventHandler(_ReportContainer_CustSectorSelected);
            _ReportContainer = _QuoteReportContainer.ReportContainer;
            _ReportContainer.GetTheFirstDataPacketAndAfterDoOrder += new EventHandler(QuoteReportContainerGetTheFirstDataPacket);//添加默认选中行事件

            _CurrentModel = new CHSM_Container01(_QuoteReportContainer);
            _CurrentModel.ModelName = "1";
            _CurrentModel.ParentControl = this;
            _Models[_CurrentModel.ModelName] = _CurrentModel;

            _blockService.OnBlockElementUpdated += new LanraVel.BlockElementUpdateEventHandle(OnCustomBlockElementUpdated);
            _blockService.OnBlockUpdated += new LanraVel.BlockUpdateEventHandle(OnCustomBlockUpdated);
            this.ControlBases.Add(_HTableMenu);
            this.ControlBases.Add(_CurrentModel);
        }

        /// <summary>
        /// Reset to 0 so the first selection in the new sector reaches the model even if it has the
        /// old code's value.
        /// </summary>
        private void _ReportContainer_CustSectorSelected(object sender, EventArgs e)
        {
            //所有切换了板块列表，在标签重建前都要把_Unicode设置为默认值
            _Unicode = 0;
            _CurrentModel.ClearDataInCharts();
        }

        #region QuoteReportContainer
        #region 添加默认选中的行
        /// <summary>
        /// The cast needs the sender to be a MarketQuoteReportContainer, or it throws.
        /// </summary>
        private void QuoteReportContainerGetTheFirstDataPacket(object sender, EventArgs e)
        {
            if (_CurrentModel != null)
                _CurrentModel.SetCode(((MarketQuoteReportContainer)sender).GetCodes());
        }
        #endregion

        /// <summary>
        /// 行情列表选中股票
        /// </summary>
        /// <param name="unicode"></param>
        private void ModelContainerSetCode(int unicode)
        {
            // Selecting code 5 twice calls SetCode only once, because the second call finds
            // _Unicode already 5.
            if (_Unicode != unicode)
            {
                _Unicode = unicode;
                if (_CurrentModel != null)
                {
                    _CurrentModel.SetCode(unicode);
                }
            }
        }
        #endregion

        #region HTableMenu
        /// <summary>
        /// The tab's Name is the model ID. Clicking the current tab returns early, so nothing is
        /// unsubscribed and resubscribed. Otherwise the model is switched before OnModelViewChanged
        /// fires with the tab as sender.
        /// </summary>
        private void HLeftTabContainer_TabButtonClick(object sender, EventArgs e)
        {
            HButtonItemTabContainer TabContainer = sender as HButtonItemTabContainer;
            if (TabContainer.Name == _CurrentModel.ModelName)
                return;
            ChangeModel(TabContainer.Name);
            ModelViewChanged(TabContainer);
        }

        private void HRightButtonContainer_ButtonClick(object sender, MouseEventArgs e)
        {
            HButtonItemContainer hbBtn = sender as HButtonItemContainer;
            // Commands are chosen by button text, and any other text is ignored.
            switch (hbBtn.Text)
            {
                case "设置指标":
                    _ReportContainer.OpenSetGridColumnForm();
                    break;
                case "设置自选":
                    _AppControlBase.OpenPage("设置自选", "EM://BlockManager", true);
                    break;
                case "到价提示":
                    MessageBox.Show("到价提示");
                    break;
                case "导出":
                    _ReportContainer.ExportDataToExcel();
                    break;
            }
        }

        /// <summary>
        /// An ID other than "1" to "4" that is not cached leaves ccNewModel null, and nothing
        /// changes.
        /// </summary>
        private void ChangeModel(string modelID)
        {
            CHSM_BaseContainer ccNewModel = null;
            if (!_Models.TryGetValue(modelID, out ccNewModel))
            {
                switch (modelID)
                {
                    case "1":
                        ccNewModel = new CHSM_Container01(_QuoteReportContainer);
                        ccNewModel.ModelName = "1";
                        break;
                    case "2":
                        ccNewModel = new CHSM_Container02(_QuoteReportContainer);
                        ccNewModel.ModelName = "2";
                        break;
                    case "3":
                        ccNewModel = new CHSM_Container03(_QuoteReportContainer);
                        ccNewModel.ModelName = "3";
                        break;
                    case "4":
                        ccNewModel = new CHSM_Container04(_QuoteReportContainer);
                        ccNewModel.ModelName = "4";
                        break;
                }
            }
            if (ccNewModel != null)
            {
                ccNewModel.ParentControl = this;
                
                // Puts the model below the 18-pixel menu. A 0,0,800,600 client area gives the
                // model 0,18,800,582, which matches OnSizeChanged.
                ccNewModel.ClientRectangle = new Rectangle(this.ClientRectangle.X, this.ClientRectangle.Y + 18, this.ClientRectangle.Width, this.ClientRectangle.Height - 18);
                if (!_Models.ContainsKey(modelID))
                    _Models[modelID] = ccNewModel;

                // The old model cancels its subscriptions and leaves ControlBases before the new
                // one is added. This keeps a single model subscribed and drawn.
                _CurrentModel.CancelSubscribeData();
                this.ControlBases.Remove(_CurrentModel);
                // Hands over the remembered code, so the new model shows the same stock the old
                // one did.
                ccNewModel.SetCode(_Unicode, false);
                this.ControlBases.Add(ccNewModel);
                // Data is requested only while the control is active.
                if (Active)
                    ccNewModel.RequestAndSubscribeData();

                _CurrentModel = ccNewModel;
                //解决菜单栏上的切换按钮显示不完整的情况

                InvalidateRegion(_CurrentModel);

            }
        }

        #endregion

        #region OnModelViewChanged
        /// <summary>
        /// Raised only by tab clicks, with the clicked tab as sender and null event args. Dispose
        /// clears the subscribers.
        /// </summary>
        public event EventHandler OnModelViewChanged;

        private void ModelViewChanged(HButtonItemTabContainer btn)
        {
            if (OnModelViewChanged != null)
            {
                OnModelViewChanged(btn, null);
            }
        }
        #endregion
        /// <summary>
        /// Switches models from code. SetIndexOnly moves the tab highlight, and ChangeModel is then
        /// called directly, so OnModelViewChanged is not raised. An ID matching no tab, or the
        /// current model's ID, does nothing.
        /// </summary>
        public void SetMonitorTemplate(string modelID)
        {
            if (_CurrentModel.ModelName != modelID)
            {
                for (int i = 0; i < _HTableMenu.HLeftTabContainer.ListTabButtonContainer.Count; i++)
                {
                    if (_HTableMenu.HLeftTabContainer.ListTabButtonContainer[i].Name == modelID)
                    {
                        _HTableMenu.HLeftTabContainer.SetIndexOnly(i);
                        ChangeModel(_HTableMenu.HLeftTabContainer.ListTabButtonContainer[i].Name);
                        return;
                    }
                }
            }
        }

        #region 板块更新事件
        /// <summary>
        /// Only forwards to the base handler.
        /// </summary>
        protected override void OnCustomBlockUpdated()
        {
            base.OnCustomBlockUpdated();
        }
        #endregion

        #region 板块重建事件
        /// <summary>
        /// Only forwards to the base handler.
        /// </summary>
        protected override void OnCustomBlockElementUpdated(string blockId, List<string> lstUpdCodes, List<string> lstDelCodes)
        {
            base.OnCustomBlockElementUpdated(blockId, lstUpdCodes, lstDelCodes);
        }
        #endregion

        #region Active、Deactiva、销毁
        protected override void OnActive()
        {
            // The sector cache is refreshed only when a sector ID is set.
            if (!string.IsNullOrEmpty(_ReportContainer.SectorID))
                _ReportContainer.RefreshSectorElementCache();

            // Added here and removed in OnDeactive. Removing with a new delegate works because
            // delegates for the same target and method are equal.
            Cm.DoCMReceiveData += new EventHandler<CMRecvDataEventArgs>(Cm_DoCMReceiveData);
            RequestData();
            SubscribeData();
            _ReportContainer.StartWorkThread();
        }

        protected override void OnDeactive()
        {
            // Undoes OnActive: the worker thread stops, the handler is unhooked and subscriptions
            // are cancelled.
            _ReportContainer.StopWorkThread();
            Cm.DoCMReceiveData -= new EventHandler<CMRecvDataEventArgs>(Cm_DoCMReceiveData);
            CancelSubscribeData();
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            // The worker thread is destroyed along with the window handle, not on deactivation.
            _ReportContainer.DestroyWorkThread();
            base.OnHandleDestroyed(e);
        }
        #endregion

        protected override void OnSizeChanged(EventArgs e)
        {
            // Layout is skipped while the control has zero width or height, or has no children
            // yet.
            if (this.ClientRectangle.Width == 0 || this.ClientRectangle.Height == 0 || this.ControlBases.Count == 0)
                return;
            // The menu gets an 18-pixel strip and the current model gets the rest. The same split
            // is used in ChangeModel, so the two must change together.
            _HTableMenu.ClientRectangle = new Rectangle(this.ClientRectangle.X, this.ClientRectangle.Y, this.ClientRectangle.Width, 18);
            _CurrentModel.ClientRectangle = new Rectangle(this.ClientRectangle.X, this.ClientRectangle.Y + 18, this.ClientRectangle.Width, this.ClientRectangle.Height - 18);
            base.OnSizeChanged(e);
            InvalidateAll();
        }
    }
}
