/*
 * Docks a form beside the Excel application window. On load it reads Excel's original bounds,
 * shrinks Excel to three quarters of its width, and sizes the form to fill the remaining quarter
 * on the left or right according to DockPosition, while UnDock keeps the designed layout. While
 * docked, move and size requests are answered with the form's current rectangle, so the form stays
 * where it is. Closing hides the form and maximizes Excel again.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GalraNix.Helper;
using RenreLin.Utils;
using System.Runtime.InteropServices;
using Excel = Microsoft.Office.Interop.Excel;

namespace RenreLin.UI.Forms
{
    public class BaseForm : Form
    {
        private IEDockPosition dockPosition=new IEDockPosition();

        /// <summary>
        /// Read once, when the class is first used, and shared by all instances.
        /// </summary>
        public static int windowHeight = ScreenResolutionHelper.GetScreenHeight();

        public static int windowWidth = ScreenResolutionHelper.GetScreenWidth();
        protected BaseForm()
            : base()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Chaining to this() runs InitializeComponent first, and DockPosition is only read later,
        /// during Load and in window messages.
        /// </summary>
        protected BaseForm(IEDockPosition position)
            : this()
        {
            this.DockPosition = position;
        }

        /// <summary>
        /// Laid out like the Win32 RECT, so WndProc can copy it over the rectangle that a sizing or
        /// moving message points to.
        /// </summary>
        public struct RECT
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        } 


        public IEDockPosition DockPosition
        {
            get { return dockPosition; }
            set { dockPosition = value; }
        }

        protected virtual void EMBaseForm_Load(object sender, EventArgs e)
        {

            {
                // Excel's original bounds are captured before any change, so every later position
                // is derived from them.
                double width = ExcelGlobals.Application.Width;
                double height = ExcelGlobals.Application.Height;
                double leftBase = ExcelGlobals.Application.Left;
                double topBase = ExcelGlobals.Application.Top;

# region 设置可视区域大小
                ExcelGlobals.Application.WindowState = Excel.XlWindowState.xlNormal;
                // A negative top is clamped to 0, and the height is then trimmed by 6. For width
                // 1600 and left 0 when docking left, Excel moves to left 400 with width 1200.
                ExcelGlobals.Application.Top = topBase<0?0:topBase ;
                ExcelGlobals.Application.Left = DockPosition == IEDockPosition.Right ? leftBase : width / 4 + leftBase;
                ExcelGlobals.Application.Width = 3*width / 4;
                ExcelGlobals.Application.Height = topBase<0?height - 6:height;

# endregion

# region 设置wizard去除多余边界
                // formSize takes actHeight as its width and actWidth as its height: for Excel
                // width 1600 and height 900, the form is 528 wide and 1188 tall.
                int actWidth = System.Convert.ToInt32(height * 1.32);  //设置wizard去除多余边界
                int actHeight = System.Convert.ToInt32(width * 1.32/4);
                // When docking left, Excel's Left is now width / 4 + leftBase, so this equals leftBase * 1.32,
                // Excel's original left edge.
                int actLeft = System.Convert.ToInt32((ExcelGlobals.Application.Left - width / 4) * 1.32);
                int actTop = System.Convert.ToInt32(topBase * 1.32);
             
                System.Drawing.Size formSize = new Size(actHeight, actWidth);
                Point location=new Point();
                // Any other position, such as UnDock, keeps the designer's bounds.
                if (DockPosition == IEDockPosition.Left)
                {
                   location = new Point(actLeft,actTop);
                   this.DesktopBounds = new Rectangle(location, formSize);
                   // Capping MaximumSize at the computed size keeps the form from growing past its
                   // docked slot.
                   this.MaximumSize = formSize;
                }
                else if (DockPosition == IEDockPosition.Right)
                {
                   // Right docking places the form in the space freed beside Excel's new right
                   // edge.
                   location = new Point(System.Convert.ToInt32((leftBase + 3 * width / 4) * 1.32), actTop);
                   this.DesktopBounds = new Rectangle(location, formSize);
                   this.MaximumSize = formSize;
                }

# endregion
            }
        }





        protected override void WndProc(ref Message m)
        {
            if (this.DockPosition != IEDockPosition.UnDock)
            {
                // 0x216 and 0x214 are WM_MOVING and WM_SIZING. The form's current bounds are
                // written over the proposed rectangle and the message is marked handled, so a
                // docked form can't be dragged or resized.
                if (m.Msg == 0X216 || m.Msg == 0X214)
                {
                    RECT rc;
                    rc.Left = this.Left;
                    rc.Top = this.Top;
                    rc.Bottom = this.Bottom;
                    rc.Right = this.Right;
                    Marshal.StructureToPtr(rc, m.LParam, false);
                    m.Result = (IntPtr)1;
                    return;
                }
            }
            base.WndProc(ref m);//这句很重要，用于将消息（msg）投递到近似它的构件函数中去。
        }

        private void BaseForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            this.Hide();
            // Maximizing Excel undoes the three-quarter width set on Load.
            ExcelGlobals.Application.WindowState = Excel.XlWindowState.xlMaximized;
        }


        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // BaseForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 241);
            this.Name = "BaseForm";
            this.Text = "BaseForm";
            this.FormClosed += new FormClosedEventHandler(BaseForm_FormClosed);
            this.Load += new EventHandler(EMBaseForm_Load);
            this.ResumeLayout(false);
        }

        private System.ComponentModel.IContainer components = null;
        #endregion
    }
}
