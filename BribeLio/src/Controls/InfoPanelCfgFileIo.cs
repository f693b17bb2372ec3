using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CyriTo;
using LorreNor;

namespace BribeLio.Controls
{
    /// <summary>
    /// 信息面板的用户配置文件：用户关注的短线精灵(盘口异动)类型，存于用户目录 ShortLineTypes.txt(每行一个类型名)。
    /// </summary>
    public static class InfoPanelCfgFileIo
    {
        public static string ShortLineTypesFile
        {
            get { return Path.Combine(Authentication.UserInfoDir ?? string.Empty, "ShortLineTypes.txt"); }
        }

        /// <summary>
        /// 写回用户关注的短线精灵类型
        /// </summary>
        public static void RestoreUserShortLineTypes(IList<ShortLineType> types)
        {
            File.WriteAllLines(ShortLineTypesFile, types.Select(t => t.ToString()).ToArray());
        }
    }
}
