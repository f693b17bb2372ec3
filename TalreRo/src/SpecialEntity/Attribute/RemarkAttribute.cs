using System;

namespace TalreRo.SpecialEntity.Attribute
{
    /// <summary>
    /// 属性说明: the Chinese description of a layout property (shown by the layout editor).
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
    public class RemarkAttribute : System.Attribute
    {
        public RemarkAttribute(string remark)
        {
            Remark = remark;
        }

        public string Remark { get; private set; }
    }
}
