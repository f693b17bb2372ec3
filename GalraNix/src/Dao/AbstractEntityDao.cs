using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using GalraNix.XmlConfigData;

namespace GalraNix.Dao
{
    /// <summary>
    /// 实体数据访问基类：按本地配置(OfficeSettings 的 EntityDaoProvider、EntityDaoConnectionString)连接数据库执行查询，
    /// 结果表以 DAT_TablENAME 命名
    /// </summary>
    public abstract class AbstractEntityDao<T>
    {
        /// <summary>
        /// 查询工作表名称
        /// </summary>
        protected abstract string DAT_TablENAME { get; }

        /// <summary>
        /// 映射字段名称
        /// </summary>
        public abstract Dictionary<string, string> FieldMapping { get; }

        protected DataSet ExecQueryTable(string sql)
        {
            ConfigurationAdd provider = OfficeSettingsOperator.DefaultInstance.GetConfiguration("EntityDaoProvider");
            ConfigurationAdd connection = OfficeSettingsOperator.DefaultInstance.GetConfiguration("EntityDaoConnectionString");
            if (provider == null || connection == null)
            {
                throw new InvalidOperationException("未配置数据库连接(EntityDaoProvider/EntityDaoConnectionString)");
            }
            DbProviderFactory factory = DbProviderFactories.GetFactory(provider.Value);
            DataSet ds = new DataSet();
            using (DbConnection conn = factory.CreateConnection())
            {
                conn.ConnectionString = connection.Value;
                using (DbCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandText = sql;
                    DbDataAdapter adapter = factory.CreateDataAdapter();
                    adapter.SelectCommand = cmd;
                    adapter.Fill(ds, DAT_TablENAME);
                }
            }
            return ds;
        }
    }
}
