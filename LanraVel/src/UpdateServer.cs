/*
 * Describes one update server entry: its URL, a response count and two flags. All members are
 * plain get/set pairs that default to null, 0 and false.
 */
namespace LanraVel
{
    /// <summary>
    /// 更新服务器
    /// </summary>
    public class UpdateServer
    {
        private string _url;
        /// <summary>
        /// 访问地址
        /// </summary>
        public string Url
        {
            get { return _url; }
            set { _url = value; }
        }
        /// <summary>
        /// This class only stores the count; nothing in it sorts or compares servers by it.
        /// </summary>
        private int _times;

        /// <summary>
        /// 响应次数 用来调整列表排序
        /// </summary>
        public int Times
        {
            get { return _times; }
            set { _times = value; }
        }
        private bool light;

        /// <summary>
        /// 是否轻量级
        /// </summary>
        public bool Light
        {
            get { return light; }
            set { light = value; }
        }
        private bool always;

        /// <summary>
        /// 是否一直
        /// </summary>
        public bool Always
        {
            get { return always; }
            set { always = value; }
        }
    }
}
