/*
 * Releases the resources held by the MacroIndustryView control when it is disposed. The override
 * walks its fields in a fixed order. First it empties the selection arrays and lookup collections,
 * setting some to null, and disposes the time-setting result, chart, date column and tree
 * container. Then it disposes the designer-created bars, grids, columns, buttons, context menus
 * and their items, tab pages, repository editors, panels and splitters one at a time. Last it
 * detaches the search callback and the LoadIn handler, releases the components container and hands
 * over to base.Dispose, all inside one try block whose catch only logs.
 */
using System;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using CyriTo;
using TorroVan;
using LanraVel;
using LanraVel.Data;
using EmGraph;
using ZalroVo.Model;
using ZalroVo.Model.Entity;
using ZalroVo.Utility;
using DorsaTec;

namespace ZalroVo
{
    /// <summary>
    /// 数据整理主界面，整理对象信息目录+表格（指标、数据、分析图）
    /// 此控件包含数据加载、展示(搜索树、搜索表格表格显示)，数据编辑，数据计算
    /// </summary>
    public partial class MacroIndustryView : ControlBase, ILocateToWantedNode
    {
        /// <summary>
        /// Only the components container depends on the disposing flag. Every other release below
        /// runs for both true and false. Each field gets its own null check before use, so a field
        /// that was never assigned is skipped and does not throw a NullReferenceException that
        /// would end the sequence early.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Every step, including base.Dispose, is inside this try. An exception from any call
            // ends the sequence at that point, and the steps after it do not run. The catch writes
            // the exception through Logger.Write and does not rethrow, so the caller of Dispose
            // sees no failure.
            try
            {
                #region dispose

                // The data-side state is emptied before any control is disposed. Arrays are
                // cleared with Array.Clear, and collections with their own Clear method.
                if (_selectNodesInfo != null)
                {
                    // Array.Clear from index 0 over the full Length sets every slot to its default
                    // value and keeps the array size. For example, an array of four references
                    // ends with four nulls and Length still 4.
                    Array.Clear(_selectNodesInfo, 0, _selectNodesInfo.Length);
                    // Once the field is null, the check above is false on any later call to
                    // Dispose, so this block runs at most once per instance.
                    _selectNodesInfo = null;
                }

                // _selectRows follows the same clear-then-null sequence as _selectNodesInfo. Its
                // slots are reset with Array.Clear and the reference is dropped.
                if (_selectRows != null)
                {
                    Array.Clear(_selectRows, 0, _selectRows.Length);
                    _selectRows = null;
                }

                // Clear empties the collection object itself before the field lets go of it. Any
                // other reference to the same instance would also see it empty.
                if (_originalCellValue != null)
                {
                    _originalCellValue.Clear();
                    _originalCellValue = null;
                }

                // _oriValueDateList is emptied and then its field is set to null. A second Dispose
                // call therefore skips it.
                if (_oriValueDateList != null)
                {
                    _oriValueDateList.Clear();
                    _oriValueDateList = null;
                }

                // _dicTreeZoneMap is cleared and nulled the same way. After this, the field no
                // longer holds any tree-to-zone entries or a reference to the map.
                if (_dicTreeZoneMap != null)
                {
                    _dicTreeZoneMap.Clear();
                    _dicTreeZoneMap = null;
                }

                // NumDataFormats is cleared but not set to null. The array object stays with its
                // length unchanged and every element at its default. The null check stays true, so
                // a repeated Dispose clears it again without error.
                if (NumDataFormats != null)
                {
                    Array.Clear(NumDataFormats, 0, NumDataFormats.Length);
                }

                // _timeSettingResult is disposed, but the field still refers to the disposed
                // object. A repeated Dispose call passes this check and calls Dispose on it again.
                if (_timeSettingResult != null)
                {
                    _timeSettingResult.Dispose();
                }

                // The chart control is disposed here, ahead of the designer controls further down.
                // The field keeps its reference afterwards.
                if (_chartControl != null)
                {
                    _chartControl.Dispose();
                }

                // _dateCol is disposed and not nulled, like _chartControl. The column object stays
                // reachable through this field.
                if (_dateCol != null)
                {
                    _dateCol.Dispose();
                }

                // The indicator grid's data source is emptied with Clear but is neither disposed
                // nor set to null. The object stays attached to this field with no items.
                if (_indicatorGridDataSource != null)
                {
                    _indicatorGridDataSource.Clear();
                }

                // The value grid's data source is treated like the indicator data source: emptied
                // and kept.
                if (_valueGridDataSource != null)
                {
                    _valueGridDataSource.Clear();
                }

                // Array.Clear over Length reaches every element whatever the array's rank. For
                // example, a 3 by 4 array has Length 12, and all 12 cells are reset while the
                // array itself stays referenced.
                if (_excelValues != null)
                {
                    Array.Clear(_excelValues, 0, _excelValues.Length);
                }

                // The current tree container is disposed and then the field is set to null. Later
                // checks in this class that test _currTreeContainer against null will then see it
                // as absent.
                if (_currTreeContainer != null)
                {
                    _currTreeContainer.Dispose();
                    _currTreeContainer = null;
                }

                // MacroIndicatorValueList and newAddedTemplates are emptied with Clear only. Both
                // fields keep their now-empty collections.
                if (MacroIndicatorValueList != null)
                {
                    MacroIndicatorValueList.Clear();
                }

                if (newAddedTemplates != null)
                {
                    newAddedTemplates.Clear();
                }

                // From here on, each designer-created control or component is disposed in its own
                // guarded block. The four bar dock controls are disposed before barManager1 below.
                if (barDockControlTop != null)
                {
                    barDockControlTop.Dispose();
                }

                if (barDockControlBottom != null)
                {
                    barDockControlBottom.Dispose();
                }

                if (barDockControlLeft != null)
                {
                    barDockControlLeft.Dispose();
                }

                if (barDockControlRight != null)
                {
                    barDockControlRight.Dispose();
                }

                // The indicator grid control is disposed before its view gvIndicators. The value
                // grid pair below, gcIndicatorsValues and gvIndicatorsValues, follows the same
                // order.
                if (gcIndicators != null)
                {
                    gcIndicators.Dispose();
                }

                if (gvIndicators != null)
                {
                    gvIndicators.Dispose();
                }

                // barManager1 is disposed after the dock controls and before
                // standaloneBarDockControl1, barMenu and the bar buttons that follow.
                if (barManager1 != null)
                {
                    barManager1.Dispose();
                }

                if (standaloneBarDockControl1 != null)
                {
                    standaloneBarDockControl1.Dispose();
                }

                if (barMenu != null)
                {
                    barMenu.Dispose();
                }

                if (btnGetIndicatorsValue != null)
                {
                    btnGetIndicatorsValue.Dispose();
                }

                if (btnHelperDoc != null)
                {
                    btnHelperDoc.Dispose();
                }

                if (btnExportData != null)
                {
                    btnExportData.Dispose();
                }

                if (gridColumn1 != null)
                {
                    gridColumn1.Dispose();
                }

                if (gcIndicatorsValues != null)
                {
                    gcIndicatorsValues.Dispose();
                }

                if (gvIndicatorsValues != null)
                {
                    gvIndicatorsValues.Dispose();
                }

                // The numbered bar buttons are disposed in the order written, not in numeric
                // order: 14 comes before 11, 12 and 13.
                if (barButtonItem4 != null)
                {
                    barButtonItem4.Dispose();
                }

                if (barButtonItem5 != null)
                {
                    barButtonItem5.Dispose();
                }

                if (barButtonItem6 != null)
                {
                    barButtonItem6.Dispose();
                }

                if (barButtonItem7 != null)
                {
                    barButtonItem7.Dispose();
                }

                if (barButtonItem8 != null)
                {
                    barButtonItem8.Dispose();
                }

                if (barButtonItem9 != null)
                {
                    barButtonItem9.Dispose();
                }

                if (barButtonItem10 != null)
                {
                    barButtonItem10.Dispose();
                }

                if (barButtonItem14 != null)
                {
                    barButtonItem14.Dispose();
                }

                if (barButtonItem11 != null)
                {
                    barButtonItem11.Dispose();
                }

                if (barButtonItem12 != null)
                {
                    barButtonItem12.Dispose();
                }

                if (barButtonItem13 != null)
                {
                    barButtonItem13.Dispose();
                }

                // The point context menu cMenuPoint is disposed first, and then each of its menu
                // items and separators in a separate guarded call.
                if (cMenuPoint != null)
                {
                    cMenuPoint.Dispose();
                }

                if (ToolStripMenuItemGetValue != null)
                {
                    ToolStripMenuItemGetValue.Dispose();
                }

                if (toolStripSeparator1 != null)
                {
                    toolStripSeparator1.Dispose();
                }

                if (ToolStripMenuItemDelPoint != null)
                {
                    ToolStripMenuItemDelPoint.Dispose();
                }

                if (ToolStripMenuItemAddNewRow != null)
                {
                    ToolStripMenuItemAddNewRow.Dispose();
                }

                if (ToolStripMenuItemSelAllRow != null)
                {
                    ToolStripMenuItemSelAllRow.Dispose();
                }

                if (toolStripSeparator2 != null)
                {
                    toolStripSeparator2.Dispose();
                }

                if (ToolStripMenuItemOpenMod != null)
                {
                    ToolStripMenuItemOpenMod.Dispose();
                }

                if (ToolStripMenuItemSavMod != null)
                {
                    ToolStripMenuItemSavMod.Dispose();
                }

                if (ToolStripMenuItemAddToCustom != null)
                {
                    ToolStripMenuItemAddToCustom.Dispose();
                }

                if (toolStripSeparator3 != null)
                {
                    toolStripSeparator3.Dispose();
                }

                if (ToolStripMenuItemEditName != null)
                {
                    ToolStripMenuItemEditName.Dispose();
                }

                if (ToolStripMenuItemEditDW != null)
                {
                    ToolStripMenuItemEditDW.Dispose();
                }

                if (ToolStripMenuItemAddRead != null)
                {
                    ToolStripMenuItemAddRead.Dispose();
                }

                // The tab control is disposed before its two tab pages, xtraTabPage4 and
                // xtraTabPage5, each of which has its own call.
                if (xtraTabControl2 != null)
                {
                    xtraTabControl2.Dispose();
                }

                if (xtraTabPage4 != null)
                {
                    xtraTabPage4.Dispose();
                }

                if (xtraTabPage5 != null)
                {
                    xtraTabPage5.Dispose();
                }

                // repositoryItemTextEdit1 is a DevExpress repository editor component. It gets its
                // own Dispose call like the visible controls.
                if (repositoryItemTextEdit1 != null)
                {
                    repositoryItemTextEdit1.Dispose();
                }

                if (tsAddPoint != null)
                {
                    tsAddPoint.Dispose();
                }

                // The tree context menu cMenuTree and its clear-all item come next. They are
                // followed by cMenuDelMod and its item.
                if (cMenuTree != null)
                {
                    cMenuTree.Dispose();
                }

                if (toolStripMenuItemClearAll != null)
                {
                    toolStripMenuItemClearAll.Dispose();
                }

                if (cMenuDelMod != null)
                {
                    cMenuDelMod.Dispose();
                }

                if (toolStripMenuItem1 != null)
                {
                    toolStripMenuItem1.Dispose();
                }

                if (gridColumn2 != null)
                {
                    gridColumn2.Dispose();
                }

                // Panels, splitters, grid columns and the time button are disposed in this run.
                // Each keeps its field reference after the call.
                if (pcRightMid != null)
                {
                    pcRightMid.Dispose();
                }

                if (pcRightButtom != null)
                {
                    pcRightButtom.Dispose();
                }

                if (splitterControl2 != null)
                {
                    splitterControl2.Dispose();
                }

                if (gridColumn3 != null)
                {
                    gridColumn3.Dispose();
                }

                if (btnSetTime != null)
                {
                    btnSetTime.Dispose();
                }

                if (pcRightmiddlebottom != null)
                {
                    pcRightmiddlebottom.Dispose();
                }

                if (lblIndicatorInfo != null)
                {
                    lblIndicatorInfo.Dispose();
                }

                if (gridColumn4 != null)
                {
                    gridColumn4.Dispose();
                }

                if (gridColumn5 != null)
                {
                    gridColumn5.Dispose();
                }

                if (gridColumn6 != null)
                {
                    gridColumn6.Dispose();
                }

                if (gridColumn7 != null)
                {
                    gridColumn7.Dispose();
                }

                if (gridColumn8 != null)
                {
                    gridColumn8.Dispose();
                }

                if (gridColumn9 != null)
                {
                    gridColumn9.Dispose();
                }

                if (gridColumn10 != null)
                {
                    gridColumn10.Dispose();
                }

                // These are the bar items for templates and row editing, followed by the items for
                // calculation and data handling. All of them are released one by one down to
                // btnDataLocate.
                if (bt_SavMod != null)
                {
                    bt_SavMod.Dispose();
                }

                if (bt_Modiy != null)
                {
                    bt_Modiy.Dispose();
                }

                if (btnIndicataor != null)
                {
                    btnIndicataor.Dispose();
                }

                if (btnData != null)
                {
                    btnData.Dispose();
                }

                if (barOpenTemplateItem != null)
                {
                    barOpenTemplateItem.Dispose();
                }

                if (saveNewTemplateItem != null)
                {
                    saveNewTemplateItem.Dispose();
                }

                if (btnAddNewRow != null)
                {
                    btnAddNewRow.Dispose();
                }

                if (btnDel != null)
                {
                    btnDel.Dispose();
                }

                if (btnRename != null)
                {
                    btnRename.Dispose();
                }

                if (btnEditUnit != null)
                {
                    btnEditUnit.Dispose();
                }

                if (btnEditFormular != null)
                {
                    btnEditFormular.Dispose();
                }

                if (btnChangeFrequency != null)
                {
                    btnChangeFrequency.Dispose();
                }

                if (btnCalculChanges != null)
                {
                    btnCalculChanges.Dispose();
                }

                if (btnSum != null)
                {
                    btnSum.Dispose();
                }

                if (btnAverage != null)
                {
                    btnAverage.Dispose();
                }

                if (btnIndex != null)
                {
                    btnIndex.Dispose();
                }

                if (btnMathMehod != null)
                {
                    btnMathMehod.Dispose();
                }

                if (btnColumnAdjust != null)
                {
                    btnColumnAdjust.Dispose();
                }

                if (btnPostpone != null)
                {
                    btnPostpone.Dispose();
                }

                if (btnMakeupZone != null)
                {
                    btnMakeupZone.Dispose();
                }

                if (btnReplace != null)
                {
                    btnReplace.Dispose();
                }

                if (btnCutByTime != null)
                {
                    btnCutByTime.Dispose();
                }

                if (barButtonItem33 != null)
                {
                    barButtonItem33.Dispose();
                }

                if (btnIndicarosMerge != null)
                {
                    btnIndicarosMerge.Dispose();
                }

                if (btnRound != null)
                {
                    btnRound.Dispose();
                }

                if (btnZoneSum != null)
                {
                    btnZoneSum.Dispose();
                }

                if (btnStandard != null)
                {
                    btnStandard.Dispose();
                }

                if (btnIndicatorCalculate != null)
                {
                    btnIndicatorCalculate.Dispose();
                }

                if (btnCalcaulateWithIndicator != null)
                {
                    btnCalcaulateWithIndicator.Dispose();
                }

                if (btnCalculateWithConst != null)
                {
                    btnCalculateWithConst.Dispose();
                }

                if (btnMutiIndicatorCalculte != null)
                {
                    btnMutiIndicatorCalculte.Dispose();
                }

                if (btnIndicatorCopy != null)
                {
                    btnIndicatorCopy.Dispose();
                }

                if (btnDataRotate != null)
                {
                    btnDataRotate.Dispose();
                }

                if (btnDataEmptyRow != null)
                {
                    btnDataEmptyRow.Dispose();
                }

                if (btnDataFomat != null)
                {
                    btnDataFomat.Dispose();
                }

                if (btnDataStats != null)
                {
                    btnDataStats.Dispose();
                }

                if (btnDataEditCell != null)
                {
                    btnDataEditCell.Dispose();
                }

                if (btnDataNewObserver != null)
                {
                    btnDataNewObserver.Dispose();
                }

                if (btnDataDeleteCell != null)
                {
                    btnDataDeleteCell.Dispose();
                }

                if (btnDataRevert != null)
                {
                    btnDataRevert.Dispose();
                }

                if (btnDataLocate != null)
                {
                    btnDataLocate.Dispose();
                }

                // The second repository text editor is disposed. It is followed by the larger
                // context menu group, whose items and separators are each disposed in turn.
                if (repositoryItemTextEdit2 != null)
                {
                    repositoryItemTextEdit2.Dispose();
                }

                if (ToolStripMenuItemEditFormular != null)
                {
                    ToolStripMenuItemEditFormular.Dispose();
                }

                if (toolStripMenuItem2 != null)
                {
                    toolStripMenuItem2.Dispose();
                }

                if (ToolStripMenuItemFrequence != null)
                {
                    ToolStripMenuItemFrequence.Dispose();
                }

                if (ToolStripMenuItemComputVariance != null)
                {
                    ToolStripMenuItemComputVariance.Dispose();
                }

                if (ToolStripMenuItemSum != null)
                {
                    ToolStripMenuItemSum.Dispose();
                }

                if (ToolStripMenuItemModifyYun != null)
                {
                    ToolStripMenuItemModifyYun.Dispose();
                }

                if (ToolStripMenuItemIndex != null)
                {
                    ToolStripMenuItemIndex.Dispose();
                }

                if (ToolStripMenuItemMathFunction != null)
                {
                    ToolStripMenuItemMathFunction.Dispose();
                }

                if (ToolStripMenuItemColumnAdjust != null)
                {
                    ToolStripMenuItemColumnAdjust.Dispose();
                }

                if (ToolStripMenuItemAfterPosition != null)
                {
                    ToolStripMenuItemAfterPosition.Dispose();
                }

                if (ToolStripMenuItemReplace != null)
                {
                    ToolStripMenuItemReplace.Dispose();
                }

                if (ToolStripMenuItemSupplementPeriod != null)
                {
                    ToolStripMenuItemSupplementPeriod.Dispose();
                }

                if (ToolStripMenuItemSubstractSample != null)
                {
                    ToolStripMenuItemSubstractSample.Dispose();
                }

                if (ToolStripMenuItemIndicatorMerge != null)
                {
                    ToolStripMenuItemIndicatorMerge.Dispose();
                }

                if (ToolStripMenuItemRound != null)
                {
                    ToolStripMenuItemRound.Dispose();
                }

                if (ToolStripMenuItemPeriodSum != null)
                {
                    ToolStripMenuItemPeriodSum.Dispose();
                }

                if (ToolStripMenuItemStandard != null)
                {
                    ToolStripMenuItemStandard.Dispose();
                }

                if (ToolStripMenuItem != null)
                {
                    ToolStripMenuItem.Dispose();
                }

                if (ToolStripMenuItemIndicatorBetweenCompute != null)
                {
                    ToolStripMenuItemIndicatorBetweenCompute.Dispose();
                }

                if (ToolStripMenuItemIndicatorConst != null)
                {
                    ToolStripMenuItemIndicatorConst.Dispose();
                }

                if (ToolStripMenuItemMultiIndicator != null)
                {
                    ToolStripMenuItemMultiIndicator.Dispose();
                }

                if (ToolStripMenuItemIndicatorCopy != null)
                {
                    ToolStripMenuItemIndicatorCopy.Dispose();
                }

                if (ToolStripMenuItemDisplayEmpty != null)
                {
                    ToolStripMenuItemDisplayEmpty.Dispose();
                }

                if (toolStripMenuItem3 != null)
                {
                    toolStripMenuItem3.Dispose();
                }

                if (ToolStripMenuItemSetDate != null)
                {
                    ToolStripMenuItemSetDate.Dispose();
                }

                if (ToolStripMenuItemDateFormat != null)
                {
                    ToolStripMenuItemDateFormat.Dispose();
                }

                if (toolStripMenuItem4 != null)
                {
                    toolStripMenuItem4.Dispose();
                }

                if (ToolStripMenuItemColumnWidth != null)
                {
                    ToolStripMenuItemColumnWidth.Dispose();
                }

                if (ToolStripMenuItemDataFormat != null)
                {
                    ToolStripMenuItemDataFormat.Dispose();
                }

                if (ToolStripMenuItemDataStatitus != null)
                {
                    ToolStripMenuItemDataStatitus.Dispose();
                }

                if (toolStripMenuItem5 != null)
                {
                    toolStripMenuItem5.Dispose();
                }

                if (ToolStripMenuItemWatchPicture != null)
                {
                    ToolStripMenuItemWatchPicture.Dispose();
                }

                if (ToolStripMenuItemExport != null)
                {
                    ToolStripMenuItemExport.Dispose();
                }

                if (ToolStripMenuItemCopySelected != null)
                {
                    ToolStripMenuItemCopySelected.Dispose();
                }

                if (ToolStripMenuItemAddWatchPoint != null)
                {
                    ToolStripMenuItemAddWatchPoint.Dispose();
                }

                if (ToolStripMenuItemEditCell != null)
                {
                    ToolStripMenuItemEditCell.Dispose();
                }

                if (ToolStripMenuItemDeleteCell != null)
                {
                    ToolStripMenuItemDeleteCell.Dispose();
                }

                if (ToolStripMenuItemDataRestore != null)
                {
                    ToolStripMenuItemDataRestore.Dispose();
                }

                if (toolStripSeparator != null)
                {
                    toolStripSeparator.Dispose();
                }

                if (ToolStripMenuItemDeleteColumn != null)
                {
                    ToolStripMenuItemDeleteColumn.Dispose();
                }

                // indicatorValuesItemTextEdit is another repository editor. It is released between
                // the remaining menu items.
                if (indicatorValuesItemTextEdit != null)
                {
                    indicatorValuesItemTextEdit.Dispose();
                }

                if (ToolStripMenuDataLocateItem != null)
                {
                    ToolStripMenuDataLocateItem.Dispose();
                }

                if (toolStripSeparator5 != null)
                {
                    toolStripSeparator5.Dispose();
                }

                // canCloseLabel, the remaining bar sub and list items, the two panels and
                // splitterControl1 are the last plain Dispose calls before the search box.
                if (canCloseLabel != null)
                {
                    canCloseLabel.Dispose();
                }

                if (barSubItem2 != null)
                {
                    barSubItem2.Dispose();
                }

                if (barListItem2 != null)
                {
                    barListItem2.Dispose();
                }

                if (barToolbarsListItem1 != null)
                {
                    barToolbarsListItem1.Dispose();
                }

                if (panel1 != null)
                {
                    panel1.Dispose();
                }

                if (panel2 != null)
                {
                    panel2.Dispose();
                }

                if (splitterControl1 != null)
                {
                    splitterControl1.Dispose();
                }

                // searchTextBox is the only control whose teardown has two steps. The registered
                // callback is removed first, then the control is disposed.
                if (searchTextBox != null)
                {
                    // The unregister call runs while searchTextBox is still undisposed and is
                    // passed the same OnSearchCallBack method group used for this view.
                    searchTextBox.UnRegisterSearchCallBack(OnSearchCallBack);
                    searchTextBox.Dispose();
                }

                #endregion

                // Removing a delegate matches by target and method, so this new EventHandler
                // instance removes an equal handler added earlier. If no such handler is attached,
                // the removal does nothing and does not throw.
                this.LoadIn -= new EventHandler(MacroIndustryView_LoadIn);

                // components is the designer's container. It is the one resource released only
                // when disposing is true.
                if (disposing && (components != null))
                {
                    components.Dispose();
                }

                // base.Dispose runs last, after all of this class's own fields have been released,
                // so ControlBase's teardown follows the view's own.
                base.Dispose(disposing);
            }
            catch (Exception ex)
            {
                // This records the exception that stopped the sequence. The method then returns
                // normally, leaving every later field in whatever state it had.
                Logger.Write(ex);
            }
        }
    }
}
