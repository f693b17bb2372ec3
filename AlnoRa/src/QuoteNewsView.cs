using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using LorreNor;
using SolveZa.Controls;

namespace AlnoRa
{
    /// <summary>
    /// 24小时滚动新闻页(view=news24view)：无代码时为全部滚动新闻，有代码时为该代码按信息类型筛选的新闻。
    /// 参数：code、is24hour、title、infotype(以'|'分隔的信息类型名)。
    /// </summary>
    public class QuoteNewsView : QuoteBaseView
    {
        private readonly CtrlNewsListView _newsListView;
        private readonly News24HourList _news24HourList;
        private readonly List<InfoMineOrg> _InfoTypes = new List<InfoMineOrg>();
        private string _Title = string.Empty;

        public QuoteNewsView()
        {
            _newsListView = new CtrlNewsListView();
            _newsListView.Dock = DockStyle.Fill;
            this.Controls.Add(_newsListView);
            _news24HourList = new News24HourList();
            _news24HourList.Dock = DockStyle.Fill;
            this.Controls.Add(_news24HourList);
        }

        /// <summary>24小时滚动资讯列表(SolveZa 的 NewsList24HourViewContainer，按名字建)</summary>
        private class News24HourList : SolveZa.Base.CtrlCommon
        {
            public News24HourList()
            {
                SolveZa.Base.QuoteControlBase list = (SolveZa.Base.QuoteControlBase)SolveZa.Base.ReflectService.GetService("NewsList24HourViewContainer");
                list.ParentControl = this;
                ControlBases.Add(list);
                CurrentControlBase = list;
            }

            protected override void OnSizeChanged(System.EventArgs e)
            {
                if (ClientRectangle.Width == 0 || ClientRectangle.Height == 0 || ControlBases.Count == 0)
                    return;
                ControlBases[0].ClientRectangle = ClientRectangle;
                base.OnSizeChanged(e);
            }
        }

        public override void OnViewLoadIn(Hashtable parameters)
        {
            int code = 0;
            bool is24Hour = true;
            if (parameters.ContainsKey("code"))
                int.TryParse(parameters["code"].ToString(), out code);
            if (parameters.ContainsKey("is24hour"))
                bool.TryParse(parameters["is24hour"].ToString(), out is24Hour);
            _InfoTypes.Clear();
            if (parameters.ContainsKey("infotype"))
            {
                foreach (string name in parameters["infotype"].ToString().Split('|'))
                {
                    InfoMineOrg infoType;
                    if (System.Enum.TryParse(name, true, out infoType))
                        _InfoTypes.Add(infoType);
                }
            }
            _Title = parameters.ContainsKey("title") ? parameters["title"].ToString() : "24小时滚动新闻";
            // 24小时滚动：不限代码，显示滚动资讯列表；否则为该代码的新闻列表
            _news24HourList.Visible = is24Hour;
            _newsListView.Visible = !is24Hour;
            _newsListView.SetCode(is24Hour ? 0 : code, _InfoTypes);
            base.OnViewLoadIn(parameters);
        }

        protected override void SetPageTitle()
        {
            if (AppControlBase != null)
            {
                AppControlBase.SetPageTitle(GetControlBaseHandle(), _Title);
            }
        }
    }
}
