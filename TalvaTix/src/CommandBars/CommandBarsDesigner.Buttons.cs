using System.Drawing;
using GalraNix.Helper;
using Microsoft.Office.Core;

namespace TalvaTix.CommandBars
{
    /// <summary>
    /// Excel 2003 菜单按钮的创建：标题取自 Menus.menus，Tag 为 "菜单名|位置"（command_Click 按 Tag 分派），图标从菜单图标图裁取
    /// </summary>
    public partial class CommandBarsDesigner
    {
        /// <summary>
        /// 新建菜单按钮（图标为菜单图标图中 imagePosition 处 imageSize 大小的一块）
        /// </summary>
        private CommandBarButton AddCommandButton(CommandBarControls controls, MenuEnum menu, Point imagePosition, Size imageSize)
        {
            CommandBarButton button = NewCommandButton(controls, menu, "menu");
            button.Picture = GetMenuIconFromResourceFile(imagePosition, imageSize);
            button.Mask = GetMenuIconMaskFromResourceFile(imagePosition, imageSize);
            return button;
        }

        /// <summary>
        /// 新建菜单按钮（给定图标）
        /// </summary>
        private CommandBarButton AddCommandButton(CommandBarControls controls, MenuEnum menu, Image icon)
        {
            CommandBarButton button = NewCommandButton(controls, menu, "menu");
            if (icon != null)
            {
                button.Picture = ImageConverterHelper.ImageToPictureDisp(icon);
            }
            return button;
        }

        /// <summary>
        /// 工具栏按钮：工具栏上已有同一菜单的按钮（上次加载留下的）时沿用它，否则新建
        /// </summary>
        private CommandBarButton AddCommandButtonReuse(CommandBarControls controls, MenuEnum menu, Point imagePosition, Size imageSize)
        {
            string tag = menu.ToString() + "|tool";
            foreach (object control in controls)
            {
                CommandBarButton existing = control as CommandBarButton;
                if (existing != null && existing.Tag == tag)
                {
                    existing.Click += command_Click;
                    return existing;
                }
            }
            CommandBarButton button = NewCommandButton(controls, menu, "tool");
            button.Picture = GetMenuIconFromResourceFile(imagePosition, imageSize);
            button.Mask = GetMenuIconMaskFromResourceFile(imagePosition, imageSize);
            return button;
        }

        private CommandBarButton NewCommandButton(CommandBarControls controls, MenuEnum menu, string place)
        {
            string caption;
            Menus.menus.TryGetValue(menu.ToString(), out caption);
            CommandBarButton button = (CommandBarButton)controls.Add(MsoControlType.msoControlButton, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing);
            button.Caption = caption ?? menu.ToString();
            button.Tag = menu.ToString() + "|" + place;
            button.Click += command_Click;
            return button;
        }
    }
}
