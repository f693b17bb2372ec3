/*
 * Delegate types that the components use for their events and callbacks: grid updates, template
 * actions, column-limit checks, messages and server results. The class holds only these nested
 * declarations.
 */
using System;
using LanraVel;
using DevExpress.XtraGrid.Views.BandedGrid;
namespace WeltaTia.Entity
{
    public class DelegateEvent
    {
         #region 自定义委托
        public delegate void UpdatePeriodOfGrid(PeriodAdapter spa);

        public delegate void AddIndicator(object sender, EventArgs e);
        public delegate void ContentAreaFullScreen(object sender, EventArgs e);
        public delegate void ExportExcel(AdvBandedGridView gv, int layerCount);
        public delegate void RightClick();
        public delegate void MyAction();
        public delegate void GridBindComplete();
        public delegate void AddNewSheet();
        public delegate void MultyOrSingleStock();
        public delegate void ExtraData();
        public delegate void DefaultStatementsPeriodAdapterComplete(PeriodAdapter spa);
        public delegate void SelectedStocksChanged();
        public delegate void StatementsPeriodEnsure();
        public delegate void StatementsPeriodCancel();
        public delegate void IndicatorModifierEnsure();
        public delegate void CustomerConfigChanged();
        /// <summary>
        /// These column-limit checks return a bool, so a subscriber can report whether a change
        /// would go over the limit.
        /// </summary>
        public delegate bool IsOverColLimitByStockCount(int stockCount);
        public delegate bool IsOverColLimitByIndiCount(int indiCount);
        public delegate bool IsOverColLimitByStyle(EnumStyleMenu styleMenu);
        public delegate bool IsOverColLimitByStatistic();
        public delegate void DeleteMyTemplateInMainMenu();
        /// <summary>
        /// MyTemplates invokes this from its right-click Delete item.
        /// </summary>
        public delegate void DeleteMyTemplateInRightMenu();
        /// <summary>
        /// MyTemplates invokes this from its right-click Rename item.
        /// </summary>
        public delegate void RenameMyTemplate();
        public delegate void ImportMyTemplate();
        public delegate void ExportMyTemplate();
        public delegate void CreateMyTemplate();
        public delegate void SaveMyTemplate();
        /// <summary>
        /// MyTemplates passes the file name with its suffix here.
        /// </summary>
        public delegate void UseTemplate(CustomerConfig customerConfig, string fileName);
        public delegate void ShowMessage(string message);       
        public delegate void DeleteMyTemplate();
        public delegate void GridStyleChanged();
        public delegate void AspectRatioAnalysisChanged();
        public delegate void UpdateStatisticsOfGrid();
        public delegate void ServerSideAsynchronous(ResultData Data);
        public delegate void ShowIndicatorOrder();
        #endregion
    }
}
