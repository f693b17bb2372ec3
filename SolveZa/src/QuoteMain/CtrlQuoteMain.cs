/*
 * Hosts the main quote view: a navigation strip on the left, a narrow splitter bar, and one
 * swappable content container filling the rest. A navigation click turns the item's URL query into
 * a Hashtable and passes it to CtrlLoadIn, whose "container" entry selects the content control
 * through the ContainerId setter. Content controls are created once by reflection from the
 * navigation item's type name, cached by id, and kept in ControlBases only while they are current.
 * SetClientRectangle recomputes all three areas when the size or the splitter state changes, and
 * it relies on InitContainer having created the navigation strip and splitter.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using EmQTCP;
using LorreNor;
using SolveZa.Controls;

namespace SolveZa.QuoteMain
{
    /// <summary>
    /// 行情主控件
    /// </summary>
    public class CtrlQuoteMain : Base.CtrlCommon
    {
        private System.ComponentModel.IContainer components = null;

        #region 控件资源释放
        /// <summary>
        /// 释放所有使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // Every cached container other than the current one is disposed here, whether or not
            // disposing is true; the current one is skipped, and the cache is then emptied and
            // dropped.
            if (_Containers != null)
            {
                foreach (Base.QuoteControlBase loRetQuoteControlBase in _Containers.Values)
                {
                    if (loRetQuoteControlBase != _CurrentContainer)
                    {
                        loRetQuoteControlBase.Dispose();
                    }
                }
                _Containers.Clear();
                _Containers = null;
            }


            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // CtrlQuoteMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Name = "CtrlQuoteMain";
            this.ResumeLayout(false);

        }

        #endregion

        #region 成员变量
        /// <summary>
        /// 当前选定的对象
        /// </summary>
        private Base.QuoteControlBase _CurrentContainer = null;

        /// <summary>
        /// 加载过的对象
        /// </summary>
        private Dictionary<string, Base.QuoteControlBase> _Containers = null;

        /// <summary>
        /// 左侧的导航对象
        /// </summary>
        private NavigationContainer _NavigationContainer = null;

        /// <summary>
        /// 下部交易栏对象
        /// </summary>
        private Base.VSplitControlBase _VSplitControlBase = null;

        /// <summary>
        /// 主容器的显示区域
        /// </summary>
        private Rectangle _MainRectangle;

        #endregion

        #region 从URL后退标志
        /// <summary>
        /// 从URL后退标志
        /// </summary>
        private bool _UrlBack = false;
        #endregion

        #region 容器类型
        /// <summary>
        /// 容器类型
        /// </summary>
        private string _ContainerId = string.Empty;

        /// <summary>
        /// 当前所处于的容器
        /// </summary>
        private string ContainerId
        {
            get { return this._ContainerId; }
            set
            {
                // A switch is attempted only for an id that differs case-insensitively from the
                // current one. The new id is stored only when OnContainerIdChanged resolved a
                // container; otherwise the old id and container remain. A null id reaches the
                // dictionary lookup, which throws ArgumentNullException.
                if ((!this._ContainerId.Equals(value, StringComparison.OrdinalIgnoreCase)) && (OnContainerIdChanged(value, this._ContainerId)))
                {
                    this._ContainerId = value;
                }
            }
        }

        /// <summary>
        /// 当容器类型发生改变时的处理
        /// </summary>
        /// <param name="newId"></param>
        /// <param name="oldId"></param>
        /// <returns></returns>
        private bool OnContainerIdChanged(string newId, string oldId)
        {
            Base.QuoteControlBase loRetQuoteControlBase = null;
            // Containers are created once per id and reused, so the cache also holds controls that
            // have been switched away from.
            if (_Containers.ContainsKey(newId))
            {
                loRetQuoteControlBase = this._Containers[newId];
            }
            else
            {
                NavigationItem loRetNavigationItem = this._NavigationContainer.FetchNavigationItem(newId);
                if (loRetNavigationItem != null)
                {
                    // The navigation item's Type string is resolved by Type.GetType, which returns
                    // null for a name it cannot find; in that case nothing is created and the
                    // switch is refused.
                    Type loRetType = Type.GetType(loRetNavigationItem.Navigation.Type);
                    if (loRetType != null)
                    {
                        loRetQuoteControlBase = Activator.CreateInstance(loRetType) as Base.QuoteControlBase;
                        loRetQuoteControlBase.ParentControl = this;
                        _Containers[newId] = loRetQuoteControlBase;
                    }
                }
            }
            if (loRetQuoteControlBase != null)
            {
                // The old container is told to unload and is removed from ControlBases, but it
                // stays in the cache, so switching back reuses the same instance.
                if (_Containers.ContainsKey(oldId))
                {
                    _Containers[oldId].ContainerLoadOut();
                    ControlBases.Remove(_Containers[oldId]);
                }
                // Adding the new container after removing the old one keeps only one content
                // container in ControlBases at a time, next to the navigation strip and splitter.
                ControlBases.Add(loRetQuoteControlBase);
                // Any exception from assigning the current control or its rectangle is swallowed,
                // and the switch still reports success.
                try
                {
                    _CurrentContainer = loRetQuoteControlBase;
                    CurrentControlBase = loRetQuoteControlBase;
                    loRetQuoteControlBase.ClientRectangle = _MainRectangle;
                }
                catch(Exception e)
                {
                    e.ToString();
                }
                return true;
            }
            return false;
        }

        #endregion

        #region 容器初始化
        /// <summary>
        /// 容器初始化
        /// </summary>
        private void InitContainer()
        {
            // Both fixed parts are created here and added before any content container, so
            // ControlBases starts with the navigation strip and then the splitter.
            _NavigationContainer = new NavigationContainer();
            _NavigationContainer.NavigationItemCleck += new EventHandler(_NavigationContainer_NavigationItemCleck);
            _NavigationContainer.ShowMoreButtenCleck += new EventHandler(_NavigationContainer_ShowMoreButtenCleck);
            _NavigationContainer.ParentControl = this;
            _VSplitControlBase = new Base.VSplitControlBase();
            // The Hide state is the one in which SetClientRectangle shows the navigation strip at
            // full width.
            _VSplitControlBase.StatusBuySell = SolveZa.Controls.CtrlQuoteStock.BuySellPanleStatus.Hide;
            _VSplitControlBase.ParentControl = this;
            _VSplitControlBase.MouseDown += new Base.VSplitControlBase.DelegateMouseDown(_VSplitControlBase_MouseDown);

            this.ControlBases.Add(_NavigationContainer);
            this.ControlBases.Add(_VSplitControlBase);


        }

        private void _VSplitControlBase_MouseDown(object sender, MouseEventArgs e)
        {
            // Each mouse press on the splitter flips between Hide and Full, that is, between
            // showing the navigation strip and collapsing it to zero width, then lays out and
            // repaints everything again.
            if (_VSplitControlBase.StatusBuySell == SolveZa.Controls.CtrlQuoteStock.BuySellPanleStatus.Hide)
            {
                _VSplitControlBase.StatusBuySell = SolveZa.Controls.CtrlQuoteStock.BuySellPanleStatus.Full;
            }
            else
            {
                _VSplitControlBase.StatusBuySell = SolveZa.Controls.CtrlQuoteStock.BuySellPanleStatus.Hide;
            }
            SetClientRectangle();
            this.InvalidateAll();
        }
        #endregion

        #region 导航事件处理
        /// <summary>
        /// 导航事件处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _NavigationContainer_NavigationItemCleck(object sender, EventArgs e)
        {
            NavigationItem loRetNavigationItem = (NavigationItem)sender;
            Hashtable loRetHashtable = new Hashtable();
            // Everything after the first '?' is split on '&'. With no '?', IndexOf gives -1, so
            // the whole URL is parsed. Example: 'x?container=abc&mode=1' yields container=abc and
            // mode=1.
            string[] loRetStrings = loRetNavigationItem.Navigation.Url.Substring(loRetNavigationItem.Navigation.Url.IndexOf('?') + 1).Split('&');
            if (loRetStrings != null)
            {
                foreach (string loRetString in loRetStrings)
                {
                    // Pieces without '=' are skipped. For 'a=b=c' only 'a' and 'b' are kept, and a
                    // key repeated in the query makes Hashtable.Add throw.
                    if (loRetString.Contains("="))
                    {
                        string[] loRetparams = loRetString.Split('=');
                        loRetHashtable.Add(loRetparams[0], loRetparams[1]);
                    }
                }
            }
            this.CtrlLoadIn(loRetHashtable);

            this.UpdateParamsStack(true, loRetHashtable);
        }
        #endregion

        #region 导航容器更多按钮点击响应
        /// <summary>
        /// 导航容器更多按钮点击响应
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _NavigationContainer_ShowMoreButtenCleck(object sender, EventArgs e)
        {
            // With no format arguments, string.Format returns the text as written.
            string urlstring = string.Format("EM://quoteloader?view=quotereportformview_v2&sectorid=001004&reporttype=marketQuotation");
            CyriTo.IApp loRetIApp = CyriTo.ServiceHelper.GetService<CyriTo.IApp>();
            // The selected module is probed by reflection for a GotoPage(string, bool) overload.
            // Only when none exists does the code fall back to IApp.OpenPage with an empty first
            // argument.
            System.Reflection.MethodInfo method = loRetIApp.SelectedModule.GetType().GetMethod("GotoPage", new Type[] { typeof(string), typeof(bool) });
            if (method != null)
            {
                method.Invoke(loRetIApp.SelectedModule, new object[] { urlstring, true });
            }
            else
            {
                loRetIApp.OpenPage("", urlstring, true);
            }
        }
        #endregion

        #region 更改控件的客户区域
        /// <summary>
        /// 更改控件的客户区域
        /// </summary>
        private void SetClientRectangle()
        {
            // Nothing is laid out while the control has zero width or height, or while
            // ControlBases is empty.
            if ((ClientRectangle.Width == 0) || (ClientRectangle.Height == 0) || (ControlBases.Count == 0)) return;
            if (_VSplitControlBase.StatusBuySell == SolveZa.Controls.CtrlQuoteStock.BuySellPanleStatus.Hide)
            {
                // In the Hide state the navigation strip is Caculate_Dpi_PX(88) wide at the left,
                // and a 5-pixel splitter starts one pixel after it. The main area runs from the
                // splitter's right edge to the control's right edge. Example with Left 0, width
                // 1000 and a strip width of 88: the splitter sits at x 89 and the main area at x
                // 94, width 906.
                _NavigationContainer.ClientRectangle = new Rectangle(ClientRectangle.Left, ClientRectangle.Top, LorreNor.QuoteFontManager.Caculate_Dpi_PX(88), ClientRectangle.Height);
                _VSplitControlBase.ClientRectangle = new Rectangle(_NavigationContainer.Right + 1, ClientRectangle.Top, 5 , ClientRectangle.Height);
                _MainRectangle = new Rectangle(_VSplitControlBase.Right, ClientRectangle.Top, ClientRectangle.Right - _VSplitControlBase.Right, ClientRectangle.Height);
            }
            else
            {
                // The Full state collapses the strip to zero width and puts the splitter at the
                // left edge, so the main area starts 5 pixels in: Left 0 and width 1000 give x 5,
                // width 995.
                _NavigationContainer.Width = 0;
                _VSplitControlBase.ClientRectangle = new Rectangle(ClientRectangle.Left, ClientRectangle.Top, 5, ClientRectangle.Height);
                _MainRectangle = new Rectangle(_VSplitControlBase.Right, ClientRectangle.Top, ClientRectangle.Right - _VSplitControlBase.Right, ClientRectangle.Height);
            }
            if (_CurrentContainer != null)
            {
                // On each layout change the current container is resized to the new main area and
                // its ParentControl is set again.
                _CurrentContainer.ClientRectangle = _MainRectangle;

                _CurrentContainer.ParentControl = this;
            }
        }

        #endregion

        #region 重载函数
        /// <summary>
        /// 绘制控件。
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
        }

        /// <summary>
        /// 控件调整大小后，更改位置。
        /// </summary>
        /// <param name="e"></param>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            SetClientRectangle();
            // Layout is recomputed on every size change, but repainting waits until
            // IsInstanceCreated is true.
            if (IsInstanceCreated)
            {
                this.InvalidateAll();
            }
        }

        /// <summary>
        /// 激活
        /// </summary>
        protected override void OnActive()
        {
            base.OnActive();
        }

        /// <summary>
        /// 处于未激活状态
        /// </summary>
        protected override void OnDeactive()
        {
            base.OnDeactive();
        }
        #endregion

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public CtrlQuoteMain()
            : base()
        {
            InitializeComponent();
            // The cache must exist before any CtrlLoadIn, since the ContainerId setter looks ids
            // up in it. InitContainer then creates the navigation strip and splitter that
            // SetClientRectangle relies on.
            _Containers = new Dictionary<string, Base.QuoteControlBase>(0);
            // 执行系统参数初始化
            InitContainer();
        }
        #endregion

        #region 加载
        /// <summary>
        /// 加载
        /// </summary>
        /// <param name="param"></param>
        public void CtrlLoadIn(Hashtable param)
        {
            // Tables without a 'container' key are ignored. After the setter, ContainerId holds
            // the new id only if the switch succeeded; otherwise it keeps the previous one.
            if (!param.ContainsKey("container")) return;
            ContainerId = (string)param["container"];
            // The navigation highlight moves only when no item is checked or the checked item's
            // Name differs case-insensitively from the current id, and then only the navigation
            // region is repainted.
            if ((_NavigationContainer.NavigationItemChecked == null) || (!_NavigationContainer.NavigationItemChecked.Navigation.Name.Equals(ContainerId, StringComparison.OrdinalIgnoreCase)))
            {
                _NavigationContainer.SetNavigationState(ContainerId);
                InvalidateRegion(_NavigationContainer);
            }
            // Only while a navigation item is checked does the whole parameter table go to the
            // current container and the page title come from that item's Caption.
            if (_NavigationContainer.NavigationItemChecked != null)
            {
                _CurrentContainer.ContainerLoadIn(param);
                SetPageTitle(_NavigationContainer.NavigationItemChecked.Navigation.Caption);
            }
        }
        #endregion

        #region 卸载
        /// <summary>
        /// 卸载
        /// </summary>
        public void CtrlLoadOut()
        {
            _CurrentContainer.ContainerLoadOut();
        }
        #endregion

        #region 设置搜索代码
        /// <summary>
        /// 设置搜索代码
        /// </summary>
        /// <param name="code"></param>
        public void SetMultiStockCodeFromKeyBoard(int code)
        {
            // Keyboard codes are dropped while no container has been loaded.
            if (_CurrentContainer != null)
            {
                _CurrentContainer.SetMultiStockCodeFromKeyBoard(code);
            }
        }
        #endregion

        #region 按键处理
        public override bool DoCtrlCommonOnKeyDown(KeyEventArgs e)
        {
            // Escape goes only to the navigation strip, which returns to its default container.
            // Its result is returned, so the base handler never sees Escape.
            if (e.KeyData == Keys.Escape)
            {
                return _NavigationContainer.ShowDefaultContainer();
            }

            return base.DoCtrlCommonOnKeyDown(e);
        }
        #endregion
    }
}
