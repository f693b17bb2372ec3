/*
 * Tears down the analysis control. It releases each designer-built grid, column, check box, bar
 * item, repository editor and panel held in its fields, then the components container. It then
 * closes the progress indicators recorded in requests, signals the counting thread to stop, and
 * finally hands off to the UserControl base. The field teardown runs inside one try block whose
 * failure is logged and not rethrown, so the later steps still run.
 */
using System;
using CyriTo;
using LanraVel;
using QuateMex.DataService;

namespace PelveNor.BaseControl
{
    public partial class AnalysisMainControl : System.Windows.Forms.UserControl, IndexDataCallBack
    {
        /// <summary>
        /// Runs both for an explicit Dispose call (disposing true) and on the finalizer path
        /// (disposing false). Only the components container depends on the flag; every other step
        /// runs in both cases.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // A throw from any single Dispose call jumps straight to the catch, so every field
            // after it in this sequence stays undisposed and non-null. For example, if gvStockPool
            // throws, SECURITYCODE through panel1 are all skipped.
            try
            {
                // Each block follows the same pattern: check for null, dispose, then null the
                // field. A second call to Dispose therefore finds the field null and skips it
                // instead of disposing it twice.
                if (tbPanel != null)
                {
                    tbPanel.Dispose();
                    tbPanel = null;
                }
                if (gcStockPool != null)
                {
                    gcStockPool.Dispose();
                    gcStockPool = null;
                }
                if (chkItems != null)
                {
                    chkItems.Dispose();
                    chkItems = null;
                }
                if (gvStockPool != null)
                {
                    gvStockPool.Dispose();
                    gvStockPool = null;
                }
                if (SECURITYCODE != null)
                {
                    SECURITYCODE.Dispose();
                    SECURITYCODE = null;
                }
                if (SECURITYSHORTNAME != null)
                {
                    SECURITYSHORTNAME.Dispose();
                    SECURITYSHORTNAME = null;
                }
                if (ISCHECKED != null)
                {
                    ISCHECKED.Dispose();
                    ISCHECKED = null;
                }
                if (gcGridCount != null)
                {
                    gcGridCount.Dispose();
                    gcGridCount = null;
                }
                if (gvGridCount != null)
                {
                    gvGridCount.Dispose();
                    gvGridCount = null;
                }
                if (CaptionColumn != null)
                {
                    CaptionColumn.Dispose();
                    CaptionColumn = null;
                }
                if (pcCheckedList != null)
                {
                    pcCheckedList.Dispose();
                    pcCheckedList = null;
                }
                if (pcZQPJ != null)
                {
                    pcZQPJ.Dispose();
                    pcZQPJ = null;
                }
                if (cbbEditBox != null)
                {
                    cbbEditBox.Dispose();
                    cbbEditBox = null;
                }
                if (labelControl1 != null)
                {
                    labelControl1.Dispose();
                    labelControl1 = null;
                }
                if (chkJQPJ != null)
                {
                    chkJQPJ.Dispose();
                    chkJQPJ = null;
                }
                if (chkZTFC != null)
                {
                    chkZTFC.Dispose();
                    chkZTFC = null;
                }
                if (chkFC != null)
                {
                    chkFC.Dispose();
                    chkFC = null;
                }
                if (chkZWS != null)
                {
                    chkZWS.Dispose();
                    chkZWS = null;
                }
                if (chkZD != null)
                {
                    chkZD.Dispose();
                    chkZD = null;
                }
                if (chkJS != null)
                {
                    chkJS.Dispose();
                    chkJS = null;
                }
                if (chkZX != null)
                {
                    chkZX.Dispose();
                    chkZX = null;
                }
                if (chkZTBZC != null)
                {
                    chkZTBZC.Dispose();
                    chkZTBZC = null;
                }
                if (chkSSPJ != null)
                {
                    chkSSPJ.Dispose();
                    chkSSPJ = null;
                }
                if (chkBZC != null)
                {
                    chkBZC.Dispose();
                    chkBZC = null;
                }
                if (chkQH != null)
                {
                    chkQH.Dispose();
                    chkQH = null;
                }
                if (barCheckItem11 != null)
                {
                    barCheckItem11.Dispose();
                    barCheckItem11 = null;
                }
                if (barButtonItem31 != null)
                {
                    barButtonItem31.Dispose();
                    barButtonItem31 = null;
                }
                if (btnDeleteIndex1 != null)
                {
                    btnDeleteIndex1.Dispose();
                    btnDeleteIndex1 = null;
                }
                if (btnClearIndexes1 != null)
                {
                    btnClearIndexes1.Dispose();
                    btnClearIndexes1 = null;
                }
                // barManager1 is released before bar1 and the bar items listed after it. Each
                // later block still checks its own field for null before calling Dispose.
                if (barManager1 != null)
                {
                    barManager1.Dispose();
                    barManager1 = null;
                }
                if (bar1 != null)
                {
                    bar1.Dispose();
                    bar1 = null;
                }
                if (btnFetchData != null)
                {
                    btnFetchData.Dispose();
                    btnFetchData = null;
                }
                if (btnCreateNewSheet != null)
                {
                    btnCreateNewSheet.Dispose();
                    btnCreateNewSheet = null;
                }
                if (repositoryItemImageEdit1 != null)
                {
                    repositoryItemImageEdit1.Dispose();
                    repositoryItemImageEdit1 = null;
                }
                if (repositoryItemPictureEdit1 != null)
                {
                    repositoryItemPictureEdit1.Dispose();
                    repositoryItemPictureEdit1 = null;
                }
                if (btnShowData != null)
                {
                    btnShowData.Dispose();
                    btnShowData = null;
                }
                if (repositoryItemTextEdit1 != null)
                {
                    repositoryItemTextEdit1.Dispose();
                    repositoryItemTextEdit1 = null;
                }
                if (btnSave != null)
                {
                    btnSave.Dispose();
                    btnSave = null;
                }
                if (btnShowPara != null)
                {
                    btnShowPara.Dispose();
                    btnShowPara = null;
                }
                if (btnModifyPara != null)
                {
                    btnModifyPara.Dispose();
                    btnModifyPara = null;
                }
                if (btnDelIndicator != null)
                {
                    btnDelIndicator.Dispose();
                    btnDelIndicator = null;
                }
                if (btnClearIndicator != null)
                {
                    btnClearIndicator.Dispose();
                    btnClearIndicator = null;
                }
                if (btnDelRemark != null)
                {
                    btnDelRemark.Dispose();
                    btnDelRemark = null;
                }
                if (barButtonItem14 != null)
                {
                    barButtonItem14.Dispose();
                    barButtonItem14 = null;
                }
                if (barButtonItem15 != null)
                {
                    barButtonItem15.Dispose();
                    barButtonItem15 = null;
                }
                if (barButtonItem16 != null)
                {
                    barButtonItem16.Dispose();
                    barButtonItem16 = null;
                }
                if (btnUseDefaultParam != null)
                {
                    btnUseDefaultParam.Dispose();
                    btnUseDefaultParam = null;
                }
                if (btnExportExcel != null)
                {
                    btnExportExcel.Dispose();
                    btnExportExcel = null;
                }
                if (btnIndexManager != null)
                {
                    btnIndexManager.Dispose();
                    btnIndexManager = null;
                }
                if (btnPalDownFilter != null)
                {
                    btnPalDownFilter.Dispose();
                    btnPalDownFilter = null;
                }
                if (btnPalUpFilter != null)
                {
                    btnPalUpFilter.Dispose();
                    btnPalUpFilter = null;
                }
                if (btnPalUnSelectAll != null)
                {
                    btnPalUnSelectAll.Dispose();
                    btnPalUnSelectAll = null;
                }
                if (btnPalSelectAll != null)
                {
                    btnPalSelectAll.Dispose();
                    btnPalSelectAll = null;
                }
                // panel1 is released last, so it is skipped whenever any earlier Dispose call in
                // the block throws.
                if (panel1 != null)
                {
                    panel1.Dispose();
                    panel1 = null;
                }
            }
            catch (Exception ex)
            {
                // The message and stack trace are joined with a newline under a fixed title and
                // written to the runtime log scope. The exception is swallowed, so components, the
                // progress indicators, the thread flag and the base class are still handled.
                LanraVel.LogWriter.Write("数据浏览器：dispose--", ex.Message + Environment.NewLine + ex.StackTrace, LogScope.Runtime);
            }

            // The components container is touched only when disposing is true, because on the
            // finalizer path the objects it holds may already have been finalized.
            if (disposing)
            {
                if (components != null)
                {
                    // components is disposed but not set to null, so a repeated call disposes it
                    // again.
                    components.Dispose();
                }
            }
            // Holding the lock on requests while enumerating keeps this loop from running
            // alongside any code that also locks requests before adding or removing entries. A
            // change to the collection during the foreach would make the enumeration throw.
            lock (requests)
            {
                foreach (int id in requests.Values)
                {
                    // Each value in requests is an int id handed to TaskHelper.CloseProgress; the
                    // keys are not used. requests is left uncleared, so a second Dispose passes
                    // the same ids again.
                    TaskHelper.CloseProgress(id);
                }
            }

            // The flag is cleared only when countThread exists. The method neither joins nor waits
            // for the thread, so it may still be running when base.Dispose executes.
            if (countThread != null)
            {
                threadIsRunning = false;
            }

            // base.Dispose comes last, so the UserControl releases its own handle and child
            // controls only after the fields, components, progress indicators and thread flag
            // above have been dealt with.
            base.Dispose(disposing);
        }
    }
}
