/*
 * Declares, within the partial QuoteSequence control, delegate signatures for loading form data,
 * exporting tables or output data to Excel, showing the export result, refreshing a progress bar
 * and requesting data, plus one static list of strings.
 */
using System.Collections.Generic;
using System.Data;
using BraraTo.Data;
using BraraTo.Data.Excel;
using CyriTo;

namespace BraraTo.Componet
{
    public partial class QuoteSequence : ControlBase
    {
        private delegate void LoadFormDataDelegate();
        private delegate void ExportDataViewToExcelDelegate(string saveFilePath, List<ExcelOutputData> lstExcelOutputData, bool isOutofMaxCount);
        private delegate void DisplayExcelResultAndOpenExcelDelegate(bool isSuccess, string displayMessage);
        private delegate void RefreshProcessBarDelegate(bool isStop, string messageTip);
        private delegate void RequestData(SequenceSearchConditionData _sequenceSearchConditionData, List<string> lstQuoteFields, List<string> lstFuncFields);
        #region 表头

        private delegate void DDtExportExcel(DataTable dt, string xmlStr, string nullStr, string filePath);
        /// <summary>
        /// Being static, this single list is shared by every QuoteSequence instance; it starts
        /// empty.
        /// </summary>
        public static List<string> title = new List<string>();
        private delegate void DDtListExportExcel(List<DataTable> listDt, string nullStr, string filePath);
        #endregion
    }
}
