/*
 * Builds a flat, parent-linked list for a special-topic tree from two database tables, and passes
 * special-topic data queries through to SpecialSubjectDao. Loaddata reads all categories and all
 * topics, keeps the category named by codename plus every descendant, drops topics outside those
 * categories, and turns both into BindingType items whose ParentID links each node to its parent
 * code. The category walk works on raw DataRows: FilterDataRow finds direct children by matching
 * PCATEGORYCODE to a row's CATEGORYCODE, and GetChildsSpecialtopicCategories repeats this level by
 * level. No state is shared between calls; each method works only on the lists and tables it
 * receives.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BrisaTia.Dao;
using System.Data;
using BrisaTia.Entity;
using TorroVan.Utils;
using GalraNix.Entity;
using LanraVel;

namespace GaldaLix.OfficeData.DatabaseBLL
{
    /// <summary>
    /// 专题库业务类
    /// </summary>
    public class SpecialSubjectBLL
    {
        /// <summary>
        /// 方法一：策略模式之委托方式;比较代理
        /// </summary>
        static Comparison<GalraNix.Entity.ModSpecialtopic> _mComparisonss;

        #region InitSpecialTopicCategory
        /// <summary>
        /// Maps every row of dt to a category without filtering; a missing column makes the DataRow
        /// indexer throw.
        /// </summary>
        private static void InitSpecialTopicCategory(List<GalraNix.Entity.ModSpecialtopicCategory> iclist, System.Data.DataTable dt)
        {
            GalraNix.Entity.ModSpecialtopicCategory ishc;
            foreach (System.Data.DataRow drt in dt.Rows)
            {
                ishc = new GalraNix.Entity.ModSpecialtopicCategory();
                ishc.CateGoryCode = ConvertUtil.Parsestring(drt["CATEGORYCODE"]);
                ishc.CategoryName = ConvertUtil.Parsestring(drt["CATEGORYNAME"]);
                ishc.PCateGoryCode = ConvertUtil.Parsestring(drt["PCATEGORYCODE"]);
                ishc.SortCode = ConvertUtil.ParseInt(drt["SORTCODE"]);
                ishc.DescRiption = ConvertUtil.Parsestring(drt["DESCRIPTION"]);
                ishc.UpdateID = ConvertUtil.ParseDouble(drt["UPDATEID"]);
                iclist.Add(ishc);
            }
        }

        /// <summary>
        ///     绑定专题库类型
        /// </summary>
        /// <param name="iclist"></param>
        /// <param name="dt"></param>
        private static void InitSpecialTopicCategory(List<GalraNix.Entity.ModSpecialtopicCategory> iclist, System.Data.DataTable dt, string categrryname)
        {
            // Keeps the category whose trimmed CATEGORYNAME equals the trimmed categrryname, plus
            // all its descendants; the comparison is exact and case-sensitive, and categrryname
            // must not be null because it is trimmed.
            List<DataRow> results = new List<DataRow>();

            List<DataRow> resultss = new List<DataRow>();
            foreach (DataRow dr in dt.Rows)
            {
                if (ConvertUtil.Parsestring(dr["CATEGORYNAME"]).Trim() == categrryname.Trim())
                {
                    resultss.Add(dr);
                }
            }

            // With no name match the list stays empty, and Loaddata then drops every topic; only
            // the first match goes into results, but children of every match are searched.
            if (resultss.Count > 0)
            {
                results.Add(resultss[0]);
                // Example: root A (code 01), B (parent 01, code 0101), C (parent 0101); results
                // start as [A], the first pass adds B, the second adds C, the third finds nothing
                // and stops, giving A, B, C.
                GetChildsSpecialtopicCategories(results, resultss.ToArray(), ConvertDataTableToDataRows(dt));
            }

            GalraNix.Entity.ModSpecialtopicCategory ishc;
            // Output order is the root first, then each level of descendants in table order.
            foreach (System.Data.DataRow drt in results)
            {
                ishc = new GalraNix.Entity.ModSpecialtopicCategory();
                ishc.CateGoryCode = ConvertUtil.Parsestring(drt["CATEGORYCODE"]);
                ishc.CategoryName = ConvertUtil.Parsestring(drt["CATEGORYNAME"]);
                ishc.PCateGoryCode = ConvertUtil.Parsestring(drt["PCATEGORYCODE"]);
                ishc.SortCode = ConvertUtil.ParseInt(drt["SORTCODE"]);
                ishc.DescRiption = ConvertUtil.Parsestring(drt["DESCRIPTION"]);
                ishc.UpdateID = ConvertUtil.ParseDouble(drt["UPDATEID"]);
                iclist.Add(ishc);
            }
        }
        /// <summary>
        /// Copies the rows into an array so the walk can scan them again and again.
        /// </summary>
        private static DataRow[] ConvertDataTableToDataRows(DataTable dt)
        {
            List<DataRow> allRows = new List<DataRow>();
            foreach (DataRow dr in dt.Rows)
            {
                allRows.Add(dr);
            }

            return allRows.ToArray();
        }
        /// <summary>
        /// 递归子节点 专题库类型
        /// </summary>
        /// <param name="results"></param>
        /// <param name="drs"></param>
        /// <param name="allRows"></param>
        private static void GetChildsSpecialtopicCategories(List<DataRow> results, DataRow[] drs, DataRow[] allRows)
        {
            // A null or empty level ends the walk.
            if (drs != null && drs.Length > 0)
            {
                List<DataRow> newResults = new List<DataRow>();
                DataRow[] childs;
                foreach (DataRow dr in drs)
                {
                    // Each pass scans every row for each parent in the level, so the cost grows
                    // with depth × level size × table size.
                    childs = FilterDataRow(allRows, dr);

                    if (childs.Length > 0)
                    {
                        newResults.AddRange(childs);
                        results.AddRange(childs);
                    }
                }
                if (newResults.Count > 0)
                {
                    // Recurses on the newly found level only; parent codes are expected to form a
                    // tree, since any loop in them would keep producing new levels.
                    GetChildsSpecialtopicCategories(results, newResults.ToArray(), allRows);
                }
            }
        }
        /// <summary>
        /// 筛选出目标数据DataRow
        /// </summary>
        /// <param name="drs">所有的数据</param>
        /// <param name="dtarget">目标目录数据</param>
        /// <returns></returns>
        private static DataRow[] FilterDataRow(DataRow[] drs, DataRow dtarget)
        {
            List<DataRow> results = new List<DataRow>();
            foreach (DataRow dr in drs)
            {
                // == on strings is an ordinal, case-sensitive comparison.
                if (ConvertUtil.Parsestring(dr["PCATEGORYCODE"]) == ConvertUtil.Parsestring(dtarget["CATEGORYCODE"]))
                {
                    results.Add(dr);
                }
            }

            return results.ToArray();
        }
        #endregion

        /// <summary>
        ///     绑定专题库
        /// </summary>
        /// <param name="iclist"></param>
        /// <param name="dt"></param>
        private static void InitSpecialTopic(List<GalraNix.Entity.ModSpecialtopic> iclist, System.Data.DataTable dt)
        {
            // A null or empty table adds nothing.
            if (dt != null && dt.Rows.Count > 0)
            {
                GalraNix.Entity.ModSpecialtopic ishc;
                foreach (System.Data.DataRow drt in dt.Rows)
                {
                    ishc = new GalraNix.Entity.ModSpecialtopic();
                    ishc.ID = ConvertUtil.Parsestring(drt["ID"]);
                    ishc.CateGoryCode = ConvertUtil.Parsestring(drt["CATEGORYCODE"]);
                    ishc.CateGoryName = ConvertUtil.Parsestring(drt["CATEGORYNAME"]);
                    ishc.CateGorySortCode = ConvertUtil.ParseInt(drt["CATEGORYSORTCODE"]);
                    ishc.SpecialTopicName = ConvertUtil.Parsestring(drt["SPECIALTOPICNAME"]);
                    ishc.SpecialTopicCode = ConvertUtil.Parsestring(drt["SPECIALTOPICCODE"]);
                    ishc.OfficeJson = ConvertUtil.Parsestring(drt["OFFICEJSON"]);
                    ishc.SortCode = ConvertUtil.ParseInt(drt["SORTCODE"]);
                    ishc.ConfigFileName = ConvertUtil.Parsestring(drt["CONFIGFILENAME"]);
                    ishc.DescRiption = ConvertUtil.Parsestring(drt["DESCRIPTION"]);
                    ishc.UpdateID = ConvertUtil.ParseDouble(drt["UPDATEID"]);
                    ishc.IsShowBlock = ConvertUtil.ParseInt(drt["ISSHOWBLOCK"]);
                    iclist.Add(ishc);
                }
            }
        }

        /// <summary>
        ///     绑定专题库
        /// </summary>
        /// <param name="iclist"></param>
        /// <param name="dt"></param>
        private static void InitSpecialTopic(List<GalraNix.Entity.ModSpecialtopic> iclist, System.Data.DataTable dt, List<GalraNix.Entity.ModSpecialtopicCategory> Categories)
        {
            if (dt != null && dt.Rows.Count > 0)
            {
                GalraNix.Entity.ModSpecialtopic ishc;
                foreach (System.Data.DataRow drt in dt.Rows)
                {
                    //首先去掉不在分类Categories中的子项目
                    if (Categories.FindAll(item => item.CateGoryCode.Equals(ConvertUtil.Parsestring(drt["CATEGORYCODE"]))).Count == 0)
                    {
                        continue;
                    }

                    // Reached only for topics whose CATEGORYCODE equals a kept category's code;
                    // that check scans Categories once per row.
                    ishc = new GalraNix.Entity.ModSpecialtopic();
                    ishc.ID = ConvertUtil.Parsestring(drt["ID"]);
                    ishc.CateGoryCode = ConvertUtil.Parsestring(drt["CATEGORYCODE"]);
                    ishc.CateGoryName = ConvertUtil.Parsestring(drt["CATEGORYNAME"]);
                    ishc.CateGorySortCode = ConvertUtil.ParseInt(drt["CATEGORYSORTCODE"]);
                    ishc.SpecialTopicName = ConvertUtil.Parsestring(drt["SPECIALTOPICNAME"]);
                    ishc.SpecialTopicCode = ConvertUtil.Parsestring(drt["SPECIALTOPICCODE"]);
                    ishc.SortCode = ConvertUtil.ParseInt(drt["SORTCODE"]);
                    ishc.OfficeJson = ConvertUtil.Parsestring(drt["OFFICEJSON"]);
                    ishc.ConfigFileName = ConvertUtil.Parsestring(drt["CONFIGFILENAME"]);
                    ishc.DescRiption = ConvertUtil.Parsestring(drt["DESCRIPTION"]);
                    ishc.UpdateID = ConvertUtil.ParseDouble(drt["UPDATEID"]);
                    ishc.IsShowBlock = ConvertUtil.ParseInt(drt["ISSHOWBLOCK"]);
                    // Only this overload reads IMPORTANT, so dt must contain that column here.
                    ishc.IsImportant = ConvertUtil.ParseInt(drt["IMPORTANT"]);
                    iclist.Add(ishc);
                }
            }
        }
        /// <summary>
        /// 绑定数据集合
        /// </summary>
        /// <param name="codename"></param>
        /// <returns></returns>
        public static List<GalraNix.Entity.BindingType> Loaddata(string codename)
        {
            List<GalraNix.Entity.ModSpecialtopicCategory> indList = new List<GalraNix.Entity.ModSpecialtopicCategory>();
            List<GalraNix.Entity.ModSpecialtopic> icList = new List<GalraNix.Entity.ModSpecialtopic>();
            List<GalraNix.Entity.BindingType> list = new List<GalraNix.Entity.BindingType>();

            // Both tables are read in full, and all filtering below happens in memory.
            System.Data.DataTable ishc = BrisaTia.Dao.SpecialSubjectDao.QuerySpeicalTopicCatory();
            System.Data.DataTable icdt = BrisaTia.Dao.SpecialSubjectDao.QuerySpecialTopic();

            // The order matters: the topic filter needs the category list, and InitBindingType
            // needs both lists.
            InitSpecialTopicCategory(indList, ishc, codename);      //绑定专题库类型
            InitSpecialTopic(icList, icdt, indList);      //专题库类
            InitBindingType(list, icList, indList);      //绑定树
            // Empty when codename matches no category name.
            return list;
        }

        /// <summary>
        /// 绑定数据集合
        /// </summary>
        /// <param name="bindingTypeList"></param>
        /// <param name="icList"></param>
        /// <param name="indCategoryList"></param>
        public static void InitBindingType(List<GalraNix.Entity.BindingType> bindingTypeList, List<GalraNix.Entity.ModSpecialtopic> icList, List<GalraNix.Entity.ModSpecialtopicCategory> indCategoryList)
        {
            // The same list object as icList, so sorting also reorders the caller's list.
            List<GalraNix.Entity.ModSpecialtopic> tempIndCategoryList = icList;
            //先按编码排序
            tempIndCategoryList.Sort(delegate(GalraNix.Entity.ModSpecialtopic type1, GalraNix.Entity.ModSpecialtopic type2)
            {
                // string.CompareTo is culture-sensitive, and List.Sort is not stable, so topics
                // sharing a category code may come out in any order.
                return type1.CateGoryCode.CompareTo(type2.CateGoryCode);
            });

            foreach (GalraNix.Entity.ModSpecialtopic at in tempIndCategoryList)
            {
                GalraNix.Entity.BindingType bt = new GalraNix.Entity.BindingType();
                bt.ID = at.SpecialTopicCode;
                bt.Name = at.SpecialTopicName;
                // "0" marks a topic node and "1" a category node; a topic hangs under its category
                // because its ParentID is that category's code.
                bt.Category = "0";
                bt.ParentID = at.CateGoryCode;
                bt.Entity = at;
                bindingTypeList.Add(bt);
            }

            // Categories are appended after all topics, unsorted, in the order the category walk
            // produced; the root's ParentID is its own PCATEGORYCODE, which points outside the
            // kept set.
            foreach (GalraNix.Entity.ModSpecialtopicCategory at in indCategoryList)
            {

                GalraNix.Entity.BindingType bt = new GalraNix.Entity.BindingType();
                bt.ID = at.CateGoryCode;
                bt.Name = at.CategoryName;
                bt.Category = "1";
                bt.ParentID = at.PCateGoryCode;
                bt.Entity = at;
                bindingTypeList.Add(bt);
            }
        }

        /// <summary>
        /// 取得专题库档案数据
        /// </summary>
        /// <param name="dqList">过滤条件</param>
        /// <param name="datasource">要查询的源</param>
        /// <param name="fieldNames">查询的字段集合</param>
        /// <returns></returns>
        public static DataTable GetSpecialSubjectData(IList<ObjectParamter> dqList, string datasource, string[] fieldNames)
        {
            // The two overloads differ only in the type of the filter list; both pass their
            // arguments unchanged to the DAO.
            return SpecialSubjectDao.GetSpecialSubjectData(dqList, datasource, fieldNames);
        }

        /// <summary>
        /// 取得专题库档案数据
        /// </summary>
        /// <param name="dqList">过滤条件</param>
        /// <param name="datasource">要查询的源</param>
        /// <param name="fieldNames">查询的字段集合</param>
        /// <returns></returns>
        public static DataTable GetSpecialSubjectData(IList<BrisaTia.Entity.DQParameter> dqList, string datasource, string[] fieldNames)
        {
            return SpecialSubjectDao.GetSpecialSubjectData(dqList, datasource, fieldNames);
        }
    }
}
