/*
 * Shows a dark popup list of news titles built from info-mine records, at most eight rows at a
 * time, with a vertical scrollbar when there are more. BindInfoMine must run first: it builds the
 * NewsEntity list, selects the first item and sizes the control to fit the widest title and the
 * visible rows. OnPaint draws the visible window starting at _TopNewsIndex and stores each row's
 * rectangle, which mouse-move hit-testing then reads to pick the highlighted row. Up and Down
 * keys, the mouse wheel and the scrollbar move that window, and Enter or a left click closes the
 * hosting popup and opens the selected record.
 */
namespace SolveZa
{
  using LorreNor;
  using SolveZa.CommonControls;
  using SolveZa.Service;
  using System;
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.Drawing;
  using System.Text;
  using System.Windows.Forms;

  /// <summary>
  /// 从控件的名字就应该明白，这是个新闻提示控件
  /// </summary>
  public class UCNewsTip : UserControl
  {
    /// <summary>
    /// Height of one row, passed through Caculate_Dpi_PX; row positions and the control height are
    /// multiples of it.
    /// </summary>
    private readonly int _HeightPerNews = QuoteFontManager.Caculate_Dpi_PX(20);
    /// <summary>
    /// Number of rows visible at once; more items than this turn the scrollbar on.
    /// </summary>
    private readonly int _PageSize = 8;
    private readonly int _VScrollWidth = QuoteFontManager.Caculate_Dpi_PX(12);
    /// <summary>
    /// Client width computed in BindInfoMine: the widest row plus the scrollbar width when one is
    /// shown.
    /// </summary>
    private int _NewsTipsWidth;
    private int _NewTipsHeight;
    private List<NewsEntity> _NewsList;
    /// <summary>
    /// Index of the first visible row; -1 after binding an empty list, 0 otherwise.
    /// </summary>
    private int _TopNewsIndex;
    private VScrollContainer _VScrollTool;
    private bool _HasVScrollTool;
    private List<OneInfoMineOrgDataRec> _InfoMineList;
    /// <summary>
    ///  是否显示时间
    /// </summary>
    private bool _showTimeFlag;
    /// <summary>
    /// 是否显示日期
    /// </summary>
    private bool _showDateFlag;

    public UCNewsTip()
    {
      this.InitializeComponent();
      this.DoubleBuffered = true;
    }

    public bool ShowTimeFlag
    {
      get
      {
        return _showTimeFlag;
      }

      set
      {
        _showTimeFlag = value;
      }
    }
    public bool ShowDateFlag
    {
      get
      {
        return _showDateFlag;
      }

      set
      {
        _showDateFlag = value;
      }
    }

    #region 设置数据
    /// <summary>
    /// infoMines must not be null because its Count is read right away; each call rebuilds the list
    /// and resets the width, height and scroll state.
    /// </summary>
    public void BindInfoMine(List<OneInfoMineOrgDataRec> infoMines)
    {
      this._InfoMineList = infoMines;
      this._NewsList = new List<NewsEntity>(infoMines.Count);
      this._TopNewsIndex = -1;
      this._NewsTipsWidth = 0;
      this._NewTipsHeight = 0;
      for (int i = 0; i < infoMines.Count; i++)
      {
        NewsEntity newsEntity = new NewsEntity();
        newsEntity.NewsTitle = infoMines[i].Title;
        newsEntity.PublishDate = infoMines[i].PublishDate;
        newsEntity.PublishTime = infoMines[i].PublishTime;
        newsEntity.Url = infoMines[i].Url;
        newsEntity.OneInfoMineOrgDataRec = infoMines[i];
        if (i == 0)
        {
          newsEntity.SelectedOrNot = true;
          this._TopNewsIndex = 0;
        }

        // Row width is the measured title plus a fixed padding, plus room for each enabled date or
        // time prefix; for a title measuring 100 with both flags on this gives 100 + 14 + 42 + 42
        // = 198, in the units Caculate_Dpi_PX returns.
        int stringWidth = TextRenderer.MeasureText(newsEntity.NewsTitle, QuoteFontManager.CurrentQuoteFont.Font9).Width + QuoteFontManager.Caculate_Dpi_PX(14);
        if (this._showDateFlag)
          stringWidth += QuoteFontManager.Caculate_Dpi_PX(42);
        if (this._showTimeFlag)
          stringWidth += QuoteFontManager.Caculate_Dpi_PX(42);

        if (stringWidth >= this._NewsTipsWidth)
          this._NewsTipsWidth = stringWidth;
        // Only the first _PageSize rows add height, so twelve items give a height of eight rows,
        // not twelve.
        if (i < this._PageSize)
          this._NewTipsHeight += this._HeightPerNews;
        this._NewsList.Add(newsEntity);
      }

      // With the scrollbar on, its width is added to the right of the text area and the scrollbar
      // is created or refreshed for the new item count.
      this._HasVScrollTool = this._NewsList.Count > this._PageSize;
      if (this._HasVScrollTool)
      {
        this._NewsTipsWidth += this._VScrollWidth;
        this.CreateVScroll();
      }

      //根据信息地雷的数量自适应控件的大小
      this.ClientSize = new Size(this._NewsTipsWidth, this._NewTipsHeight);
    }
    #endregion

    #region 绘图
    protected override void OnPaint(PaintEventArgs e)
    {
      Graphics g = e.Graphics;

      // Any exception while painting is logged and not rethrown, so base.OnPaint still runs.
      try
      {
        // 背景
        using (Brush backgroundBrush = new SolidBrush(System.Drawing.Color.FromArgb(20, 20, 20)))
        {
          g.FillRectangle(backgroundBrush, this.ClientRectangle);
        }

        // 绘文字
        this.DrawNewsTitle(g);

        // The scrollbar is drawn after the titles so it stays on top of them.
        if (this._HasVScrollTool)
        {
          this._VScrollTool.DrawBackground(g);
          this._VScrollTool.DrawForeground(g);
        }
      }
      catch (Exception ex)
      {
        LogUtilities.LogMessage("UCNewsTip_2.OnPaint(PaintEventArgs e) error: " + ex.Message);
      }

      base.OnPaint(e);
    }
    #endregion

    #region 鼠标点击事件
    /// <summary>
    /// Opens the selected row only when the click falls in the text area, so clicks on the
    /// scrollbar do nothing here.
    /// </summary>
    protected override void OnMouseClick(MouseEventArgs e)
    {
      base.OnMouseClick(e);

      // 点击鼠标左键，选中生效并转到新闻详情
      if (this.MouseInNewsRegion(e) && e.Button == MouseButtons.Left)
        this.ShowUrl();
    }

    /// <summary>
    /// Taking focus on mouse move lets the arrow and Enter keys reach ProcessCmdKey without a click
    /// first.
    /// </summary>
    protected override void OnMouseMove(MouseEventArgs e)
    {
      // 把当前的控件设置为焦点
      if (!this.Focused)
        this.Focus();

      //判断当前鼠标的位置，看是否需要进行变化
      if (this.MouseInNewsRegion(e))
      {
        // Each row is deselected unless it lies in the visible window and its last painted ItemRec
        // holds the pointer; the index range check keeps stale rectangles of scrolled-out rows
        // from matching.
        for (int index = 0; index < this._NewsList.Count; index++)
          this._NewsList[index].SelectedOrNot = index >= this._TopNewsIndex && index < this._TopNewsIndex + this._PageSize && this._NewsList[index].ItemRec.Contains(e.Location);
      }

      this.Invalidate();
    }

    /// <summary>
    /// Leaving the control closes the popup, so Parent must be a PopupControlHost.
    /// </summary>
    protected override void OnMouseLeave(EventArgs e)
    {
      base.OnMouseLeave(e);

      // 关闭气泡
      ((PopupControlHost)this.Parent).Close();
    }

    /// <summary>
    /// Mouse down, up and wheel are passed to the scrollbar only while it exists.
    /// </summary>
    protected override void OnMouseDown(MouseEventArgs e)
    {
      if (this._HasVScrollTool)
        this._VScrollTool.OnMouseDown(e.Button, e);
    }

    protected override void OnMouseUp(MouseEventArgs e)
    {
      if (this._HasVScrollTool)
        this._VScrollTool.OnMouseUp(e.Button, e);
    }

    protected override void OnMouseWheel(MouseEventArgs e)
    {
      if (this._HasVScrollTool)
        this._VScrollTool.OnMouseWheel(this, e);
    }
    #endregion

    #region 键盘点击事件
    /// <summary>
    /// The base result is always returned; Up and Down move the selection, Enter opens it, and
    /// Right is ignored.
    /// </summary>
    protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
    {
      switch (keyData)
      {
        case Keys.Up:
          this.CheckSelectedItem(-1);
          break;
        case Keys.Down:
          this.CheckSelectedItem(1);
          break;
        case Keys.Return:
          this.ShowUrl();
          break;
        case Keys.Right:
          break;
      }

      return base.ProcessCmdKey(ref msg, keyData);
    }
    #endregion

    #region 垂直滚动条
    /// <summary>
    /// 创建垂直滚动条
    /// </summary>
    private void CreateVScroll()
    {
      // 创建垂直滚动条
      if (this._VScrollTool == null)
      {
        // Created once and reused on later binds; Position starts at -1 before SetPostion sets it
        // to the top row.
        this._VScrollTool = new VScrollContainer();
        this._VScrollTool.ParentControl = this;
        this._VScrollTool.Position = -1;
        this._VScrollTool.PositionChanged += new VScrollContainer.PositionChangedHandle(this.VScrollTool_PositionChanged);
      }

      this._VScrollTool.SetScrollData(this._PageSize, this._NewsList.Count);
      this._VScrollTool.SetPostion(this._TopNewsIndex);
      // The scrollbar takes the right-most _VScrollWidth pixels over the full visible height.
      this._VScrollTool.ClientRectangle = new Rectangle(this.ClientRectangle.X + this._NewsTipsWidth - this._VScrollWidth, this.ClientRectangle.Y, this._VScrollWidth, this._NewTipsHeight);
    }

    /// <summary>
    /// 垂直滚动条的当前位置改变
    /// </summary>
    /// <param name="pos">当前位置</param>
    private void VScrollTool_PositionChanged(int pos)
    {
      // Only the top index changes here; the rows are redrawn on the next paint.
      this._TopNewsIndex = pos;
    }
    #endregion

    #region 绘图辅助方法
    /// <summary>
    /// 绘制新闻标题
    /// </summary>
    /// <param name="g"></param>
    private void DrawNewsTitle(Graphics g)
    {
      // Rows end where the scrollbar begins, so highlight rectangles never overlap it.
      int itemWidth = this._HasVScrollTool ? this._NewsTipsWidth - this._VScrollWidth : this._NewsTipsWidth;

      // Draws min(count, _PageSize) rows from _TopNewsIndex; with an empty list the top index is
      // -1 and the loop body never runs.
      int i = this._NewsList.Count < this._PageSize ? this._NewsList.Count : this._PageSize;
      for (int index = this._TopNewsIndex; index < this._TopNewsIndex + i; index++)
      {
        // ItemRec is saved while drawing and is the only hit-test data OnMouseMove uses.
        this._NewsList[index].ItemRec = new Rectangle(this.ClientRectangle.X, this.ClientRectangle.Y + this._HeightPerNews * (index - this._TopNewsIndex), itemWidth, this._HeightPerNews);
        Rectangle titleRec = new Rectangle(this.ClientRectangle.X + QuoteFontManager.Caculate_Dpi_PX(4), this.ClientRectangle.Y + this._HeightPerNews * (index - this._TopNewsIndex) + QuoteFontManager.Caculate_Dpi_PX(2), itemWidth, this._HeightPerNews - QuoteFontManager.Caculate_Dpi_PX(2));
        StringBuilder txt = new StringBuilder();
        // The zero-padded eight-digit date is shown as its fifth-sixth and seventh-eighth digits
        // joined by a dash.
        if (this._showDateFlag)
          txt.AppendFormat("{0}-{1} ", _NewsList[index].PublishDate.ToString("D8").Substring(4, 2), _NewsList[index].PublishDate.ToString("D8").Substring(6, 2));
        // The zero-padded six-digit time shows its first four digits as hours and minutes, so
        // 93000 becomes "09:30".
        if (this._showTimeFlag)
          txt.AppendFormat("{0}:{1} ", _NewsList[index].PublishTime.ToString("D6").Substring(0, 2), _NewsList[index].PublishTime.ToString("D6").Substring(2, 2));
        txt.Append(_NewsList[index].NewsTitle);
        if (this._NewsList[index].SelectedOrNot)
        {
          using (Brush titleBrush = new SolidBrush(Color.FromArgb(255, 74, 0)))
            g.DrawString(txt.ToString(), QuoteFontManager.CurrentQuoteFont.Font9, titleBrush, titleRec, QuoteDrawService.StringFormat_VCenter_HLeft);
        }
        else
        {
          using (Brush titleBrush = new SolidBrush(Color.FromArgb(210, 210, 210)))
            g.DrawString(txt.ToString(), QuoteFontManager.CurrentQuoteFont.Font9, titleBrush, titleRec, QuoteDrawService.StringFormat_VCenter_HLeft);
        }
      }
    }


    private bool MouseInNewsRegion(MouseEventArgs e)
    {
      Rectangle rec = new Rectangle();
      rec.Location = this.Location;
      // The test area is placed at the control's Location and, with a scrollbar, stops a further
      // margin short of it.
      rec.Width = this._HasVScrollTool ? this._NewsTipsWidth - this._VScrollWidth - QuoteFontManager.Caculate_Dpi_PX(10) : this._NewsTipsWidth;
      rec.Height = this._NewTipsHeight;
      return rec.Contains(e.Location);
    }

    /// <summary>
    /// 检测哪个数据行要被选中
    /// </summary>
    /// <param name="step">-1向上走，1向下走</param>
    private void CheckSelectedItem(int step)
    {
      bool needInvalidate = false;

      // 垂直滚动条的Start坐标
      int newv = this._TopNewsIndex + step;
      if (step < 0)
      {
        // 上
        if (newv < 0)
          newv = 0;
      }

      if (step > 0)
      {
        // 下
        if (this._NewsList.Count > this._PageSize)
        {
          if (newv > (this._NewsList.Count - this._PageSize))
            newv = this._NewsList.Count - this._PageSize;
        }
        else
        {
          newv = 0;
        }
      }

      if (this._TopNewsIndex != newv)
      {
        this._TopNewsIndex = newv;

        // The scrollbar is synced only when the top row really changed.
        if (this._HasVScrollTool)
        {
          this._VScrollTool.SetPostion(this._TopNewsIndex);
          needInvalidate = true;
        }
      }

      int curIndex = 0;
      int newIndex = 0;

      // Finds the first selected row; if none is selected curIndex stays 0.
      for (int i = 0; i < this._NewsList.Count; i++)
      {
        if (this._NewsList[i].SelectedOrNot)
        {
          curIndex = i;
          break;
        }
      }

      // Selection stops at either end: moving up from row 0 or down from the last row changes
      // nothing.
      if (!(curIndex == 0 && step == -1) && !(curIndex == this._NewsList.Count - 1 && step == 1))
      {
        newIndex = curIndex + step;
        this._NewsList[curIndex].SelectedOrNot = false;
        this._NewsList[newIndex].SelectedOrNot = true;

        needInvalidate = true;
      }

      if (needInvalidate)
        this.Invalidate();

    }

    /// <summary>
    /// 显示URL
    /// </summary>
    private void ShowUrl()
    {
      // Only the first selected item is opened; with none selected the popup stays open.
      foreach (var item in this._NewsList)
      {
        if (item.SelectedOrNot)
        {
          ((PopupControlHost)this.Parent).Close();
          InfoMineTools.ShowNewsWebContent(item.OneInfoMineOrgDataRec, this._InfoMineList);
          break;
        }
      }
    }
    #endregion

    /// <summary>
    /// 在释放这个control的时候，对于，一些多次引用的对象，需要释放，这样，会影响其他使用地方的引用对象。
    /// </summary>
    /// <param name="disposing"></param>
    protected override void Dispose(bool disposing)
    {
      // The list is cleared and dropped, and the scrollbar disposed, whatever the disposing flag
      // is.
      if (_NewsList != null)
      {
        _NewsList.Clear();
        _NewsList = null;
      }

      if (this._VScrollTool != null)
      {
        this._VScrollTool.Dispose();
      }

      if (disposing && (components != null))
      {
        components.Dispose();
      }

      base.Dispose(disposing);
    }
    #region 组件设计器生成的代码

    /// <summary>
    /// 设计器支持所需的方法
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
    }

    private IContainer components;
    #endregion
  }
}
