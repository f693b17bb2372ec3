/*
 * Static pass-through from callers to OfficeComponentDao for document types and document
 * information, each returning the DAO's DataTable. Nothing is cached, filtered or checked here, so
 * null or empty arguments reach the DAO unchanged.
 */
using GalraNix.Entity;
using BrisaTia.Dao;
using System.Data;
using GalraNix.Const;
using BrisaTia.Entity;
using LanraVel;

namespace GaldaLix.OfficeComponent
{
    public class OfficeComponentBLL
    {
        /// <summary>
        /// 获取公文类型
        /// </summary>
        /// <returns></returns>
        public static DataTable GetOfficeType()
        {
            return OfficeComponentDao.GetOfficeType();
        }

        /// <summary>
        /// 取得文件信息
        /// </summary>
        /// <param name="ccode"></param>
        /// <returns></returns>
        public static DataTable GetOfficeInformation(string ccode)
        {
            // ccode is handed to the DAO's lookup by category code.
            return OfficeComponentDao.GetOfficeInformationByCategoryCode(ccode);
        }

        /// <summary>
        /// 根据的取得翻译器ID,取得信息
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static DataTable GetOfficeInformationById(string id)
        {
            return OfficeComponentDao.GetOfficeInformationById(id);
        }

        /// <summary>
        /// 取得翻译器总库，构造成datatable方式
        /// </summary>
        /// <returns></returns>
        public static DataTable GetOfficeInformation()
        {
            // The parameterless overload returns the DAO's full, unfiltered result, unlike the
            // category overload above.
            return OfficeComponentDao.GetOfficeInformation();
        }
    }
}
