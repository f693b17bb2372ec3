namespace LorreLio
{
    /// <summary>
    /// Parameterless callback signatures used to trigger loading or initialisation from other
    /// components.
    /// </summary>
    public delegate void InitializeObjects();
    public delegate void LoadBackgroundDataDelegate();
    public delegate void LoadFavoritDataDelegate();
    public delegate void LoadSavedSearchLinkDataDelegate();
    /// <summary>
    /// Receives the maximum number as an int; any bounds check is left to the handler.
    /// </summary>
    public delegate void SetTextEditOrderNameDelegate(int maxNum);
    public delegate void BindFavoritDataDelegate(System.Data.DataTable dt);
    public delegate void WebKeyDownEventhandle(int code);
    public delegate void RestoreSpecialDataDelegate(string data);
    /// <summary>
    /// The event argument type comes from the CyriTo namespace, so this file depends on that
    /// namespace.
    /// </summary>
    public delegate void SelectedButtonClickDelegate(object sender, CyriTo.ObjectMouseEventArgs args);
    public delegate void CloseComboHandler();


    /// <summary>
    /// Methods a host object exposes to script in the embedded browser; pages pass only strings and
    /// chars, and return values are strings or ints so they cross the script boundary as plain
    /// values.
    /// </summary>
    public interface IWebViewExternalObject
    {
         void ShowMacroForecastDetail(string baogaoqi,string indexcode);

         void OpenPageWidthModuleID(string moduleID);
        /// <summary>
        /// 打开主界面的菜单
        /// </summary>
        /// <param name="title">菜单显示对象</param>
        /// <param name="uri">菜单链接对象</param>
        void OpenPage(string title, string uri);
        /// <summary>
        /// 向主界面发送快捷键keydown事件
        /// </summary>
        /// <param name="code">键值</param>
        /// <param name="type">类型</param>
        void OnKeyDown(char code, string type);
        /// <summary>
        /// 打开的页面的标题，用于区分属于哪一个菜单的页面，在界面查询工具的检索界面
        /// 使用
        /// </summary>
        string OpenTitle { get; set; }

        /// <summary>
        /// Sits alongside the OpenTitle property, giving script a method call for the same value.
        /// </summary>
        void SetOpenTitle(string title);
        /// <summary>
        /// 打开外部浏览器
        /// </summary>
        /// <param name="url">网址</param>
        void OpenInIE(string url);
        /// <summary>
        /// 下载资料
        /// </summary>
        /// <param name="url">资料所在地址</param>
        /// <param name="fileName">下载文件名称</param>
        void DownLoad(string url, string fileName);
        /// <summary>
        /// webBrowser的窗口大小操作
        /// </summary>
        /// <param name="str">操作状态 minimize</param>
        void SetWindow(string str);
        /// <summary>
        /// 将html表格转换成table并导出Excel
        /// </summary>
        /// <param name="fileName">文件名内容</param>
        /// <param name="html">html内容</param>
        void ExportHtmlTableToExcel(string fileName, string html);
        /// <summary>
        /// 将html内容转换成word并导出
        /// </summary>
        /// <param name="fileName">文件名内容</param>
        /// <param name="html">html内容</param>
        void ExportHtmlToWord(string fileName, string html);
        /// <summary>
        /// 将从html取得的文本内容导出txt
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="html"></param>
        void ExportHtmlToTxt(string fileName, string html);
        /// <summary>
        /// 获取登录用户的用户名
        /// </summary>
        /// <returns>返回用户名</returns>
        string GetUserName();
        /// <summary>
        /// 获取登录用户的ID
        /// </summary>
        /// <returns>返回用户ID</returns>
        string GetUserID();
        /// <summary>
        /// 获取登录用户权限
        /// </summary>
        /// <returns>返回权限</returns>
        string GetRoleID();
        /// <summary>
        /// 获取机构员工关系
        /// </summary>
        /// <returns>返回关系表</returns>
        string GetManagerInfo();
        /// <summary>
        /// 通过自编码获取INNERDODE
        /// </summary>
        /// <param name="code">自编码</param>
        /// <returns>返回INNERCODE</returns>
        string GetInnerCode(string code);
        /// <summary>
        /// 打开外部浏览器访问网址
        /// </summary>
        /// <param name="url">网址</param>
        void OpenExternalWebBrowser(string url);
        /// <summary>
        /// 获取全部客户端用户信息
        /// </summary>
        /// <returns>返回客户端用户的性质、客户端用户组等信息</returns>
        string GetUserInfo();
        /// <summary>
        /// 得到首页的HTML
        /// </summary>
        /// <returns></returns>
        string GetIndexPageHtml();
        /// <summary>
        /// 保存字符串到内存（C#）
        /// </summary>
        /// <param name="str">需要保存到内存中的字符串</param>
        int SaveString(string str);
        /// <summary>
        /// 从内存中获取字符串
        /// </summary>
        /// <param name="memoryKey">获取的key</param>
        /// <returns>返回字符串</returns>
        string GetString(string memoryKey);
        /// <summary>
        /// 显示用户的当前的配置信息
        /// </summary>
        void ShowMySetting();
        /// <summary>
        /// 取客户端版本
        /// </summary>
        string GetSoftwareVersion();
        /// <summary>
        /// 取客户端软件名称
        /// </summary>
        string GetSoftwareName();
        /// <summary>
        /// 修改用户密码
        /// </summary>
        /// <param name="newPassword">新密码</param>
        void SetPassword(string newPassword);
     

    }
}
namespace LorreLio.Models
{
    /// <summary>
    /// The numeric values 0, 1 and 2 may be stored or sent as integers, so reordering members would
    /// change their meaning.
    /// </summary>
    public enum RptOperate
    {
        /// <summary>
        /// 新增
        /// </summary>
        add = 0,
        /// <summary>
        /// 更新
        /// </summary>
        update = 1,
        /// <summary>
        /// 删除
        /// </summary>
        delete = 2
    }
    /// <summary>
    /// Same numbering as RptOperate but a separate type, so the two cannot be passed in place of
    /// one another without a cast.
    /// </summary>
    public enum MenuOperate
    {
        /// <summary>
        /// 新增
        /// </summary>
        add = 0,
        /// <summary>
        /// 更新
        /// </summary>
        update = 1,
        /// <summary>
        /// 删除
        /// </summary>
        delete = 2
    }
    /// <summary>
    /// Members map to 0 through 3 in declaration order; keep explicit values when adding members.
    /// </summary>
    public enum RptType
    {
        H1 = 0,
        H2 = 1,
        H3 = 2,
        H4 = 3
    }
}
namespace LorreLio
{
    /// <summary>
    /// Contract for a custom combo control; CloseComboDelegate lets the owner be told when the
    /// drop-down closes, and may be null until assigned.
    /// </summary>
    public interface IEXTCombo
    {
        void SetUserInterface();
        CloseComboHandler CloseComboDelegate { get; set; }
        string DisplayText { get; }
    }
}
namespace LorreLio
{
    /// <summary>
    /// Members have implicit values 0 to 3, so inserting a member shifts every later value.
    /// </summary>
    public enum ImageState
    {
        Normal,
        MouserOver,
        MouserDown,
        Disable
    }
}
namespace LorreLio
{
    /// <summary>
    /// 我的收藏设置参数类
    /// </summary>
    public class ConfigMySubscriptionsParameterClass
    {
        /// <summary>
        /// Defaults to null, as does the category below; callers must handle an unset callback
        /// name.
        /// </summary>
        private string _callBackFunName;

        /// <summary>
        /// 回调函数名称
        /// </summary>
        public string callBackFunName
        {
            get { return _callBackFunName; }
            set { _callBackFunName = value; }
        }

        private string _infoType;

        /// <summary>
        /// 类别
        /// </summary>
        public string infoType
        {
            get { return _infoType; }
            set { _infoType = value; }
        }
        
    }
}
