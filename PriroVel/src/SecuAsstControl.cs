/*
 * Shows a list of security entries in rows 25 pixels high, drawing three text segments per row
 * followed by a shortened code-and-name column, and raises events for row clicks, row
 * double-clicks and the settings button. PaintStock replaces the list and redraws it at once
 * through an off-screen buffer, while pnContent_Paint redraws the same list whenever the panel
 * repaints. Selection lives both in each row's IsSelect flag, which drives the highlight, and in
 * _oldSelectIndex, and SelectRow keeps the two in step. One pen and one brush are reused by every
 * drawing call and are released by ClearGDI when the control is disposed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using PriroVel.Common;
using PriroVel.Data;
using System.Drawing.Drawing2D;
using LanraVel;

namespace PriroVel
{
    /// <summary> 
    /// SecuAsstControl
    /// </summary>
    public partial class SecuAsstControl : UserControl
    {

        /// <summary>
        /// Context from which PaintStock allocates a fresh buffer on every redraw.
        /// </summary>
        private BufferedGraphicsContext currentContext = BufferedGraphicsManager.Current;
        private System.Drawing.Drawing2D.GraphicsPath gp = new GraphicsPath();
        /// <summary>
        /// Created on first use by GetPen and GetBrush and then reused, so each call changes the
        /// color of the same object; use a returned brush before calling GetBrush again.
        /// </summary>
        Pen pen = null;
        SolidBrush brush = null;

        #region 构造函数
        /// <summary>
        /// 构造函数，初始化控件
        /// </summary>
        public SecuAsstControl()
        {
            InitializeComponent();
            this.DoubleBuffered = true;
            // The title is drawn once right away, and pnTop_Paint draws it again on every repaint.
            using (Graphics g = pnTop.CreateGraphics())
            {
                DrawText(g);
            }
        }
        #endregion

        #region UI事件

        private void pnTop_Paint(object sender, PaintEventArgs e)
        {
            DrawText(e.Graphics);
        }

        private void PicSetting_MouseHover(object sender, EventArgs e)
        {
            // The hover image appears only while the button is enabled, so a disabled button keeps
            // its disabled image.
            if (_isEnable) SetPicSettingStatus(1);
        }

        private void PicSetting_Click(object sender, EventArgs e)
        {
            if (_isEnable)
            {
                // Shows the pressed image, then raises SettingClick with the picture box as the
                // sender.
                SetPicSettingStatus(2);
                if (settingClick != null)
                {
                    settingClick(sender, e);
                }
            }
        }

        private void PicSetting_MouseLeave(object sender, EventArgs e)
        {
            // Undoes the hover or pressed image by restoring the default or disabled image,
            // depending on the stored flag.
            EnableSetting(_isEnable);
        }

        private void pnContent_Paint(object sender, PaintEventArgs e)
        {
            // Drawing exceptions are swallowed here, so a faulty row cannot break the panel's
            // paint cycle.
            try
            {
                draw(e.Graphics);
            }
            catch
            { 
            }
        }

        private void pnContent_MouseClick(object sender, MouseEventArgs e)
        {
            // Integer division of the click's y by the row height, e.g. y=60 gives 60/25 = 2; rows
            // from ten onward are ignored and raise no event.
            int index = GetRecordIndex(e.Location);
            if (index < 0 || index >= 10) return;
            // A click on an empty row below the data leaves the selection as it is, but
            // MouseClickSelect is still raised.
            if (_seclist != null && _seclist.Count > index)
            {
                SelectRow(index);
            }
            if (mouseClickSelect != null)
            {
                mouseClickSelect(sender, e);
            }
        }

        private void pnContent_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            int index = GetRecordIndex(e.Location);
            if (index < 0 || index >= 10) return;
            // A double-click below the last entry is ignored.
            if (_seclist == null || _seclist.Count <= index) return;
            if (mouseDoubleClickSelect != null)
            {
                // Updates the index that SelectedIndex returns for the handler, without changing
                // IsSelect flags or repainting.
                this._oldSelectIndex = index;
                mouseDoubleClickSelect(sender, e);
            }
        }

        #endregion


        #region 控件提供的方法

        /// <summary>
        /// 是否启用历史记录设置按钮
        /// </summary>
        /// <param name="isEnable">是否启用？true启用， false不启用</param>
        public void EnableSetting(bool isEnable)
        {
            // Stored so the hover and click handlers know whether the button reacts.
            _isEnable = isEnable;
            if (isEnable)
            {
                SetPicSettingStatus(0);
            }
            else
            {
                SetPicSettingStatus(3);
            }
        }
        #endregion

        #region 控件方法
        /// <summary>
        /// 绘画顶部文字标题图片
        /// </summary>
        /// <param name="g"></param>
        private void DrawText(Graphics g)
        {
            g.DrawString("键盘精灵", FTitle, GetBrush(CTitle) , new PointF(8, 2));
        }

        /// <summary>
        /// 初始化顶部按钮图片
        /// </summary>
        private void InitMenuImage()
        {
        }

        /// <summary>
        /// 顶部按钮图片绘画
        /// </summary>
        /// <param name="status"></param>
        private void SetPicSettingStatus(int status)
        {
            // Any value other than 0 to 3 leaves the current image in place.
            switch (status)
            {
                //默认
                case 0:
                    PicSetting.Image = Const.ImageIconPictureSetting0;
                    break;
                //鼠标Over
                case 1:
                    PicSetting.Image = Const.ImageIconPictureSetting1;
                    break;
                //Active
                case 2:
                    PicSetting.Image = Const.ImageIconPictureSetting2;
                    break;
                //Disable
                case 3:
                    PicSetting.Image = Const.ImageIconPictureSetting3;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 绘图
        /// </summary>
        /// <param name="g"></param>
        private void draw(Graphics g)
        {
            // With no list nothing is drawn, not even the background.
            if (_seclist == null) return;
            g.Clear(Color.FromArgb(214, 214, 214));
            SecuAsstDrawData secdata = null;
            float yStartPosition = VerticalStartPosition, xStartPosition = HorizontalStartPosition;
            int leftlen = 0;
            for (int i = 0; i < _seclist.Count; i++)
            {
                secdata = _seclist[i];
                // A null entry stops drawing at that row, so later rows and the two border lines
                // are not drawn.
                if (secdata == null) return;
                leftlen = 0;
                Color drawColor = CNormal;
                // Highlight tops are at i*25 while text starts at 6 + i*25, e.g. row 2 has its
                // highlight at y=50 and its text at y=56.
                PointF pos = GetRecordLocation(i); 
                if (secdata.IsSelect)
                {
                    drawColor = CStringSelect;
                    g.FillRectangle(GetBrush(CSelect), pos.X, pos.Y, _width, _height);
                }
                
                // The three segments run left to right from x=10, each starting where the previous
                // one ended.
                xStartPosition = HorizontalStartPosition;
                //输出PrevData
                xStartPosition = DrawString(g, secdata.PreData, drawColor, xStartPosition, yStartPosition, secdata.IsSelect);
                //输出mid数据
                xStartPosition = DrawString(g, secdata.MiddleData, drawColor, xStartPosition, yStartPosition, secdata.IsSelect);
                //输出finalmData
                xStartPosition = DrawString(g, secdata.PostData, drawColor, xStartPosition, yStartPosition, secdata.IsSelect);

                // The second column starts at a fixed x: 10 plus the measured width of the sample
                // string plus 15, so it lines up whatever the segment widths are.
                xStartPosition = HorizontalStartPosition;
                SizeF sizediff = g.MeasureString("ABCDEFG9999", this.FNormalChar, this.Size, StringFormat.GenericTypographic);
                xStartPosition += sizediff.Width;
                xStartPosition += HorizontalSeparateInterval;
                string displayString = secdata.StockCode;
                if (!"".Equals(secdata.StockName))
                {
                    displayString += " " + secdata.StockName;
                }                
                string result2 = Utility.GetLimitedString(displayString, false, 26, "...", ref leftlen);
                g.DrawString(result2, FNormal, GetBrush(drawColor), new PointF(xStartPosition , yStartPosition));
                yStartPosition += _height;

            }
            // The gray edge lines are drawn after the rows so they stay visible over a highlight.
            g.DrawLine(GetPen(Color.FromArgb(112, 112, 112), 1, DashStyle.Solid), 0, 0, 0, this.pnContent.Height);
            g.DrawLine(GetPen(Color.FromArgb(112, 112, 112), 1, DashStyle.Solid), this.pnContent.Width - 1, 0, this.pnContent.Width - 1, this.pnContent.Height);
        }

        /// <summary>
        /// 将股票填充到窗口
        /// </summary>
        /// <param name="lstValue"></param>
        public void PaintStock(List<SecuAsstDrawData> lstValue)
        {
            // A null list is ignored and the old one is kept; otherwise the caller's own list
            // object is stored and drawn.
            if (lstValue == null) return;
            _seclist = lstValue;
            // The lock is static, so redraws are serialized across all instances of the control.
            lock (drawLock)
            {
                try
                {
                    // Drawing happens in an off-screen buffer that is then rendered in one step,
                    // so the list updates without flicker outside the Paint event. The Graphics
                    // from CreateGraphics is disposed when the using block ends.
                    using (Graphics targetGraphics = pnContent.CreateGraphics())
                    {
                    // The buffer covers the whole panel; draw fills it and Render copies it to the
                    // screen in one step.
                    BufferedGraphics myBuffer = currentContext.Allocate(targetGraphics, new Rectangle(0, 0, this.pnContent.Width, this.pnContent.Height));
                    Graphics g = myBuffer.Graphics;
                    this.draw(g);
                    myBuffer.Render();
                    myBuffer.Dispose();
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// 绘制一段文字，返回其后的横向位置
        /// </summary>
        /// <param name="g"></param>
        /// <param name="data"></param>
        /// <param name="startPosition"></param>
        /// <param name="yPosition"></param>
        /// <returns></returns>
        private float DrawString(Graphics g,SecuAsstDrawSingleData data, Color fontColor, float startPosition, float yPosition , bool isSelect)
        {
            // A null or empty segment draws nothing and returns the start position unchanged.
            if (data != null && !"".Equals(data.StrValue))
            {
                // Matched text is orange-red, but on a selected row it turns dark gray so it stays
                // readable on the orange highlight.
                if (data.IsMatchWord)
                {
                    if (isSelect)
                    {
                        g.DrawString(data.StrValue, FNormalChar, GetBrush(CMatchSelect), new PointF(startPosition, yPosition));
                    }
                    else
                    {
                        g.DrawString(data.StrValue, FNormalChar, GetBrush(CMatch), new PointF(startPosition, yPosition));
                    }
                }
                else
                {
                    g.DrawString(data.StrValue, FNormalChar, GetBrush(fontColor), new PointF(startPosition, yPosition));
                }
                // Advances by the typographic width, e.g. a start of 10 and a measured width of 36
                // return 46.
                SizeF sizediff = g.MeasureString(data.StrValue, FNormalChar, this.Size, StringFormat.GenericTypographic);
                startPosition = startPosition + sizediff.Width;
            }
            return startPosition;
        }

        /// <summary>
        /// 选中行
        /// </summary>
        /// <param name="index"></param>
        public void SelectRow(int index)
        {
            if (_seclist == null||_seclist.Count ==0) return;
            // Selecting the row that is already selected returns early and skips the redraw.
            if (_oldSelectIndex == index) return;
            // The old flag is cleared only if that index still fits the current list, which may
            // have been replaced since.
            if (_oldSelectIndex != -1 && _seclist.Count > _oldSelectIndex)
            {
                _seclist[_oldSelectIndex].IsSelect = false;
            }
            if (index != -1 && _seclist.Count > index)
            {
                _seclist[index].IsSelect = true;
            }
            _oldSelectIndex = index;
            // Index -1 clears the selection without a repaint, so the highlight goes away only on
            // the next paint or PaintStock.
            if (index < 0) return;
            PaintStock(_seclist);

            
        }

        /// <summary>
        /// 根据下标获取左上位置
        /// </summary>
        /// <param name="selectIndex"></param>
        /// <returns></returns>
        public PointF GetRecordLocation(int selectIndex)
        {
            // x=1 keeps the 284-pixel highlight inside the border line drawn at x=0.
            return new PointF(1, selectIndex * _height);
        }

        /// <summary>
        /// 根据坐标获取下标
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        public int GetRecordIndex(Point p)
        {
            // Rows are 25 pixels high, so y=49 gives 1 and y=50 gives 2.
            return p.Y / _height;
        }
        #endregion
    }
}
