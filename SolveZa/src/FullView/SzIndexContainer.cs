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
    /// 深市指数页签（深证成指、创业板指、中小板指、深证B指），与 ShIndexContainer 相同：一个分时图，
    /// 切换页签时用 SetCode 换代码。代码按交易所代码从 DetailData.EmCodeToUnicode 取，行情里没有的为 0。
    /// </summary>
    internal class SzIndexContainer : QuoteControlBase
    {
        private static readonly string[] EmCodes = { "399001.SZ", "399006.SZ", "399005.SZ", "399003.SZ" };
        private static readonly string[] Names = { "深证成指", "创业板指", "中小板指", "深证B指" };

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

        private static int GetCode(int index)
        {
            int code;
            return DetailData.EmCodeToUnicode != null && DetailData.EmCodeToUnicode.TryGetValue(EmCodes[index], out code) ? code : 0;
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
