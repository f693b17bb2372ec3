/*
 * Declares an empty access class: its constructor does nothing and it holds no state.
 */
using CyriTo;
using LanraVel;

namespace BrisaTia.Dao
{
    /// <summary>
    /// 编辑器类型关联数据库访问类
    /// </summary>
    public class OfficeComponentTypeDao
    {
        public OfficeComponentTypeDao()
        {
        }
    }
}
