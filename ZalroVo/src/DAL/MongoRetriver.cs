using System.Data;
using System.Linq;
using ZalroVo.Entity;
using ZalroVo.Model.Constant;
using ZalroVo.Model.Enum;
using ZalroVo.Utility;

namespace ZalroVo.DAL
{
    /// <summary>
    /// 经济数据库的服务端数据访问：按 MongoDBConstant 的命令文本经宿主的 DataQuery（宏数据请求）取目录与指标值
    /// </summary>
    public static class MongoRetriver
    {
        /// <summary>
        /// 模块已激活（界面加载后置 true）
        /// </summary>
        public static bool IsActive;

        /// <summary>
        /// 指标树某节点的下级节点
        /// </summary>
        public static DataTable GetDescendantDataByService(string code, MacroDataType type)
        {
            string cmd = string.Format(MongoDBConstant.DictTreeCmd[type], code, string.Join(",", MongoDBConstant.TreeColumnFileds[type]));
            DataSet ds = Query(cmd);
            return ds.Tables.Count > 0 ? ds.Tables[0] : new DataTable();
        }

        /// <summary>
        /// 多个指标的数据：每个指标一张表，表名为指标ID
        /// </summary>
        public static DataSet GetMutiIndicatorValuesFromService(string[] ids, MacroDataType type)
        {
            return Query(string.Format(MongoDBConstant.DicCommand[type], string.Join(",", ids)));
        }

        /// <summary>
        /// Excel 函数导出用的指标数据（最新更新）
        /// </summary>
        public static DataSet GetExcelMutiIndicatorValuesFromService(string[] ids, MacroDataType type)
        {
            return Query(string.Format(MongoDBConstant.ExcelExtratCommamd, string.Join(",", ids)));
        }

        /// <summary>
        /// 多个指标的目录信息
        /// </summary>
        public static DataSet GetMutiIndicatorsFromService(string[] ids)
        {
            return Query(string.Format(MongoDBConstant.IndicatorsCommond, string.Join(",", ids), string.Join(",", MongoDBConstant.EDBTreeFields)));
        }

        /// <summary>
        /// 指标的起止日期与更新时间
        /// </summary>
        public static DataTable GetListData(string[] ids, MacroDataType type)
        {
            DataSet ds = GetMutiIndicatorsFromService(ids.Where(x => !string.IsNullOrEmpty(x)).ToArray());
            return ds.Tables.Count > 0 ? ds.Tables[0] : new DataTable();
        }

        private static DataSet Query(string cmd)
        {
            return (ConstValues.App.DataQuery.QueryMacroIndicate(cmd) as DataSet) ?? new DataSet();
        }
    }
}
