/*
 * Keeps the user-defined indicator list for each EnumIndicatorCategory as JSON through
 * CustomIndexStorage, and reads, merges, deletes or overwrites it as a List<BindingType>. Each
 * read deserializes the whole stored string, and each write serializes and stores the whole list
 * again, so no partial updates happen. Most public methods first check for a "datasource" folder
 * under pathHelper.TempDir and return null while it is missing. Only the save path creates that
 * folder, so the first save is what lets those reads reach the stored data. The region at the end
 * maps DataTable rows to category and indicator objects, and has a loader that asks
 * IndexStartService for the list instead of the JSON store.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using CyriTo;
using LanraVel;
using QuateMex.DataService;
using QuateMex.Entity;
using QuateMex.Util;
using TorroVan.Utils;

namespace QuateMex.Data
{
    public class LoadGenerIndxDefineData
    {
        /// <summary>
        /// Looked up once, when the class is first used, and shared by every method that checks the
        /// temp folder.
        /// </summary>
        public static IPathHelper pathHelper = ServiceHelper.GetService<IPathHelper>();
        /// <summary>
        /// 自定义指标信息列表初始化
        /// </summary>
        /// <param name="bindingTypeList"></param>
        /// <param name="defindIndicator"></param>
        private static void InitBindingType(List<BindingType> bindingTypeList, DefineIndicator defindIndicator)
        {
            // Wraps the indicator so that its code becomes the ID used for matching in
            // SaveIndicatorInfo and its name the Name used in the duplicate-name checks. Category
            // "0" and ParentID "001" are the same for every custom indicator, and Entity keeps the
            // full DefineIndicator so it is serialized with the list.
            BindingType bt = new BindingType();
            bt.ID = defindIndicator.IndicatorCode;
            bt.Name = defindIndicator.IndicatorName;
            bt.Category = "0";
            bt.ParentID = "001";
            bt.Entity = defindIndicator;
            bindingTypeList.Add(bt);
        }
        /// <summary>
        /// Merges one indicator into the stored list for the category and writes it back; the
        /// caller confirms any name clash, and declining throws.
        /// </summary>
        public static void SaveIndicatorInfo(DefineIndicator ix, EnumIndicatorCategory indexType)
        {
            // After InitBindingType this list holds exactly one element, so bindingTypeList[0]
            // below is always the indicator being saved.
            List<BindingType> bindingTypeList = new List<BindingType>();
            //取得BindingType
            InitBindingType(bindingTypeList, ix);
            string TempDataDir = pathHelper.TempDir;

            // The read methods return null while this folder is missing, so creating it here lets
            // them reach the stored JSON after the first save.
            string DataSourceDir = Path.Combine(TempDataDir, "datasource");
            if (!Directory.Exists(DataSourceDir))
            {
                Directory.CreateDirectory(DataSourceDir);
            }

            string strJson = CustomIndexStorage.GetCustomIndexJson(indexType);
            //覆盖本地数据
            List<BindingType> OrgbindingTypeList = JSONHelper.DeserializeObject<List<BindingType>>(strJson);

            // A missing or empty stored list is replaced by a list holding just the new indicator.
            if (OrgbindingTypeList != null && OrgbindingTypeList.Count > 0)
            {
                //取得更改后的指标，在原列表中的下标
                int _locateNum = 0;
                // The dictionary is used only for the ID lookup. _locateNum ends at the index of
                // the last entry whose ID equals the new code, and stays 0 when none does.
                Dictionary<string, BindingType> tmDic = new Dictionary<string, BindingType>();
                for (int i = 0; i < OrgbindingTypeList.Count; i++)
                {
                    // Dictionary.Add throws if the stored list already has two entries with the
                    // same ID.
                    tmDic.Add(OrgbindingTypeList[i].ID, OrgbindingTypeList[i]);
                    // Example: with stored IDs A, B, C and a new ID of B, _locateNum becomes 1,
                    // and entry 1 is replaced in place further down.
                    if (bindingTypeList[0].ID == OrgbindingTypeList[i].ID)
                    {
                        _locateNum = i;
                    }
                }
                if (tmDic != null)
                {
                    // When the code already exists, the entry is replaced at the same index,
                    // keeping the list order.
                    if (tmDic.ContainsKey(bindingTypeList[0].ID))
                    {//同时编辑的是原有的指标
                        // Every entry is scanned, so each other code that uses the same name
                        // prompts once. Confirming only lets the save go on: those entries stay in
                        // the list, and only the entry at _locateNum is replaced.
                        for (int i = 0; i < OrgbindingTypeList.Count; i++)
                        {
                            // Only a different code with the same name triggers the prompt;
                            // declining aborts the save before anything is written.
                            if (bindingTypeList[0].Name == OrgbindingTypeList[i].Name && bindingTypeList[0].ID != OrgbindingTypeList[i].ID)
                            {
                                IApp app = ServiceHelper.GetService<IApp>();
                                if (System.Windows.Forms.DialogResult.OK != app.ShowMessageBox("提示", "名称重复，是否覆盖?", MessageBoxButtonType.OKCancel, MessageBoxFormType.StopError))
                                {
                                    throw new Exception("名称重复");
                                }
                            }
                        }
                        OrgbindingTypeList[_locateNum] = bindingTypeList[0];
                    }
                    else
                    {
                        // isExsit stays true unless an entry with the same name was replaced, and
                        // true means the new indicator is appended at the end. Example: stored
                        // A:Alpha with new B:Beta gives two entries, while new B:Alpha, once
                        // confirmed, replaces index 0 and leaves one entry.
                        bool isExsit = true;
                        //判断和原有指标之中是否存在同名不同code的指标
                        for (int i = 0; i < OrgbindingTypeList.Count; i++)
                        {
                            // When the code is new but the name is already used, confirming
                            // replaces that entry rather than adding one, so names stay unique.
                            if (bindingTypeList[0].Name == OrgbindingTypeList[i].Name)
                            {
                                IApp app = ServiceHelper.GetService<IApp>();
                                if (System.Windows.Forms.DialogResult.OK != app.ShowMessageBox("提示", "名称重复，是否覆盖?", MessageBoxButtonType.OKCancel, MessageBoxFormType.StopError))
                                {
                                    throw new Exception("名称重复");
                                }
                                OrgbindingTypeList[i] = bindingTypeList[0];
                                isExsit = false;
                                // Only the first entry with that name is prompted for and
                                // replaced, and later entries with the same name are not checked.
                                break;
                            }
                        }
                        if (isExsit == true)
                        {
                            OrgbindingTypeList.Add(bindingTypeList[0]);
                        }
                    }
                }
            }
            else
            {
                // The one-element list becomes the whole stored list. This also covers JSON that
                // deserialized to null, for example when nothing has been stored yet for this
                // category.
                OrgbindingTypeList = bindingTypeList;
            }
            // The full merged list replaces the previous JSON for the category in one write.
            string sJson = JSONHelper.SerializeObject(OrgbindingTypeList);
            CustomIndexStorage.SaveCustomIndexJson(sJson, indexType);
        }
        /// <summary>
        /// 载入指标列表
        /// </summary>
        /// <param name="indexType"></param>
        /// <returns></returns>
        public static List<BindingType> LoadListToTreeList(EnumIndicatorCategory indexType)
        {
            string TempDataDir = pathHelper.TempDir;

            string DataSourceDir = Path.Combine(TempDataDir, "datasource");
            if (!Directory.Exists(DataSourceDir))
            {
                return null;
            }

            // The read is outside the try, so an exception from GetCustomIndexJson reaches the
            // caller, and only a deserialization failure turns into null.
            string strJson = CustomIndexStorage.GetCustomIndexJson(indexType);

            // Unreadable JSON gives null, the same result as a missing folder.
            try
            {
                List<BindingType> localbindingTypeList = JSONHelper.DeserializeObject<List<BindingType>>(strJson);

                return localbindingTypeList;
            }
            catch (Exception)
            {
                return null;
            }
        }
        /// <summary>
        /// 删除选中指标
        /// </summary>
        /// <param name="btData"></param>
        /// <param name="indexType"></param>
        /// <returns></returns>
        public static List<BindingType> LoadListToTreeListForDelete(BindingType btData, EnumIndicatorCategory indexType)
        {
            string TempDataDir = pathHelper.TempDir;

            string DataSourceDir = Path.Combine(TempDataDir, "datasource");
            if (!Directory.Exists(DataSourceDir))
            {
                return null;
            }

            // The read is outside the try, so its exceptions reach the caller, while later
            // failures return null without saving.
            string strJson = CustomIndexStorage.GetCustomIndexJson(indexType);

            try
            {
                // If the stored JSON deserializes to null, the Remove call below throws
                // NullReferenceException, the catch returns null, and nothing is written.
                List<BindingType> localbindingTypeList = JSONHelper.DeserializeObject<List<BindingType>>(strJson);

                // Remove uses the equality of BindingType; if that is reference equality, an
                // instance built elsewhere matches nothing and the list is saved back unchanged.
                localbindingTypeList.Remove(btData);

                // The list is written back even when Remove matched nothing. The returned list is
                // the one just saved, so the caller can rebuild its view from it.
                string sJson = JSONHelper.SerializeObject(localbindingTypeList);
                CustomIndexStorage.SaveCustomIndexJson(sJson, indexType);
                return localbindingTypeList;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Returns the stored JSON text without parsing it, or null while the datasource folder is
        /// missing.
        /// </summary>
        public static string GetIndexDefineDataString(EnumIndicatorCategory indexType)
        {
            string TempDataDir = pathHelper.TempDir;

            string DataSourceDir = Path.Combine(TempDataDir, "datasource");
            if (!Directory.Exists(DataSourceDir))
            {
                return null;
            }

            string strJson = CustomIndexStorage.GetCustomIndexJson(indexType);

            return strJson;
        }
        /// <summary>
        /// Unlike LoadListToTreeList, a deserialization exception is not caught here and reaches
        /// the caller.
        /// </summary>
        public static List<BindingType> GetIndexDefineDataList(EnumIndicatorCategory indexType)
        {
            string TempDataDir = pathHelper.TempDir;

            string DataSourceDir = Path.Combine(TempDataDir, "datasource");
            if (!Directory.Exists(DataSourceDir))
            {
                return null;
            }

            string strJson = CustomIndexStorage.GetCustomIndexJson(indexType);

            return JSONHelper.DeserializeObject<List<BindingType>>(strJson);
        }
        /// <summary>
        /// Overwrites the whole stored list for the category with the given list, with no merge or
        /// duplicate check.
        /// </summary>
        public static void UpdateDefineIndexLoaclData(List<BindingType> btlist, EnumIndicatorCategory indexType)
        {
            string TempDataDir = pathHelper.TempDir;

            string DataSourceDir = Path.Combine(TempDataDir, "datasource");

            // No folder check is made here, so this writes even before the datasource folder
            // exists, unlike the read methods.
            string sJson = JSONHelper.SerializeObject(btlist);
            CustomIndexStorage.SaveCustomIndexJson(sJson, indexType);
        }

        #region vv
        /// <summary>
        /// 初始化指标分类
        /// </summary>
        /// <param name="iclist"></param>
        /// <param name="dt"></param>
        private static void InitIndexCategory(List<IndCateGory> iclist, DataTable dt)
        {
            // Appends one category object per row, in row order, to the caller's list. A column
            // name missing from dt makes the DataRow indexer throw, which stops the loop partway
            // with the earlier rows already added.
            IndCateGory ic;
            foreach (DataRow dr in dt.Rows)
            {
                ic = new IndCateGory();
                ic.ID = ConvertUtil.ParseDouble(dr["ID"]);
                ic.CategoryCode = ConvertUtil.Parsestring(dr["CATEGORYCODE"]);
                ic.CategoryName = ConvertUtil.Parsestring(dr["CATEGORYNAME"]);
                ic.PCategoryCode = ConvertUtil.Parsestring(dr["PCATEGORYCODE"]);
                ic.SecuCategory = ConvertUtil.Parsestring(dr["SECUCATEGORY"]);
                ic.CateGoryDesc = ConvertUtil.Parsestring(dr["CATEGORYDESC"]);
                ic.CateGoryLevel = ConvertUtil.ParseInt(dr["CATEGORYLEVEL"]);
                iclist.Add(ic);
            }
        }
        /// <summary>
        /// 初始化指标
        /// </summary>
        /// <param name="iclist"></param>
        /// <param name="dt"></param>
        private static void InitIndiCator(List<Indicator> iclist, DataTable dt)
        {
            // Appends one indicator per row in row order. Every listed column must exist in dt,
            // and UNITTYPE is parsed as a double and INDICATORTYPE as a byte.
            Indicator ic;
            foreach (DataRow dr in dt.Rows)
            {
                ic = new Indicator();
                ic.ID = ConvertUtil.ParseDouble(dr["ID"]);
                ic.IndicatorCode = ConvertUtil.Parsestring(((dr["INDICATORCODE"])));
                ic.IndicatorName = ConvertUtil.Parsestring(dr["INDICATORNAME"]);
                ic.RefIndicatorCode = ConvertUtil.Parsestring(dr["REFINDICATORCODE"]);
                ic.CategoryCode = ConvertUtil.Parsestring(dr["CATEGORYCODE"]);
                ic.IndexDescription = ConvertUtil.Parsestring(dr["INDICATORDESC"]);
                ic.IndexType = ConvertUtil.ParseByte(dr["INDICATORTYPE"]);
                ic.UintType = ConvertUtil.ParseDouble(dr["UNITTYPE"]);
                ic.ParaMeters = ConvertUtil.Parsestring(dr["PARAMETERS"]);
                ic.DataSourceEngName = ConvertUtil.Parsestring(dr["DATASOURCEENGNAME"]);
                ic.FieldName = ConvertUtil.Parsestring(dr["FIELDNAME"]);
                ic.IndDataType = ConvertUtil.Parsestring(dr["IndDataType"]);
                iclist.Add(ic);
            }
        }


        private static readonly object obj = new object();

        /// <summary>
        /// 载入自定义指标
        /// </summary>
        /// <param name="indexType"></param>
        /// <returns></returns>
        public static List<BindingType> LoadIndex(EnumIndicatorCategory indexType)
        {
            // This reads from IndexStartService, not the JSON store used above. Whatever the
            // service returns is passed back as is, so the empty list created here is always
            // replaced.
            List<BindingType> bindingTypeList = new List<BindingType>();

            bindingTypeList = IndexStartService.GetIndexByModeType(indexType);
            return bindingTypeList;
        }

        static DefineIndicator idc = null;
        #endregion
    }
}
