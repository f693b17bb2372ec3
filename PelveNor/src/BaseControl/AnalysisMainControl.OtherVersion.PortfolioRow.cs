/*
 * Fills in a portfolio product's row once its valuation data is found. It updates the data table,
 * rebuilds the product list and its position map, and copies the values into the grid's last row.
 * It then asks indexManage for the row's index columns. QueryRefIndicatorData instead records the
 * product code in controlCode before a reference query, which makes the next FillPortfolioRow skip
 * its own index query once and clear controlCode.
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
using System.Collections;
using DraviNix.BasePage;
using CyriTo.UIHandler.DragDropHandle;
using PelveNor.BaseControl;
using LanraVel.Cache;
using QuateMex.DataCenter;

/// <summary>
/// 横滚列相关联的所有函数
/// </summary>
namespace PelveNor.BaseControl
{
    public partial class AnalysisMainControl
    {

        private void FillPortfolioRow(string prodCode)
        {
            if (dbFunctionPortfolio == null)
            {
                return;
            }
            //查询是组合类型
            product.QuateMex.ProductInfo.MarktValuationInfo mkvtInfo = dbFunctionPortfolio.FillPortfolioRow(prodCode);
            if (mkvtInfo == null)
            {
                return;
            }
            //数据表操作
            DataRow[] rows = dtTable.Select("SecuCode='" + prodCode + "'");
            if (rows == null || rows.Length <= 0)
            {
                return;
            }
            // Only the first table row with this SecuCode is updated.
            DataRow row = rows[0];
            row["SecuAbbr"] = mkvtInfo.CompName;
            if (mkvtInfo.AttrCode != null)
            {
                row["InnerType"] = mkvtInfo.AttrCode.Trim();
            }
            //填充横滚数据
            object[] rowData = this.Columns.GetRowData(row);
            // ProductInfo takes columns 0 to 5, 8 and 9 of the row data, and column 5 must convert
            // to an int.
            ProductInfo prod = new ProductInfo(rowData[0].ToString(), rowData[1].ToString(), rowData[2].ToString(), rowData[3].ToString(), rowData[4].ToString(), Convert.ToInt32(rowData[5]), rowData[8].ToString(), rowData[9].ToString());
            // prodList maps each SecuCode to its 1-based position in products, with 0 meaning
            // absent. For products [A, B, C] with map A=1, B=2, C=3, refilling B removes index 1
            // and appends B, giving [A, C, B] and the rebuilt map A=1, C=2, B=3.
            int indexRow = prodList.ContainsKey(prod.SecuCode) ? prodList[prod.SecuCode] : 0;
            if (indexRow > 0)
            {
                products.RemoveAt(indexRow - 1);
            }
            products.Add(prod);
            prodList = new Dictionary<string, int>();
            for (int i = 0; i < products.Count; i++)
            {
                prodList[products[i].SecuCode] = i + 1;
            }

            for (int i = 0; i < rowData.Length; i++)
            {
                // The values are written position by position into the grid's last row.
                this.emDataGridView.Rows[this.emDataGridView.Rows.Count - 1].Cells[i].Value = rowData[i];
            }

            if (controlCode == null)
            {
                ArrayList indexCodeList = new ArrayList();
                for (int i = 0; i < Columns.DynCollection.Count; i++)
                {
                    // Static columns and those with DisplayType 4 are left out of the index query.
                    if (Columns.DynCollection[i].IsStatic
                        || Columns.DynCollection[i].DisplayType == 4)
                    {
                        continue;
                    }
                    IndexData indLocal = new IndexData();
                    indLocal.IndexID = Columns.DynCollection[i].ColumnInfo.IndexCode;
                    indLocal.IndexArg = Columns.DynCollection[i].ColumnInfo.IndexArg;
                    indexCodeList.Add(indLocal);
                }

                indexManage.QueryIndex(indexCodeList, row);
            }
            else
            {
                // When a reference query set controlCode, this row's index query is skipped and
                // controlCode is cleared.
                controlCode = null;
            }

        }

        private void QueryRefIndicatorData(string prodCode)
        {
            ArrayList refIndexCode = GetRefIndicatorCode();
            if (refIndexCode == null)
            {
                return;
            }
            // controlCode is set before the query, so RefreshCountImpl accepts rows for this
            // product even if resultList lacks it. A null code list means no query, and
            // controlCode stays as it was.
            controlCode = prodCode;
            indexManage.QueryIndex(refIndexCode);
        }

    }
}
