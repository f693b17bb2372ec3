using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace CyriTo
{
    /// <summary>
    /// 统一渲染：登记的窗体/控件使用框架的字体与底色（EMBaseForm 的样式），关闭后自动移出
    /// </summary>
    public static class AppRender
    {
        private static readonly List<Control> rendered = new List<Control>();

        /// <summary>框架字体</summary>
        public static readonly Font AppFont = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, 134);

        /// <summary>
        /// 加入渲染管理：窗体套用框架字体与底色；withChildren 为 true 时仍为系统默认底色的子控件（含以后加入的）改用框架底色
        /// </summary>
        public static void AddToRender(Control control, bool withChildren)
        {
            if (control == null)
            {
                return;
            }
            lock (rendered)
            {
                if (rendered.Contains(control))
                {
                    return;
                }
                rendered.Add(control);
            }
            control.Disposed += delegate { lock (rendered) { rendered.Remove(control); } };
            Apply(control, withChildren);
        }

        private static void Apply(Control control, bool withChildren)
        {
            if (control is Form)
            {
                // 子控件未单独设字体时随窗体字体
                control.Font = AppFont;
            }
            if (control is Form || control.BackColor == SystemColors.Control)
            {
                control.BackColor = EMColor.ControlBackColor;
            }
            if (withChildren)
            {
                foreach (Control child in control.Controls)
                {
                    Apply(child, true);
                }
                control.ControlAdded -= OnControlAdded;
                control.ControlAdded += OnControlAdded;
            }
        }

        private static void OnControlAdded(object sender, ControlEventArgs e)
        {
            Apply(e.Control, true);
        }
    }
}
