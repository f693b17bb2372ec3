using System.Runtime.Serialization.Formatters.Binary;
namespace LanraVel
{
    /// <summary>
    /// These are const strings, so their values are compiled into every assembly that uses them.
    /// Changing one requires rebuilding those callers.
    /// </summary>
    public class SynType
    {
        /// <summary>
        /// 异常
        /// </summary>
        public const string Error = "Error";
        /// <summary>
        /// 节点
        /// </summary>
        public const string Info = "Info";
    }

    public class SynModule
    {
        /// <summary>
        /// 数据同步
        /// </summary>
        public const string Syn = "SYN";
        /// <summary>
        /// 以前的关注模块，只用于收藏网页和指标
        /// </summary>
        public const string Inc = "INC";
    }

    public class SynOperate
    {
        /// <summary>
        /// 更新记录
        /// </summary>
        public const string Update = "Update";
        /// <summary>
        /// 插入记录
        /// </summary>
        public const string Insert = "Insert";
    }

}
