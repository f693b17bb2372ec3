/*
 * Builds the indicator trees for the platform's modules (stock, bond, fund, future, index, block,
 * all) as flat lists of BindingType nodes, where each node's ParentID points at another node's ID.
 * Category rows become nodes with Category "1", and indicator rows become nodes with Category "0".
 * The "New" builders read one JSON table from a local file, filter it by a CATEGORYCODE prefix and
 * convert it with TransformToListNew. The older builders and GetIndicatorsByCondition read a
 * two-table DataSet and convert it with TransformToList. The static constructor subscribes to the
 * tree-changed event before the class is first used.
 */
using System;
using System.Collections.Generic;

using System.Data;
using System.Data.SqlClient;

using CyriTo;
using LanraVel;
using QuateMex.Util;
using QuateMex.Entity;
using DevExpress.XtraTreeList;
using DraviNix;
using DevExpress.XtraTreeList.Nodes;
using System.IO;
using DevExpress.XtraTreeList.Columns;



namespace QuateMex.DataService
{
    /// <summary>
    /// 指标平台数据相关服务
    /// </summary>
    public class IndexStartService
    {
        /// <summary>
        /// Runs once, before the first access to any static member, so the handler is registered
        /// exactly once per process however many callers use the service.
        /// </summary>
        static IndexStartService()
        {
            //注册指标树信息发生改变的回调处理
            ClientCallBack.GetInstance().UIService.IndexTreeIsChange
                += new ClientUIService.IndexHandler(UIService_IndexTreeIsChange);
        }

        /// <summary>
        /// 根据模块类别获取指标列表
        /// </summary>
        /// <param name="indexType"></param>
        /// <returns></returns>
        public static List<BindingType> GetIndexByModeType(EnumIndicatorCategory indexType)
        {
            // Passing FundSubType.None reaches the default branch of MakeFundIndexNew, which gives
            // the whole fund subtree (prefix 102).
            return GetIndexByModeType(indexType, FundSubType.None);
        }
        /// <summary>
        /// 根据模块类别获取指标列表
        /// </summary>
        /// <param name="indexType"></param>
        /// <returns></returns>
        public static List<BindingType> GetIndexByModeType(EnumIndicatorCategory indexType, FundSubType subType)
        {
            List<BindingType> bindingList = null;

            // Only the FUND case uses subType. Every case goes through the local-file builders,
            // not the older Make*Index methods.
            switch (indexType)
            {
                case EnumIndicatorCategory.STOCK:      //如果是股票模块
                    bindingList = MakeStockIndexNew();
                    break;
                case EnumIndicatorCategory.BOND:      //如果是债券模块
                    bindingList = MakeBondIndexNew();
                    break;
                case EnumIndicatorCategory.FUND:      //如果是基金模块
                    bindingList = MakeFundIndexNew(subType);
                    break;
                case EnumIndicatorCategory.FUTURE:      //如果是期货模块
                    bindingList = MakeFutureIndexNew();
                    break;
                case EnumIndicatorCategory.All:      //如果是所有模块
                    bindingList = MakeAllIndexNew();
                    break;
                case EnumIndicatorCategory.BLOCK:      //如果是板块模块
                    bindingList = MakeBlockIndexNew();
                    break;
                case EnumIndicatorCategory.Index:      //如果是指数模块
                    bindingList = MakeIndexIndexNew();
                    break;
            }
            // A category with no case label leaves bindingList at null, so callers must handle
            // null as well as an empty list.
            return bindingList;
        }
        /// <summary>
        /// 构造所有指标树
        /// </summary>
        public static List<BindingType> MakeAllIndex()
        {
            //从本地加载全部的指标数据
            DataSet data = AppBaseServices.LoadIndexData();
            // AppBaseServices.LoadIndexData returns a DataSet; this is a different method from the
            // DataTable-returning LoadIndexData in this class. Both tables are found by name, and
            // if either is absent the next lines throw a NullReferenceException that is not caught
            // here.
            DataTable MOD_CATEGORY_ALL = null;
            DataTable MOD_INDICATOR_BYCATEGORYCODE = null;
            //遍历表集合
            foreach (DataTable dt in data.Tables)
            {
                if (dt.TableName == "MOD_CATEGORY_ALL")
                {
                    MOD_CATEGORY_ALL = dt;
                }
                else if (dt.TableName == "MOD_INDICATOR_BYCATEGORYCODE")
                {
                    MOD_INDICATOR_BYCATEGORYCODE = dt;
                }
            }
            // An empty RowFilter clears any filter, so every category row is visible. Only
            // categories are filtered; indicators are pruned later by TransformToList, which keeps
            // only those whose category code it has already collected.
            MOD_CATEGORY_ALL.DefaultView.RowFilter = "";
            // TransformToList copies the values into new objects, so disposing the DataSet
            // afterwards does not affect the returned list. The result can be null if conversion
            // throws.
            List<BindingType> bindList = TransformToList(MOD_CATEGORY_ALL.DefaultView, MOD_INDICATOR_BYCATEGORYCODE.DefaultView);
            data.Dispose();
            return bindList;
        }
        /// <summary>
        /// 构造股票指标树
        /// </summary>
        public static List<BindingType> MakeStockIndex()
        {
            //从本地加载全部的指标数据
            DataSet data = AppBaseServices.LoadIndexData();
            DataTable MOD_CATEGORY_ALL = null;
            DataTable MOD_INDICATOR_BYCATEGORYCODE = null;
            //遍历表集合
            foreach (DataTable dt in data.Tables)
            {
                if (dt.TableName == "MOD_CATEGORY_ALL")
                {
                    MOD_CATEGORY_ALL = dt;
                }
                else if (dt.TableName == "MOD_INDICATOR_BYCATEGORYCODE")
                {
                    MOD_INDICATOR_BYCATEGORYCODE = dt;
                }

            }
            // Keeps the descendants of category 101 and drops the root itself. For example '101'
            // is excluded, while '101002' and '1010' both pass the LIKE prefix test.
            MOD_CATEGORY_ALL.DefaultView.RowFilter = "CATEGORYCODE like '101%' and CATEGORYCODE<>'101'";

            List<BindingType> bindList = TransformToList(MOD_CATEGORY_ALL.DefaultView, MOD_INDICATOR_BYCATEGORYCODE.DefaultView);
            data.Dispose();
            return bindList;
        }
        /// <summary>
        /// 构造基金指标树
        /// </summary>
        public static List<BindingType> MakeFundIndex(FundSubType subType)
        {
            //从本地加载全部的指标数据
            DataSet data = AppBaseServices.LoadIndexData();
            DataTable MOD_CATEGORY_ALL = null;
            DataTable MOD_INDICATOR_BYCATEGORYCODE = null;
            //遍历表集合
            foreach (DataTable dt in data.Tables)
            {
                if (dt.TableName == "MOD_CATEGORY_ALL")
                {
                    MOD_CATEGORY_ALL = dt;
                }
                else if (dt.TableName == "MOD_INDICATOR_BYCATEGORYCODE")
                {
                    MOD_INDICATOR_BYCATEGORYCODE = dt;
                }
            }
            // Same pattern with root 102: '102' is excluded and any longer code starting with 102
            // is kept.
            MOD_CATEGORY_ALL.DefaultView.RowFilter = "CATEGORYCODE like '102%' and CATEGORYCODE<>'102'";

            List<BindingType> bindList = TransformToList(MOD_CATEGORY_ALL.DefaultView, MOD_INDICATOR_BYCATEGORYCODE.DefaultView);
            data.Dispose();
            return bindList;
        }
        /// <summary>
        /// 构造基础数据指标树
        /// </summary>
        public static List<BindingType> MakeBondIndex()
        {
            //从本地加载全部的指标数据
            DataSet data = AppBaseServices.LoadIndexData();
            DataTable MOD_CATEGORY_ALL = null;
            DataTable MOD_INDICATOR_BYCATEGORYCODE = null;
            //遍历表集合
            foreach (DataTable dt in data.Tables)
            {
                if (dt.TableName == "MOD_CATEGORY_ALL")
                {
                    MOD_CATEGORY_ALL = dt;
                }
                else if (dt.TableName == "MOD_INDICATOR_BYCATEGORYCODE")
                {
                    MOD_INDICATOR_BYCATEGORYCODE = dt;
                }
            }
            // Same pattern with root 103.
            MOD_CATEGORY_ALL.DefaultView.RowFilter = "CATEGORYCODE like '103%' and CATEGORYCODE<>'103'";

            List<BindingType> bindList = TransformToList(MOD_CATEGORY_ALL.DefaultView, MOD_INDICATOR_BYCATEGORYCODE.DefaultView);
            data.Dispose();
            return bindList;
        }
        /// <summary>
        /// 构造期货指标树
        /// </summary>
        public static List<BindingType> MakeFutureIndex()
        {
            //从本地加载全部的指标数据
            DataSet data = AppBaseServices.LoadIndexData();
            DataTable MOD_CATEGORY_ALL = null;
            DataTable MOD_INDICATOR_BYCATEGORYCODE = null;
            //遍历表集合
            foreach (DataTable dt in data.Tables)
            {
                if (dt.TableName == "MOD_CATEGORY_ALL")
                {
                    MOD_CATEGORY_ALL = dt;
                }
                else if (dt.TableName == "MOD_INDICATOR_BYCATEGORYCODE")
                {
                    MOD_INDICATOR_BYCATEGORYCODE = dt;
                }
            }
            // Same pattern with root 104.
            MOD_CATEGORY_ALL.DefaultView.RowFilter = "CATEGORYCODE like '104%' and CATEGORYCODE<>'104'";

            List<BindingType> bindList = TransformToList(MOD_CATEGORY_ALL.DefaultView, MOD_INDICATOR_BYCATEGORYCODE.DefaultView);
            data.Dispose();
            return bindList;
        }
        /// <summary>
        /// 在本地加载指标数据
        /// </summary>
        /// <returns></returns>
        public static DataTable LoadIndexData()
        {
            // Stays as a table with no columns if the file is missing or anything fails. Callers
            // detect that case by checking for the CATEGORYCODE column.
            DataTable indexData = new DataTable();

            StreamReader sr = null;
            try
            {
                IApp testApp = ServiceHelper.GetService<IApp>();
                // The path is built by plain string concatenation, so it is correct only if
                // SdataDir already ends with a directory separator.
                string strFileName = testApp.SdataDir + "NecessaryData\\MOD_INDICATOR_N";
                if (File.Exists(strFileName))
                {
                    sr = new StreamReader(strFileName);
                    string modIndicatorStr = sr.ReadToEnd();
                    // The file holds a JSON-serialized DataSet, and only its first table is used.
                    // Copy returns a table independent of the deserialized DataSet, which then
                    // becomes garbage.
                    DataSet ds = JSONHelper.DeserializeObject<DataSet>(modIndicatorStr);
                    indexData = ds.Tables[0].Copy();
                    modIndicatorStr = null;
                }
            }
            catch
            {

            }
            finally
            {
                // Closes the file in every path, including when deserialization throws and the
                // empty catch swallows the error.
                if (sr != null)
                {
                    sr.Close();
                }
            }

            // A missing file, an absent IApp service, bad JSON or a DataSet with no tables all end
            // here as the empty column-less table.
            return indexData;
        }
        /// <summary>
        /// 在本地加载板块数据
        /// </summary>
        /// <returns></returns>
        public static DataTable LoadBlockData()
        {
            // Same loading pattern as LoadIndexData, but for the block file. It has the same empty
            // column-less result on any failure.
            DataTable blockData = new DataTable();
            StreamReader sr = null;
            try
            {
                IApp testApp = ServiceHelper.GetService<IApp>();
                string strFileName = testApp.SdataDir + "NecessaryData\\MOD_INDICATOR_BLK";
                if (File.Exists(strFileName))
                {
                    sr = new StreamReader(strFileName);
                    string modIndicatorStr = sr.ReadToEnd();
                    DataSet ds = JSONHelper.DeserializeObject<DataSet>(modIndicatorStr);
                    blockData = ds.Tables[0].Copy();
                    modIndicatorStr = null;
                }
            }
            catch
            {

            }
            finally
            {
                if (sr != null)
                {
                    sr.Close();
                }
            }
            return blockData;
        }
        /// <summary>
        /// 构造所有指标树
        /// </summary>
        public static List<BindingType> MakeAllIndexNew()
        {
            // An empty filter keeps every row, so the whole local indicator table becomes one
            // tree.
            return FilterIndex("");
        }
        /// <summary>
        /// 构造股票指标树
        /// </summary>
        public static List<BindingType> MakeStockIndexNew()
        {
            // Keeps rows under category 101 except the root row '101' itself.
            return FilterIndex("CATEGORYCODE like '101%' and CATEGORYCODE<>'101'");
        }
        /// <summary>
        /// 构造指数指标树
        /// </summary>
        public static List<BindingType> MakeIndexIndexNew()
        {
            // Unlike the other prefixes, this one keeps the root '100000000016' itself. It also
            // keeps '1000000000161…' and drops every code starting with '1000000000162'.
            return FilterIndex("categorycode like '100000000016%' and categorycode not like '1000000000162%'");
        }
        /// <summary>
        /// 构造基金指标树
        /// </summary>
        public static List<BindingType> MakeFundIndexNew(FundSubType subFundType)
        {
            // This initial value is overwritten on every switch path; the default branch assigns
            // the same string again.
            string filter = "CATEGORYCODE like '102%' and CATEGORYCODE<>'102'";

            switch (subFundType)
            {
                case FundSubType.BankFinancial:
                    // With a six-digit prefix such as '102007%', the "<>'102'" clause can never
                    // exclude anything, because '102' does not match that prefix. Each sub-type
                    // therefore yields its subtree including its own root row.
                    filter = "CATEGORYCODE like '102007%' and CATEGORYCODE<>'102'";
                    break;
                case FundSubType.BrokerageFinancial:
                    filter = "CATEGORYCODE like '102003%' and CATEGORYCODE<>'102'";
                    break;
                case FundSubType.InsuranceFinancial:
                    filter = "CATEGORYCODE like '102006%' and CATEGORYCODE<>'102'";
                    break;
                case FundSubType.SunshinePrivate:
                    filter = "CATEGORYCODE like '102004%' and CATEGORYCODE<>'102'";
                    break;
                case FundSubType.TrustFinancial:
                    filter = "CATEGORYCODE like '102008%' and CATEGORYCODE<>'102'";
                    break;
                // FundSubType.None and any unlisted sub-type fall here and get the whole fund
                // subtree.
                default:
                    filter = "CATEGORYCODE like '102%' and CATEGORYCODE<>'102'";
                    break;
            }

            return FilterIndex(filter);
        }
        /// <summary>
        /// 构造基础数据指标树
        /// </summary>
        public static List<BindingType> MakeBondIndexNew()
        {
            return FilterIndex("CATEGORYCODE like '103%' and CATEGORYCODE<>'103'");
        }
        /// <summary>
        /// 构造期货指标树
        /// </summary>
        public static List<BindingType> MakeFutureIndexNew()
        {
            return FilterIndex("CATEGORYCODE like '104%' and CATEGORYCODE<>'104'");
        }
        /// <summary>
        /// 构造板块指标树
        /// </summary>
        public static List<BindingType> MakeBlockIndexNew()
        {
            List<BindingType> indicatorList = new List<BindingType>();
            // The block table is converted unfiltered. Unlike FilterIndex, no RowFilter is
            // applied.
            DataTable indexTable = LoadBlockData();
            try
            {
                // A missing or unreadable file gives a table without this column, so the method
                // returns an empty list rather than null.
                if (indexTable.Columns.Contains("CATEGORYCODE"))
                {
                    indicatorList = TransformToListNew(indexTable.DefaultView);
                }
            }
            catch (EvaluateException)
            {
            }
            catch (Exception)
            {
            }
            finally
            {
                indexTable.Dispose();
                indexTable = null;
            }
            // Forces a full garbage collection after every build, which adds a pause to each call.
            GC.Collect();
            return indicatorList;
        }
        /// <summary>
        /// 过滤指标
        /// </summary>
        /// <param name="filter"></param>
        /// <returns></returns>
        private static List<BindingType> FilterIndex(string filter)
        {
            // Starts as an empty list so that exceptions caught below return empty rather than
            // null. The result can still be null if TransformToListNew catches its own exception
            // and returns null.
            List<BindingType> indicatorList = new List<BindingType>();
            DataTable indexTable = LoadIndexData();
            try
            {
                // Skipping the filter when the column is absent avoids an EvaluateException,
                // because a RowFilter that names an unknown column is rejected.
                if (indexTable.Columns.Contains("CATEGORYCODE"))
                {
                    // Setting RowFilter checks the expression at once. A malformed filter throws,
                    // the exception is swallowed by the catches below, and the result is an empty
                    // list.
                    indexTable.DefaultView.RowFilter = filter;
                    indicatorList = TransformToListNew(indexTable.DefaultView);
                }
                
            }
            catch (EvaluateException)
            {
            }
            catch (Exception)
            {
            }
            finally
            {
                // Safe because TransformToListNew has already copied every value it needs into new
                // BindingType and entity objects.
                indexTable.Dispose();
                indexTable = null;
            }
            GC.Collect();
            return indicatorList;
        }
        /// <summary>
        /// 转换新建结构成树
        /// </summary>
        /// <param name="MOD_INDICATOR_N"></param>
        /// <returns></returns>
        public static List<BindingType> TransformToListNew(DataView MOD_INDICATOR_N)
        {
            // Shared by both passes, so IDs stay unique across categories and indicators together.
            // An indicator whose code equals a category code is dropped, because categories are
            // added first.
            Dictionary<string, byte> dict = new Dictionary<string, byte>();
            try
            {
                List<BindingType> bindList = new List<BindingType>();

                //生成节点
                List<string> codeList = new List<string>();  //用来做过滤的列表
                // First pass: only rows whose ISPCODE trims to "1" become category nodes. Their
                // codes are collected in codeList before any indicator is examined, so the second
                // pass must come after this one.
                foreach (DataRowView drView in MOD_INDICATOR_N)
                {
                    //创建指标树结构对象

                    DataRow dr = drView.Row;
                    //获取ISPCODE的值
                    string ispCode = dr["ISPCODE"].ToString().Trim();
                    if (ispCode.Equals("1"))
                    {
                        if (dr["ID"] == DBNull.Value)
                            System.Console.WriteLine("");
                        BindingType bind = new BindingType();
                        IndCateGory ind = new IndCateGory();
                        // The ID text is parsed with the current culture, and a DBNull ID becomes
                        // 0. A missing required column makes the indexer throw, and the whole
                        // method then returns null.
                        ind.ID = dr["ID"] != DBNull.Value ? Convert.ToDouble(dr["ID"].ToString()) : 0;
                        ind.CategoryCode = dr["CATEGORYCODE"] != DBNull.Value ? dr["CATEGORYCODE"].ToString() : String.Empty;
                        // The code is recorded even if it later turns out to be a duplicate or
                        // "0". This lets indicators under such a category still pass the parent
                        // check.
                        codeList.Add(ind.CategoryCode);
                        ind.PCategoryCode = dr["PCATEGORYCODE"] != DBNull.Value ? dr["PCATEGORYCODE"].ToString() : String.Empty;
                        ind.CategoryName = dr["CATEGORYNAME"] != DBNull.Value ? dr["CATEGORYNAME"].ToString() : String.Empty;
                        ind.CateGoryLevel = dr["CATEGORYLEVEL"] != DBNull.Value ? Convert.ToInt32(dr["CATEGORYLEVEL"]) : 0;
                        ind.OrderNum = dr["ORDERNUM"] != DBNull.Value ? Convert.ToInt32(dr["ORDERNUM"]) : 0;
                        //创建Binding
                        bind.ID = ind.CategoryCode;
                        bind.ParentID = ind.PCategoryCode;
                        bind.Name = ind.CategoryName;
                        bind.Category = "1";
                        bind.OrderNum = ind.OrderNum;
                        bind.Entity = ind;
                        if (!dict.ContainsKey(bind.ID))
                        {
                            // The ID is recorded even when it is "0", so a later row with ID "0"
                            // is skipped too. No node with ID "0" is ever returned.
                            dict.Add(bind.ID, 0);
                            //过滤to.com 的情况
                            if (!bind.ID.Equals("0"))
                                bindList.Add(bind);
                        }
                    }
                }
                //生节点
                foreach (DataRowView drView in MOD_INDICATOR_N)
                {
                    //创建指标树结构对象
                    DataRow dr = drView.Row;
                    string ispCode = dr["ISPCODE"].ToString().Trim();
                    // Second pass: rows whose ISPCODE trims to "0" become indicator nodes. Rows
                    // with any other ISPCODE value are ignored by both passes.
                    if (ispCode.Equals("0"))
                    {
                        object id = dr["ID"];
                        DataRow dr1 = drView.Row;
                        BindingType bind = new BindingType();
                        Indicator ind = new Indicator();
                        ind.ID = dr1["ID"] != DBNull.Value ? Convert.ToDouble(dr1["id"].ToString()) : -1;
                        ind.IndicatorCode = dr1["INDICATORCODE"].ToString();
                        ind.IndicatorName = dr1["CATEGORYNAME"] != DBNull.Value ? dr1["CATEGORYNAME"].ToString() : "";
                        ind.IndicatorPYName = dr1["PYNAME"] != DBNull.Value ? dr1["PYNAME"].ToString() : "";
                        // In this table the indicator's display name comes from CATEGORYNAME and
                        // its parent from PCATEGORYCODE. An indicator is kept only if that parent
                        // is a category collected in the first pass (a linear search of codeList)
                        // and the name is non-empty.
                        ind.CategoryCode = dr1["PCATEGORYCODE"] != DBNull.Value ? dr1["PCATEGORYCODE"].ToString() : "";
                        //过滤指标重复的情况
                        if (codeList.Contains(ind.CategoryCode)
                            && (ind.IndicatorName != null && ind.IndicatorName.Length != 0))
                        {
                            ind.DataSourceEngName = dr1["DATASOURCEENGNAME"] != DBNull.Value ? dr1["DATASOURCEENGNAME"].ToString() : "";
                            ind.FieldName = dr1["FIELDNAME"] != DBNull.Value ? dr1["FIELDNAME"].ToString() : "";
                            ind.ParaMeters = dr1["PARAMETERS"] != DBNull.Value ? dr1["PARAMETERS"].ToString() : "";
                            // The numeric unit fields default to -1 when DBNull. Non-numeric text
                            // throws a FormatException, which makes the whole conversion return
                            // null.
                            ind.UintType = dr1["UNITTYPE"] != DBNull.Value ? Convert.ToDouble(dr1["UNITTYPE"].ToString()) : -1;
                            ind.OriginalUnitCode = dr1["ORIGINALUNITCODE"] != DBNull.Value ? Convert.ToDouble(dr1["ORIGINALUNITCODE"].ToString()) : -1;
                            ind.ShowUnitCode = dr1["SHOWUNITCODE"] != DBNull.Value ? Convert.ToDouble(dr1["SHOWUNITCODE"].ToString()) : -1;
                            // UnitCoefficient defaults to 0, not -1, when the value is DBNull.
                            ind.UnitCoefficient = dr1["UNITCOEFFICIENT"] != DBNull.Value ? Convert.ToInt32(dr1["UNITCOEFFICIENT"]) : 0;
                            ind.UnitName = dr1["UNITNAME"] != DBNull.Value ? dr1["UNITNAME"].ToString() : "";
                            ind.UnitRelationDesc = dr1["UNITRELATIONDESC"] != DBNull.Value ? dr1["UNITRELATIONDESC"].ToString() : "";
                            ind.UnitRelationName = dr1["UNITRELATIONNAME"] != DBNull.Value ? dr1["UNITRELATIONNAME"].ToString() : "";
                            ind.ShowFormat = dr1["SHOWFORMAT"] != DBNull.Value ? dr1["SHOWFORMAT"].ToString() : "";
                            ind.StaticName = dr1["STATICNAME"] != DBNull.Value ? dr1["STATICNAME"].ToString() : "";
                            ind.IndexDescription = dr1["INDICATORDESC"] != DBNull.Value ? dr1["INDICATORDESC"].ToString() : "";
                            ind.IndicatorType = dr1["INDICATORTYPE"] != DBNull.Value ? dr1["INDICATORTYPE"].ToString() : "";
                            ind.NorveLix = dr1["NORVELIX"] != DBNull.Value ? dr1["NORVELIX"].ToString() : "";
                            ind.EngName = dr1["ENGNAME"] != DBNull.Value ? dr1["ENGNAME"].ToString() : "";
                            ind.OrderNum = dr["ORDERNUM"] != DBNull.Value ? Convert.ToInt32(dr["ORDERNUM"]) : 0;
                            ind.IndDataType = dr1["INDDATATYPE"] != DBNull.Value ? dr1["INDDATATYPE"].ToString() : "";

                            //创建Binding
                            bind.ID = ind.IndicatorCode;
                            bind.ParentID = ind.CategoryCode;
                            bind.Name = ind.IndicatorName;
                            bind.Category = "0";
                            bind.OrderNum = ind.OrderNum;
                            bind.Entity = ind;
                            // The first row with a given indicator code wins; later rows with the
                            // same code are discarded even if their other fields differ.
                            if (!dict.ContainsKey(bind.ID))
                            {
                                dict.Add(bind.ID, 0);
                                //过滤to.com 的情况
                                if (!bind.ID.Equals("0"))
                                    bindList.Add(bind);
                            }
                        }
                    }
                }
                // These are local collections, so clearing them only releases their references
                // before the method returns.
                dict.Clear();
                codeList.Clear();
                dict = null;
                codeList = null;
                // Orders all nodes, categories and indicators mixed, by OrderNum ascending.
                // List.Sort is not stable, so nodes with equal OrderNum may come back in any
                // relative order.
                bindList.Sort(delegate(BindingType b1, BindingType b2)
                {
                    return b1.OrderNum.CompareTo(b2.OrderNum);
                });
                return bindList;
            }
            catch (Exception)
            {
                // Any exception, such as a missing column or an unparsable number, discards all
                // work and yields null.
                return null;

            }
        }
        /// <summary>
        /// 转换数据库数据成树
        /// </summary>
        /// <param name="MOD_CATEGORY_ALL"></param>
        /// <returns></returns>
        public static List<Indicator> TransformToIndicator(DataView MOD_CATEGORY_ALL, DataView MOD_INDICATOR_BYCATEGORYCODE)
        {
            //返回的树
            try
            {
                List<Indicator> indList = new List<Indicator>();

                List<BindingType> bindList = new List<BindingType>();
                //生成节点
                List<string> codeList = new List<string>();  //用来做过滤的列表
                foreach (DataRowView drView in MOD_CATEGORY_ALL)
                {
                    //创建指标树结构对象

                    DataRow dr = drView.Row;
                    {
                        BindingType bind = new BindingType();
                        IndCateGory ind = new IndCateGory();
                        ind.ID = Convert.ToDouble(dr["id"].ToString());
                        ind.CategoryCode = dr["categorycode"].ToString();
                        codeList.Add(ind.CategoryCode);
                        ind.PCategoryCode = dr["pcategorycode"].ToString();
                        ind.CategoryName = dr["categoryname"].ToString();
                        ind.CateGoryLevel = Convert.ToInt32(dr["categorylevel"]);

                        //创建Binding
                        bind.ID = ind.CategoryCode;

                        bind.ParentID = ind.PCategoryCode;

                        bind.Name = ind.CategoryName;
                        bind.Category = "1";
                        bind.Entity = ind;
                        bindList.Add(bind);
                    }
                }
                //生节点
                foreach (BindingType bind in TransformToList(MOD_CATEGORY_ALL, MOD_INDICATOR_BYCATEGORYCODE))
                {
                    // Only indicator nodes (Category "0") are taken. If TransformToList returned
                    // null, this foreach throws, and the catch below turns that into null.
                    if (bind.Category == "0")
                        indList.Add((Indicator)bind.Entity);
                }
                codeList.Clear();
                bindList.Clear();
                return indList;
            }
            catch (Exception)
            {
                // Covers both a conversion failure here and a null result from TransformToList.
                return null;

            }
        }

        /// <summary>
        /// 转换为列表
        /// </summary>
        public static List<BindingType> TransformToList(DataView MOD_CATEGORY_ALL, DataView MOD_INDICATOR_BYCATEGORYCODE)
        {
            //返回的树
            try
            {
                List<BindingType> bindList = new List<BindingType>();
                //生成节点
                List<string> codeList = new List<string>();  //用来做过滤的列表
                // Categories are converted first so that codeList is complete when the indicator
                // loop checks each indicator's parent. Column names are looked up in mixed case,
                // which works because DataTable column lookup ignores case when there is no exact
                // match.
                foreach (DataRowView drView in MOD_CATEGORY_ALL)
                {
                    //创建指标树结构对象

                    DataRow dr = drView.Row;
                    {
                        BindingType bind = new BindingType();
                        IndCateGory ind = new IndCateGory();
                        ind.ID = dr["id"] != DBNull.Value ? Convert.ToDouble(dr["id"].ToString()) : 0;
                        ind.CategoryCode = dr["categorycode"] != DBNull.Value ? dr["categorycode"].ToString() : string.Empty;
                        // Unlike TransformToListNew, nothing here removes duplicates or the ID
                        // "0", and nothing sorts the result. Nodes keep the order of the two
                        // views, with categories before indicators.
                        codeList.Add(ind.CategoryCode);
                        ind.PCategoryCode = dr["pcategorycode"] != DBNull.Value ? dr["pcategorycode"].ToString() : string.Empty;
                        ind.CategoryName = dr["categoryname"] != DBNull.Value ? dr["categoryname"].ToString() : string.Empty;
                        ind.CateGoryLevel = dr["categorylevel"] != DBNull.Value ? Convert.ToInt32(dr["categorylevel"]) : 0;

                        //创建Binding
                        bind.ID = ind.CategoryCode;

                        bind.ParentID = ind.PCategoryCode;

                        bind.Name = ind.CategoryName;
                        bind.Category = "1";
                        bind.Entity = ind;
                        // Every visible category row becomes a node, including any with a DBNull
                        // code, which becomes an empty-string ID.
                        bindList.Add(bind);
                    }
                }
                //生节点
                foreach (DataRowView drView in MOD_INDICATOR_BYCATEGORYCODE)
                {
                    //创建指标树结构对象

                    DataRow dr = drView.Row;
                    {

                        // An indicator whose CATEGORYCODE is not among the visible categories, or
                        // whose name is empty, is dropped silently. This is how a category
                        // RowFilter also prunes the indicators.
                        BindingType bind = new BindingType();
                        Indicator ind = new Indicator();
                        // A DBNull id yields -1 here.
                        ind.ID = dr["id"] != DBNull.Value ? Convert.ToDouble(dr["id"].ToString()) : -1;
                        // INDICATORCODE has no DBNull guard, but DBNull.ToString() returns an
                        // empty string, so a missing code becomes an empty ID rather than an
                        // error.
                        ind.IndicatorCode = dr["INDICATORCODE"].ToString();
                        ind.IndicatorName = dr["INDICATORNAME"] != DBNull.Value ? dr["INDICATORNAME"].ToString() : "";
                        ind.IndicatorPYName = dr["PYNAME"] != DBNull.Value ? dr["PYNAME"].ToString() : "";
                        ind.CategoryCode = dr["CATEGORYCODE"] != DBNull.Value ? dr["CATEGORYCODE"].ToString() : "";
                        //过滤指标重复的情况
                        if (codeList.Contains(ind.CategoryCode)
                            && ind.IndicatorName != null
                                 && ind.IndicatorName.Length != 0)
                        {
                            ind.DataSourceEngName = dr["DataSourceEngName"] != DBNull.Value ? dr["DataSourceEngName"].ToString() : "";
                            ind.FieldName = dr["FieldName"] != DBNull.Value ? dr["FieldName"].ToString() : "";
                            ind.ParaMeters = dr["Parameters"] != DBNull.Value ? dr["Parameters"].ToString() : "";
                            ind.UintType = dr["UNITTYPE"] != DBNull.Value ? Convert.ToDouble(dr["UNITTYPE"].ToString()) : -1;
                            ind.OriginalUnitCode = dr["ORIGINALUNITCODE"] != DBNull.Value ? Convert.ToDouble(dr["ORIGINALUNITCODE"].ToString()) : -1;
                            ind.ShowUnitCode = dr["SHOWUNITCODE"] != DBNull.Value ? Convert.ToDouble(dr["SHOWUNITCODE"].ToString()) : -1;
                            ind.UnitCoefficient = dr["UnitCoefficient"] != DBNull.Value ? Convert.ToInt32(dr["UnitCoefficient"]) : 0;
                            ind.UnitName = dr["UnitName"] != DBNull.Value ? dr["UnitName"].ToString() : "";
                            ind.UnitRelationDesc = dr["UnitRelationDesc"] != DBNull.Value ? dr["UnitRelationDesc"].ToString() : "";
                            ind.UnitRelationName = dr["UnitRelationName"] != DBNull.Value ? dr["UnitRelationName"].ToString() : "";
                            ind.ShowFormat = dr["SHOWFORMAT"] != DBNull.Value ? dr["SHOWFORMAT"].ToString() : "";
                            ind.StaticName = dr["STATICNAME"] != DBNull.Value ? dr["STATICNAME"].ToString() : "";
                            ind.IndexDescription = dr["INDICATORDESC"] != DBNull.Value ? dr["INDICATORDESC"].ToString() : "";
                            ind.IndicatorType = dr["INDICATORTYPE"] != DBNull.Value ? dr["INDICATORTYPE"].ToString() : "";
                            ind.NorveLix = dr["NORVELIX"] != DBNull.Value ? dr["NORVELIX"].ToString() : "";
                            ind.EngName = dr["ENGNAME"] != DBNull.Value ? dr["ENGNAME"].ToString() : "";
                            // INDDATATYPE is the only optional column. Every other indicator
                            // column must exist, or the indexer throws and the method returns
                            // null.
                            if (MOD_INDICATOR_BYCATEGORYCODE.Table.Columns.Contains("INDDATATYPE"))
                            {
                                ind.IndDataType = dr["INDDATATYPE"] != DBNull.Value ? dr["INDDATATYPE"].ToString() : "";
                            }
                            //创建Binding
                            bind.ID = ind.IndicatorCode;
                            bind.ParentID = ind.CategoryCode;
                            bind.Name = ind.IndicatorName;
                            bind.Category = "0";
                            bind.Entity = ind;
                            // Duplicate indicator rows are all added here. Deduplication happens
                            // only in TransformToListNew.
                            bindList.Add(bind);
                        }

                    }
                }
                codeList.Clear();
                return bindList;
            }
            catch (Exception)
            {
                // A single bad row makes the whole list null, not partial.
                return null;

            }
        }

        /// <summary>
        /// 指标列表发生变化的消息处理
        /// </summary>
        /// <param name="b"></param>
        static void UIService_IndexTreeIsChange(bool b)
        {
            // Forwards the event's flag unchanged.
            RefreshIndexTreeList(b);
        }

        /// <summary>
        /// 更新指标树节点信息
        /// </summary>
        /// <param name="isRefresh"></param>
        static void RefreshIndexTreeList(bool isRefresh)
        {
        }
        

        /// <summary>
        /// 获取符合特定条件的指标集合
        /// </summary>
        /// <param name="modType">模块类型</param>
        /// <param name="rowFilter">数据过滤条件</param>
        /// <returns></returns>
        public static List<Indicator> GetIndicatorsByCondition(string modType, string rowFilter)
        {
            return GetIndicatorsByCondition(modType, string.Empty, rowFilter);
        }
        /// <summary>
        /// 获取符合特定条件的指标集合
        /// </summary>
        /// <param name="modType">模块类型</param>
        /// <param name="subType">子类型</param>
        /// <param name="rowFilter">数据过滤条件</param>
        /// <returns></returns>
        public static List<Indicator> GetIndicatorsByCondition(string modType, string subType, string rowFilter)
        {
            IApp testApp = ServiceHelper.GetService<IApp>();
            // Reads a file that holds both named tables, unlike the single-table file read by
            // LoadIndexData. Exceptions from reading or parsing are not caught here and reach the
            // caller.
            string filepath = testApp.SdataDir + @"\NecessaryData\ALLINDEX";
            if (File.Exists(filepath))
            {
                // If the JSON is valid but neither table name is present, the category filter or
                // the indicator filter below throws a NullReferenceException instead of returning
                // null.
                DataSet data = JSONHelper.DeserializeObject<DataSet>(File.ReadAllText(filepath));
                if (data != null)
                {
                    List<Indicator> indBindList = new List<Indicator>();
                    DataTable MOD_CATEGORY_ALL = null;
                    DataTable MOD_INDICATOR_BYCATEGORYCODE = null;
                    //遍历表集合
                    foreach (DataTable dt in data.Tables)
                    {
                        if (dt.TableName == "MOD_CATEGORY_ALL")
                        {
                            MOD_CATEGORY_ALL = dt;
                        }
                        else if (dt.TableName == "MOD_INDICATOR_BYCATEGORYCODE")
                        {
                            MOD_INDICATOR_BYCATEGORYCODE = dt;
                        }
                    }

                    // The mode string selects a category prefix, using the same root-excluded
                    // pattern as the builders above: 101 for StockBrowser, 102 for BondBrowser,
                    // 103 for FundBrowser, and 100 for IndexBrowser. The prefixes for BondBrowser
                    // and FundBrowser are the reverse of MakeBondIndexNew and MakeFundIndexNew.
                    switch (modType)
                    {
                        case "StockBrowser":
                            MOD_CATEGORY_ALL.DefaultView.RowFilter = "CATEGORYCODE like '101%' and CATEGORYCODE<>'101'";
                            break;
                        case "BondBrowser":
                            MOD_CATEGORY_ALL.DefaultView.RowFilter = "CATEGORYCODE like '102%' and CATEGORYCODE<>'102'";
                            break;
                        case "FundBrowser":
                            MOD_CATEGORY_ALL.DefaultView.RowFilter = "CATEGORYCODE like '103%' and CATEGORYCODE<>'103'";
                            break;
                        case "All":
                            MOD_CATEGORY_ALL.DefaultView.RowFilter = "";
                            break;
                        case "IndexBrowser":
                            MOD_CATEGORY_ALL.DefaultView.RowFilter = "CATEGORYCODE like '100%' and CATEGORYCODE<>'100'";
                            break;
                        // An unrecognised mode leaves the freshly loaded view unfiltered, so it
                        // behaves like "All".
                        default:
                            break;
                    }

                    // Both filters narrow the result. An indicator must match rowFilter and also
                    // belong to a category left visible by the mode filter. An empty rowFilter
                    // keeps every indicator row.
                    MOD_INDICATOR_BYCATEGORYCODE.DefaultView.RowFilter = rowFilter;

                    // TransformToIndicator returns the indicators of the filtered categories. The
                    // caller gets null only when the file is missing, when deserialization yields
                    // null, or when the transform throws.
                    indBindList = TransformToIndicator(MOD_CATEGORY_ALL.DefaultView, MOD_INDICATOR_BYCATEGORYCODE.DefaultView);
                    // TransformToIndicator has already copied the values out, so disposing the
                    // DataSet here does not affect the returned list.
                    data.Dispose();
                    data = null;
                    return indBindList;
                }
            }
            // Returned when the ALLINDEX file does not exist or deserialization gives null.
            return null;
        }
    }
}
