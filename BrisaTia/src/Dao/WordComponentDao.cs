/*
 * Loads report-component rows, each joined with its index category, into memory and exposes them
 * through a forward cursor. Load runs the query through the inherited ExecQueryTable, turns every
 * row into a list of 17 strings and creates the enumerator. Current, MoveNext and Reset only act
 * on that enumerator, so Load must run before any of them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using BrisaTia.Entity.Word;
using GalraNix.Dao;
using LanraVel;

using BrisaTia.Entity.IndexManager;
using GalraNix.Helper;

namespace BrisaTia.Dao
{
    /// <summary>
    /// 报告组件访问类
    /// </summary>
    public class WordComponentDao : AbstractEntityDao<WordComponentEntity>
    {

        /// <summary>
        /// One entry per loaded row; calling Load again replaces both this list and the cursor,
        /// which then sits before the first row.
        /// </summary>
        private IList<List<string>> dataList;
        private IEnumerator<List<string>> dataEnumerator;
        private WordComponentEntity _anyEntity;
        /// <summary>
        /// The entity argument is only stored in _anyEntity; the query has no WHERE clause and
        /// reads every WordComponent row.
        /// </summary>
        public void Load(WordComponentEntity any)
        {
            _anyEntity = any;
            string sql = "select WordComponent.*,WordCategroyForIndex.CategoryCode,WordCategroyForIndex.CategoryName from WordComponent left join WordCategroyForIndex on WordComponent.UintType=WordCategroyForIndex.UnitTypeCode";
            DataSet ds = ExecQueryTable(sql);
            DataTable dt = ds.Tables[DAT_TablENAME];
            dataList = new List<List<string>>(dt.Rows.Count);
            foreach (DataRow dr in dt.Rows)
            {
                // Positions are fixed: 0 IndicatorCode, 1 IndicatorName, 7 ID, 13 CategoryCode, 14
                // CategoryName, 15 UintType, 16 IsusAble. Appending "" turns DBNull into an empty
                // string, which is what a component with no matching category gets for the two
                // left-joined columns.
                List<string> list = new List<string>(15);
                list.Add(dr["IndicatorCode"] + "");
                list.Add(dr["IndicatorName"] + "");
                list.Add(dr["DataSourceEngName"] + "");
                list.Add(dr["FieldName"] + "");
                list.Add(dr["Parameters"] + "");
                list.Add(dr["IndexType"] + "");
                list.Add(dr["IndexDescription"] + "");
                list.Add(dr["ID"] + "");
                list.Add(dr["RefIndicatorCode"] + "");
                list.Add(dr["ConfigXml"] + "");
                list.Add(dr["DefaultValue"] + "");
                list.Add(dr["OrderNum"] + "");
                list.Add(dr["UpdatePerson"] + "");
                list.Add(dr["CategoryCode"] + "");
                list.Add(dr["CategoryName"] + "");
                list.Add(dr["UintType"] + "");
                list.Add(dr["IsusAble"] + "");
                dataList.Add(list);
            }
            dataEnumerator = dataList.GetEnumerator();
        }

        /// <summary>
        /// 当前对象
        /// </summary>
        /// <returns>当前对象</returns>
        public List<string> Current()
        {
            // Returns null before the first MoveNext and after MoveNext has returned false; before
            // Load the enumerator itself is null and this throws.
            return dataEnumerator.Current;
        }

        /// <summary>
        /// 移动当前游标
        /// </summary>
        /// <returns></returns>
        public Boolean MoveNext()
        {
            // Returns false once the last row has been passed; rows come in the order of the
            // loaded table.
            return dataEnumerator.MoveNext();
        }

        /// <summary>
        /// 初始化当前游标
        /// </summary>
        public void Reset()
        {
            // Puts the cursor back before the first row, so MoveNext must be called again before
            // Current gives a row.
            dataEnumerator.Reset();

        }

        /// <summary>
        /// 查询工作表名称
        /// </summary>
        protected override string DAT_TablENAME
        {
            get
            {
                return "WordComponent";
            }
        }

        /// <summary>
        /// 映射字段名称
        /// </summary>
        public override Dictionary<string, string> FieldMapping
        {
            get { return null; }
        }

    }


}
