/*
 * Builds the special-topic tree for one first-level category name and flattens it into BindingType
 * nodes. Loaddata reads every category row and every topic row, keeps the named category and all
 * its descendants, and keeps only topics filed under one of those categories. InitBindingType then
 * turns topics and categories into nodes linked by ParentID. The descendant search walks the table
 * level by level through PCATEGORYCODE, and every Init method appends to a list the caller
 * supplies.
 */
using System;
using System.Collections.Generic;

using BrisaTia.Dao;
using System.Data;
using TorroVan.Utils;
using GalraNix.Entity;
using LanraVel;
using BrisaTia.Entity;
using BindingType = GalraNix.Entity.BindingType;

namespace GaldaLix.OfficeData.DatabaseBLL
{
    /// <summary>
    /// 专题数据业务逻辑
    /// </summary>
    public class SpecialSubjectBLL
    {
        /// <summary>
        /// Maps every row in table order with no filtering, reading UPDATEID as a double.
        /// </summary>
        private static void InitSpecialTopicCategory(List<ModSpecialtopicCategory> iclist, DataTable dt)
        {
            foreach (DataRow dr in dt.Rows)
            {
                ModSpecialtopicCategory tmp = new ModSpecialtopicCategory();

                tmp.CateGoryCode= ConvertUtil.Parsestring(dr["CATEGORYCODE"]);
                tmp.CategoryName = ConvertUtil.Parsestring(dr["CATEGORYNAME"]);
                tmp.PCateGoryCode = ConvertUtil.Parsestring(dr["PCATEGORYCODE"]);
                tmp.SortCode = ConvertUtil.ParseInt(dr["SORTCODE"]);
                tmp.DescRiption = ConvertUtil.Parsestring(dr["DESCRIPTION"]);
                tmp.UpdateID = ConvertUtil.ParseDouble(dr["UPDATEID"]);               

                iclist.Add(tmp);

            }

        }
        /// <summary>
        /// 初始化专题类最
        /// </summary>
        /// <param name="iclist"></param>
        /// <param name="dt"></param>
        /// <param name="categrryname">一级专题名称</param>
        private static void InitSpecialTopicCategory(List<ModSpecialtopicCategory> iclist, DataTable dt,string categrryname)
        {
            // matcheds collects the rows to keep. firstCategories holds every row whose trimmed
            // name equals the trimmed categrryname, which must not be null because Trim is called
            // on it.
            List<DataRow> matcheds = new List<DataRow>();
            List<DataRow> firstCategories = new List<DataRow>();

            foreach (DataRow d in dt.Rows)
            {
                if (ConvertUtil.Parsestring(d["CATEGORYNAME"]).Trim() == categrryname.Trim())
                {
                    firstCategories.Add(d);
                }
            }

            if (firstCategories.Count > 0)
            {
                // Only the first same-named row is kept itself, but all of them seed the child
                // search, so children of a second row with the same name are collected too. If no
                // row matches, matcheds stays empty and nothing is added to iclist.
                matcheds.Add(firstCategories[0]);
                // Example: with rows A (code 1, name X), B (code 2, parent 1) and C (code 3,
                // parent 2) and categrryname "X", matcheds grows from [A] to [A, B] to [A, B, C].
                // The search for children of C finds none and stops.
                GetChildsSpecialtopicCategories(matcheds, firstCategories.ToArray(), ConvertDataTableToDataRows(dt));
            }

            // The order here is the root first, then each level of descendants in turn; this is
            // also the order in which the categories later become nodes.
            foreach (DataRow dr in matcheds)
            {
                {
                    ModSpecialtopicCategory tmp = new ModSpecialtopicCategory();

                    tmp.CateGoryCode = ConvertUtil.Parsestring(dr["CATEGORYCODE"]);
                    tmp.CategoryName = ConvertUtil.Parsestring(dr["CATEGORYNAME"]);
                    tmp.PCateGoryCode = ConvertUtil.Parsestring(dr["PCATEGORYCODE"]);
                    tmp.SortCode = ConvertUtil.ParseInt(dr["SORTCODE"]);
                    tmp.DescRiption = ConvertUtil.Parsestring(dr["DESCRIPTION"]);
                    tmp.UpdateID = ConvertUtil.ParseDouble(dr["UPDATEID"]);


                    iclist.Add(tmp);
                }
            }
        }
        /// <summary>
        /// 将DataTable对象中的每行数据转换为DataRow
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        private static DataRow[] ConvertDataTableToDataRows(DataTable dt)
        {
            // Copies the row references into an array so the recursive search can scan the same
            // rows again and again without touching dt.
            List<DataRow> drs = new List<DataRow>();
            foreach (DataRow dr in dt.Rows)
            {
                drs.Add(dr);
            }

            return drs.ToArray();
        }

        /// <summary>
        /// 获取子专题
        /// </summary>
        /// <param name="results">输出参数</param>
        /// <param name="drs">从记录集</param>
        /// <param name="allRows">所有的记录集</param>
        private static void GetChildsSpecialtopicCategories(List<DataRow> results, DataRow[] drs, DataRow[] allRows)
        {
            // Each call handles one level: it finds the children of every row in drs, appends them
            // to results, and recurses on that set. The recursion ends at a level with no
            // children, which requires the parent codes to contain no cycle.
            if (drs != null && drs.Length > 0)
            {
                List<DataRow> next = new List<DataRow>();
                foreach (DataRow d in drs)
                {
                    // FilterDataRow scans all rows for each parent, so the walk costs one full
                    // scan per row used as a parent; 200 rows and 30 parents mean 6,000
                    // comparisons.
                    DataRow[] arr = FilterDataRow(allRows, d);
                    if (arr.Length > 0)
                    {
                        next.AddRange(arr);
                        results.AddRange(arr);
                    }
                }

                if (next.Count > 0)
                {
                    GetChildsSpecialtopicCategories(results, next.ToArray(), allRows);
                }
            }

        }

        /// <summary>
        /// 查找行数据中与指定父节点编码匹配的数据
        /// </summary>
        /// <param name="drs"></param>
        /// <param name="dtarget"></param>
        /// <returns></returns>
        private static DataRow[] FilterDataRow(DataRow[] drs, DataRow dtarget)
        {
            List<DataRow> results = new List<DataRow>();
            foreach (DataRow d in drs)
            {
                // This matches d when d's PCATEGORYCODE equals the target's CATEGORYCODE. It
                // selects the target's children. Example: a target with
                // CATEGORYCODE "10" returns the rows whose PCATEGORYCODE is "10".
                if (ConvertUtil.Parsestring(dtarget["CATEGORYCODE"]) == ConvertUtil.Parsestring(d["PCATEGORYCODE"]))
                {
                    results.Add(d);
                }
            }

            return results.ToArray();
        }

        /// <summary>
        /// Maps every topic row without checking its category and, unlike the filtered overload,
        /// does not read IMPORTANT. A null or empty table leaves iclist unchanged.
        /// </summary>
        private static void InitSpecialTopic(List<ModSpecialtopic> iclist, DataTable dt)
        {
            if (dt != null && dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    ModSpecialtopic tmp = new ModSpecialtopic();

                    tmp.ID = ConvertUtil.Parsestring(dr["ID"]);
                    tmp.CateGoryCode = ConvertUtil.Parsestring(dr["CATEGORYCODE"]);
                    tmp.CateGoryName = ConvertUtil.Parsestring(dr["CATEGORYNAME"]);
                    tmp.CateGorySortCode = ConvertUtil.ParseInt(dr["CATEGORYSORTCODE"]);
                    tmp.SpecialTopicName = ConvertUtil.Parsestring(dr["SPECIALTOPICNAME"]);
                    tmp.SpecialTopicCode = ConvertUtil.Parsestring(dr["SPECIALTOPICCODE"]);
                    tmp.OfficeJson = ConvertUtil.Parsestring(dr["OFFICEJSON"]);
                    tmp.SortCode = ConvertUtil.ParseInt(dr["SORTCODE"]);
                    tmp.ConfigFileName = ConvertUtil.Parsestring(dr["CONFIGFILENAME"]);
                    tmp.DescRiption = ConvertUtil.Parsestring(dr["DESCRIPTION"]);
                    tmp.UpdateID = ConvertUtil.ParseDouble(dr["UPDATEID"]);
                    tmp.IsShowBlock = ConvertUtil.ParseInt(dr["ISSHOWBLOCK"]);

                    iclist.Add(tmp);
                }
            }
        }

        private static void InitSpecialTopic(List<ModSpecialtopic> iclist, DataTable dt, List<ModSpecialtopicCategory> Categories)
        {
            // With an empty Categories list, as when no category name matched, every row is
            // skipped and iclist stays unchanged. The CATEGORYCODE match is exact and
            // case-sensitive.
            if (dt != null && dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    //获取当前专题对应的专题节点（如果一级节点下对应的二级节点下存在当前专题则可以获取到相应的结果）
                    if (Categories.FindAll(item => item.CateGoryCode.Equals(ConvertUtil.Parsestring(dr["CATEGORYCODE"]))).Count == 0) { continue; }

                    ModSpecialtopic tmp = new ModSpecialtopic();

                    tmp.ID = ConvertUtil.Parsestring(dr["ID"]);
                    tmp.CateGoryCode = ConvertUtil.Parsestring(dr["CATEGORYCODE"]);
                    tmp.CateGoryName = ConvertUtil.Parsestring(dr["CATEGORYNAME"]);
                    tmp.CateGorySortCode = ConvertUtil.ParseInt(dr["CATEGORYSORTCODE"]);
                    tmp.SpecialTopicName = ConvertUtil.Parsestring(dr["SPECIALTOPICNAME"]);
                    tmp.SpecialTopicCode = ConvertUtil.Parsestring(dr["SPECIALTOPICCODE"]);
                    tmp.SortCode = ConvertUtil.ParseInt(dr["SORTCODE"]);
                    tmp.OfficeJson = ConvertUtil.Parsestring(dr["OFFICEJSON"]);
                    tmp.ConfigFileName = ConvertUtil.Parsestring(dr["CONFIGFILENAME"]);
                    tmp.DescRiption = ConvertUtil.Parsestring(dr["DESCRIPTION"]);
                    tmp.UpdateID = ConvertUtil.ParseDouble(dr["UPDATEID"]);
                    tmp.IsShowBlock = ConvertUtil.ParseInt(dr["ISSHOWBLOCK"]);
                    // IMPORTANT is read only in this overload, so tables passed to it must have
                    // that column.
                    tmp.IsImportant = ConvertUtil.ParseInt(dr["IMPORTANT"]);
                    iclist.Add(tmp);
                }

            }
        }

        /// <summary>
        /// The category list must be built first because it is the filter for the topics, and both
        /// lists then feed InitBindingType. If codename matches no category, the returned list is
        /// empty.
        /// </summary>
        public static List<BindingType> Loaddata(string codename)
        {
            List<ModSpecialtopicCategory> firstList = new List<ModSpecialtopicCategory>();
            List<ModSpecialtopic> specialTopicList = new List<ModSpecialtopic>();
            List<BindingType> bindingTypeList = new List<BindingType>();
            DataTable indCategoryDt = SpecialSubjectDao.QuerySpeicalTopicCatory();
            DataTable specialTopicDt = SpecialSubjectDao.QuerySpecialTopic();
            //  初始化专题类最
            InitSpecialTopicCategory(firstList, indCategoryDt, codename);
            InitSpecialTopic(specialTopicList, specialTopicDt, firstList);
            InitBindingType(bindingTypeList, specialTopicList, firstList);
            return bindingTypeList;
        }

        public static void InitBindingType(List<BindingType> bindingTypeList, List<ModSpecialtopic> icList, List<ModSpecialtopicCategory> indCategoryList)
        {

            List<ModSpecialtopic> tmp = icList;
            // tmp is the same list as icList, so this sort reorders the caller's list in place. It
            // uses a culture-sensitive string comparison on CateGoryCode, and List.Sort is not
            // stable, so topics sharing a category code may come out in any order.
            tmp.Sort(delegate(ModSpecialtopic type1, ModSpecialtopic type2)
            {
                return type1.CateGoryCode.CompareTo(type2.CateGoryCode);
            }
            );
            foreach (ModSpecialtopic d in tmp)
            {
                // Topic nodes are added first, marked with Category "0" and hung under their
                // category code.
                BindingType b = new BindingType();
                b.ID = d.SpecialTopicCode;
                b.Name = d.SpecialTopicName;
                b.Category = "0";
                b.ParentID = d.CateGoryCode;
                b.Entity = d;
                bindingTypeList.Add(b);
            }

            foreach (ModSpecialtopicCategory dr in indCategoryList)
            {
                // Category nodes follow in list order, marked "1" and linked by PCateGoryCode.
                // Entity keeps the source object so callers can reach its other fields.
                BindingType b = new BindingType();
                b.ID = dr.CateGoryCode;
                b.Name = dr.CategoryName;
                b.Category = "1";
                b.ParentID = dr.PCateGoryCode;
                b.Entity = dr;
                bindingTypeList.Add(b);
            }
        }

        /// <summary>
        /// 通过查询参数获取专题数据
        /// </summary>
        /// <param name="dqList"></param>
        /// <param name="datasource"></param>
        /// <param name="fieldNames"></param>
        public static DataTable GetSpecialSubjectData(IList<ObjectParamter> dqList, string datasource, string[] fieldNames)
        {
            
            // Forwards the ObjectParamter list, source name and field names unchanged; the
            // DQParameter overload below differs only in parameter type.
            return SpecialSubjectDao.GetSpecialSubjectData(dqList, datasource, fieldNames);

        }
        public static DataTable GetSpecialSubjectData(IList<DQParameter> dqList, string datasource, string[] fieldNames)
        {

            return SpecialSubjectDao.GetSpecialSubjectData(dqList, datasource, fieldNames);

        }

    }
}
