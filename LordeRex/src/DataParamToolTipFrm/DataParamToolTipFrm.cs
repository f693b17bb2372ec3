/*
 * Shows a borderless, draggable window with a parameter's description, shared through one lazily
 * created static instance. GetInstance supplies the window, and InitParamFrmSetting fills its
 * title and label, resizes it from the size captured in the constructor and registers it with
 * AppRender. Dragging with the left button on the top panel moves the window, and both
 * confirm-control events close it.
 */
using DevExpress.XtraEditors;
using System;
using System.Drawing;
using System.Windows.Forms;
using WellaNia.XtraEditors;
using CyriTo;
using LordeRex.ParameterForm;

namespace LordeRex.DataParamToolTipFrm
{
    //参数释义提示框
    public partial class DataParamToolTipFrm : EMBaseForm
    {
        public DataParamToolTipFrm()
        {
            InitializeComponent();
            // Captured right after InitializeComponent, so these hold the designer layout before
            // any content is shown.
            _baseWidth = this.Width;
            _basePnlTopHeight = pnlTop.Height;
        }

        private readonly int _baseWidth;
        private readonly int _basePnlTopHeight;

        private static DataParamToolTipFrm dataParamToolTipFrm;

        /// <summary>
        /// Creates the window only while the static field is null; every later call returns that
        /// same object.
        /// </summary>
        public static DataParamToolTipFrm GetInstance()
        {
            if (dataParamToolTipFrm == null)
            {
                dataParamToolTipFrm = new DataParamToolTipFrm();
            }
            return dataParamToolTipFrm;
        }

        /// <summary>
        /// 窗体与鼠标位置的偏移量
        /// </summary>
        public Point mouseOffset;
        //鼠标左键按下
        public bool isMouseDown;

        /// <summary>
        /// 面板初始化设置
        /// </summary>
        /// <param name="indicatorName">指标名</param>
        /// <param name="content">具体内容</param>
        public void InitParamFrmSetting(string indicatorName, string content)
        {
            // Layout is suspended so the text and size changes are applied together when layout
            // resumes below.
            this.SuspendLayout();

            int _height = 24;
            lblDESC.Text = content;
            this.Text = indicatorName;
            // Size is set from the size captured at construction, so repeated calls on the shared
            // window give the same size.
            this.Height = _height + _basePnlTopHeight;
            this.Width = _baseWidth + 20;

            this.ResumeLayout();
            this.PerformLayout();

            //加入到渲染管理中
            AppRender.AddToRender(this, true);
        }

        //主窗体 释义框中 关闭事件
        private void confirmCtl_OnCloseParameter(object sender, EventArgs e)
        {
            this.Close();
        }

        //主窗体 释义框中 左键事件
        private void emGroupControl1_MouseDown(object sender, MouseEventArgs e)
        {
            //判断是否按住左键
            if (e.Button == MouseButtons.Left)
            {
                //计算窗体与鼠标位置的偏移量
                int dx = -e.X;
                int dy = -e.Y;
                // Negating the press point gives the cursor's distance from the form's top-left
                // corner, because the panel fills a borderless form from its origin. Pressing at
                // (30, 10) stores (-30, -10).
                this.mouseOffset = new Point(dx, dy);
                isMouseDown = true;
            }
        }

        //主窗体 释义框中 鼠标移动事件
        private void emGroupControl1_MouseMove(object sender, MouseEventArgs e)
        {
            //判断是否按住左键
            if (isMouseDown)
            {
                Point mousePos = System.Windows.Forms.Control.MousePosition;
                // With offset (-30, -10) and the cursor at screen point (500, 300), the form moves
                // to (470, 290), keeping the grabbed spot under the cursor.
                mousePos.Offset(mouseOffset.X, mouseOffset.Y);
                this.Location = mousePos;
            }
        }

        //主窗体 释义框中 松开鼠标
        private void emGroupControl1_MouseUp(object sender, MouseEventArgs e)
        {
            //判断是否按住左键
            if (e.Button == MouseButtons.Left)
            {
                if (isMouseDown)
                {
                    // Once the flag is cleared, MouseMove stops moving the form.
                    isMouseDown = false;
                }
            }
        }
    }
}
