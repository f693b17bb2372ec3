using System.Drawing;
using DevExpress.Utils;
using CyriTo;
using LanraVel;

namespace WeldaZa
{
    /// <summary>
    /// 单行业/组合方式两个页面控件的共同属性
    /// </summary>
    public class IndustryControlBase : ControlBase
    {
        public AppearanceObject Appearance { get; set; }
        public int EMHeight { get; set; }
        public int EMWidth { get; set; }
        public string EMName { get; set; }
        public bool GlobalProcessCmdKey { get; set; }
        public Image Image { get; set; }
        public IPage Page { get; set; }
        public string ResourceBaseName { get; set; }
    }
}
