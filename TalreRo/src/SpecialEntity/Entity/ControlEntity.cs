using TalreRo.SpecialEntity.Interface;
using LanraVel;

namespace TalreRo.SpecialEntity.Entity
{
    /// <summary>
    /// Placement of one component: X and Y offsets plus size, all doubles. Every number starts at
    /// 0, and EMComponenet is null until it is assigned.
    /// </summary>
    public  class ControlEntity
    {
        /// <summary>
        /// X偏移
        /// </summary>
        public double X = 0;
        /// <summary>
        /// Y偏移
        /// </summary>
        public double Y = 0;
        /// <summary>
        /// 宽
        /// </summary>
        public double Width;
        /// <summary>
        /// 高
        /// </summary>
        public double Height;
        /// <summary>
        /// 组件类型
        /// </summary>
        public string TypeName = null;
        /// <summary>
        /// 组件
        /// </summary>
        public IEMComponenet EMComponenet = null;
    }
}
