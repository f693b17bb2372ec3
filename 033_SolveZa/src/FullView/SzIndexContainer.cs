using System.Collections.Generic;
using System.Drawing;
using LorreNor;
using DalsaVexDataIO;
using SolveZa.Base;
using SolveZa.CommonControls;
using SolveZa.TrendWidgets;
namespace SolveZa.FullView
{
    /// <summary>
    /// 首页深市指数格：ShIndexContainer 的深市版，标签切换深证成指、创业板指、中小板指、深证综指的分时，
    /// 共用一个分时图，按东财代码查内码。
    /// </summary>
    internal class SzIndexContainer : QuoteControlBase
    {
        private static readonly string[] EmCodes = { "399001.SZ", "399006.SZ", "399005.SZ", "399106.SZ" };
        private static readonly string[] Names = { "深证成指", "创业板指", "中小板指", "深证综指" };

        HTabContainerNew _hTab;
        QuoteControlBase _currentControl;

        public SzIndexContainer()
        {
            HButtonItemContainerBase[] captions = new HButtonItemContainerBase[Names.Length];
            for (int i = 0; i < Names.Length; i++)
            {
                captions[i] = new HButtonItemTabContainer() { Text = Names[i], DrawBackSpliterLine = i < Names.Length - 1 };
            }
            _hTab = new HTabContainerNew();
            _hTab.TabButtonStyle = HTabContainerNew.TABNEWSTYLE.TAB_WithBottomLine;
            _hTab.SetTabCaption(captions);
            _hTab.ActiveIndex = 0;
            _hTab.ActiveChangedHandle += HTab_ActiveChangedHandle;
            Charts.Add(_hTab);

            _currentControl = CreateTrendContainerInstance.CreateTrendInstance(MarketType.MkCSI, 2, true, true, true, false, false, false, true, false);
            _currentControl.ParentControl = ParentControl;
            (_currentControl as TrendContainer).JumpAfterDoubleClick = true;
            _currentControl.SetCode(GetCode(0));
            Charts.Add(_currentControl);
        }

        /// <summary>
        /// 0 when the code table does not hold the index.
        /// </summary>
        static int GetCode(int index)
        {
            int code;
            if (DetailData.EmCodeToUnicode != null && DetailData.EmCodeToUnicode.TryGetValue(EmCodes[index], out code))
            {
                return code;
            }
            return 0;
        }

        protected override void OnSizeChanged(System.EventArgs e)
        {
            _hTab.ClientRectangle = new Rectangle(ClientRectangle.X, ClientRectangle.Y, ClientRectangle.Width, RowHeight);
            _currentControl.ClientRectangle = new Rectangle(ClientRectangle.X, ClientRectangle.Y + RowHeight, ClientRectangle.Width, ClientRectangle.Height - RowHeight);
            base.OnSizeChanged(e);
        }

        void HTab_ActiveChangedHandle(int old, int active)
        {
            _currentControl.SetCode(GetCode(active), true);
            InvalidateRegion(this);
        }

        public override void Dispose()
        {
            if (_currentControl != null)
            {
                _currentControl.Dispose();
                _currentControl = null;
            }
            if (_hTab != null)
            {
                _hTab.Dispose();
                _hTab = null;
            }
            base.Dispose();
        }
    }
}
