using System.Data;

using BrisaTia.Dao;

namespace GaldaLix.OfficeComponent
{
    /// <summary>
    /// 组件业务逻辑
    /// </summary>
    public class OfficeComponentBLL
    {
        /// <summary>
        /// 获取组件的类型
        /// </summary>
        /// <returns></returns>
        public static DataTable GetOfficeType()
        {
            // Static pass-throughs to OfficeComponentDao; no filtering or caching happens here.
            return OfficeComponentDao.GetOfficeType();  
        }

        /// <summary>
        /// 获取组件的数据
        /// </summary>
        /// <param name="ccode"></param>
        /// <returns></returns>
        public static DataTable GetOfficeInformation(string ccode)
        {
            // ccode is a category code; the other GetOfficeInformation overload, which takes no
            // argument, returns every component.
            return OfficeComponentDao.GetOfficeInformationByCategoryCode(ccode);
        }

        /// <summary>
        /// 通过当前ID获取当前组件的相关信息
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static DataTable GetOfficeInformationById(string id)
        {
            return OfficeComponentDao.GetOfficeInformationById(id);
        }

        /// <summary>
        /// 获取所有组件信息
        /// </summary>
        /// <returns></returns>
        public static DataTable GetOfficeInformation()
        {
            return OfficeComponentDao.GetOfficeInformation(); 
        }

    }
}
