using TalreRo.Forms;

namespace TalreRo.BaseControls
{
    /// <summary>
    /// 主窗体接口。
    /// </summary>
    public interface IMainForm
    {
        /// <summary>
        /// 主窗体。
        /// </summary>
        IForm MainForm { get; set; }
    }
}
