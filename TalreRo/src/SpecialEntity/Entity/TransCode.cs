using System;

namespace TalreRo.SpecialEntity.Entity
{
    /// <summary>
    /// 传递代码: a code a filter bar sends to (or receives from) its linked components.
    /// </summary>
    [Serializable]
    public class TransCode
    {
        public string Code { get; set; }
        public string Name { get; set; }
    }
}
