using System;
using System.Resources;
using System.Windows.Forms;

namespace CyriTo
{
    /// <summary>
    /// 主程序接口：模块通过ServiceHelper.GetService&lt;IApp&gt;()取得主窗体提供的目录、消息框和页面导航
    /// </summary>
    public interface IApp
    {
        /// <summary>程序根目录</summary>
        string AppDir { get; }
        string BinDir { get; }
        string ConfigDir { get; }
        string DataDir { get; }
        /// <summary>data\mdata\ 皮肤、参数等</summary>
        string MdataDir { get; }
        /// <summary>data\sdata\ 全局数据包</summary>
        string SdataDir { get; }
        string TempDir { get; }
        string ResourceDir { get; }
        /// <summary>网页根地址</summary>
        string WebRootPath { get; }

        /// <summary>数据查询(数据服务器)</summary>
        DorsaTec.DataQuery DataQuery { get; }

        /// <summary>主窗体</summary>
        Form MainForm { get; }
        IntPtr MainFormHandle { get; }
        /// <summary>左侧树宽度</summary>
        int TreeWidth { get; }
        /// <summary>当前选中的模块</summary>
        Control SelectedModule { get; }
        ResourceManager Resource { get; }
        bool IsShowSecuAsst { get; set; }

        DialogResult ShowMessageBox(string title, string text, MessageBoxButtonType buttonType = MessageBoxButtonType.OKCancel, MessageBoxFormType formType = MessageBoxFormType.None);
        /// <summary>打开页面：EM://模块?参数 或 http://网页</summary>
        void OpenPage(string title, string url, bool newTab);
        void SetPageTitle(IntPtr handle, string title);
    }
}
