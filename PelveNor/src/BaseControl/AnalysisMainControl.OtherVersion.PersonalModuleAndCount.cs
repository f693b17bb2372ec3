/*
 * Receives index query results through the IndexDataCallBack interface and stores each value in
 * indexCache, keyed first by index and argument and then by security code, before refreshing the
 * view. RefreshCount and ReBindPersonalModule only queue their Impl methods with
 * InvokeHelper.BeginInvoke, so that work runs later, not inside the call. Which rows are accepted
 * depends on controlCode, which QueryRefIndicatorData sets and RefreshCountImpl clears once it has
 * taken a row. The file also calls the grid and header menu subscribers one by one and empties the
 * index cache.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using CyriTo;
using DraviNix;
using QuateMex.DataService;
using QuateMex.Util;
using PelveNor.StartService;
using WellaNia;
using PriroVel;
using TorroVan.BlockTreeList;

namespace PelveNor.BaseControl
{
    /// <summary>
    /// 横滚列相关联的所有函数
    /// </summary>
    public partial class AnalysisMainControl
    {
        private void ReBindPersonalModule()
        {
            InvokeHelper.BeginInvoke(new RebindUserModule(ReBindPersonalModuleImpl));
        }

        private void ReBindPersonalModuleImpl()
        {
            // A parent of type ResultListForm rebinds through BindUserModuleSar; any other parent,
            // null included, rebinds through BindTabPageForPersonal, both for the current modType.
            if (this.EmParentForm is ResultListForm)
            {
                BindUserModuleSar(modType, false);
            }
            else
            {
                BindTabPageForPersonal(modType, false);
            }
        }

        #region 实现IndexDataCallBack接口
        /// <summary>
        /// 更新指标返回值
        /// </summary>
        /// <param name="result"></param>
        public void RefreshCount(DataTable result)
        {
            InvokeHelper.BeginInvoke(new RefreshCountDelegate(RefreshCountImpl), result);
        }
        #endregion

        /// <summary>
        /// 更新指标返回值
        /// </summary>
        /// <param name="result">指标查询的结果</param>
        private void RefreshCountImpl(DataTable result)
        {
            bool accepted = false;
            foreach (DataRow row in result.Rows)
            {
                // ItemArray.Length is the table's column count, so a result table with fewer than
                // three columns has every row skipped.
                if (row.ItemArray.Length < 3)
                {
                    continue;
                }
                // indexCodes is searched for the ID wrapped in commas, so ID "12" matches ",12,"
                // but is not found inside ",112,".
                string ixCode = "," + row["IndexID"].ToString() + ",";
                if ((indexCodes.IndexOf(ixCode) < 0) || row["SecuCode"] == System.DBNull.Value)
                {
                    continue;
                }
                // A row for another security is taken only if resultList still holds that code,
                // and the code is removed as it is taken, so a second row for the same code is
                // skipped.
                if (row["SecuCode"].ToString() != controlCode)
                {
                    if (!resultList.ContainsKey(row["SecuCode"].ToString()))
                        continue;
                    else
                        resultList.Remove(row["SecuCode"].ToString());
                }
                // Both are reset once the whole table is processed, so every row for
                // controlCode is accepted.
                accepted = true;

                // Index ID "100" with argument "5" gives the key "100,5"; with a null argument the
                // key is just "100".
                string indexKey = string.Empty;
                if (row["IndexArg"] != System.DBNull.Value)
                {
                    indexKey = row["IndexID"].ToString() + "," + row["IndexArg"].ToString();
                }
                else
                {
                    indexKey = row["IndexID"].ToString();
                }

                if (indexCache.ContainsKey(indexKey))
                    indexCache[indexKey][row["SecuCode"].ProcessNull()] = row["Count"];
                else
                {
                    IndexDicInfo idic = new IndexDicInfo();
                    indexCache[indexKey] = idic;
                    idic[row["SecuCode"].ProcessNull()] = row["Count"];
                }
                            
            }
            if (accepted)
            {
                controlCode = null;
                indexArg = null;
            }
            // RefreshView runs even when no row was accepted or the table has no rows.
            RefreshView();
        }

        /// <summary>
        /// InitMenuImageImpl
        /// </summary>
        private void InitMenuImageImpl()
        {
            if (GridMenuEvent != null)
            {
                ShowGridMenuEventHandler showMenuHandler;
                // Each subscriber in the invocation list is called in turn, grid menu handlers
                // before header menu handlers.
                foreach (Delegate del in this.GridMenuEvent.GetInvocationList())
                {
                    showMenuHandler = del as ShowGridMenuEventHandler;
                    showMenuHandler();
                }
            }
            if (HeaderMenuEvent != null)
            {
                ShowHeaderMenuEventHandler headerMenuHandler;
                foreach (Delegate del in this.HeaderMenuEvent.GetInvocationList())
                {
                    headerMenuHandler = del as ShowHeaderMenuEventHandler;
                    headerMenuHandler();
                }
            }
        }

        /// <summary>
        /// 清空缓存
        /// </summary>
        private void ClearCache()
        {
            // Every cached value is dropped; values return only through later RefreshCount
            // results.
            indexCache.Clear();
            QueueIndexCodeCallback = null;
        }

    }
}
