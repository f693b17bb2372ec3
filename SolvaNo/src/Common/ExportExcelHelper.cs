/*
 * Turns a list of ExcelOutputData entries into table and image payloads and passes both, with the
 * save path, to the export service reached through ClientCallBack. Each entry gives one table
 * anchored at cell origin Point(0,0). Each entry with a chart image also gives a thumbnail scaled
 * to its ImageSize and placed at its ImageLocation. Null or empty input makes both lists null.
 */
using System;
using System.Collections.Generic;
using SolvaNo.Data.Excel;
using System.Drawing;
using DraviNix;

namespace SolvaNo.Common {
    /// <summary>
    /// 数据库表到Excel提供器
    /// </summary>
    public class ExportExcelHelper {

        //单例模式
        public static ExportExcelHelper Instance = new ExportExcelHelper();
        /// <summary>
        /// 私有构造函数
        /// </summary>
        private ExportExcelHelper() { }

        private List<DataTableData> GetTables(List<ExcelOutputData> list) {
            if(list == null || list.Count == 0) {
                return null;
            }
            List<DataTableData> resultList = new List<DataTableData>();
            foreach(ExcelOutputData outputData in list) {
                DataTableData tableData = new DataTableData(outputData.Data, new System.Drawing.Point(0, 0));
                resultList.Add(tableData);
            }
            return resultList;
        }

        private List<ImageData> GetImages(List<ExcelOutputData> list) {
            if(list == null || list.Count == 0) {
                return null;
            }
            List<ImageData> resultList = new List<ImageData>();
            // i advances for every entry, including those without a chart, so each image carries
            // its entry's position in the list: entries [no chart, chart] give one ImageData with
            // 1.
            int i = 0;
            foreach(ExcelOutputData outputData in list) {
                if(outputData.ChartImage != null) {
                    Image image = outputData.ChartImage.GetThumbnailImage(outputData.ImageSize.Width, outputData.ImageSize.Height, null, System.IntPtr.Zero);
                    ImageData imageData = new ImageData(image, i, outputData.ImageLocation);
                    resultList.Add(imageData);
                }
                i++;
            }   
            return resultList;
        }

        public void ExportToExcel(List<ExcelOutputData> list, string saveFilePath) {
            List<DataTableData> resultListTable = GetTables(list);
            List<ImageData> resultListImage = GetImages(list);
            // Null lists from empty input go to the service unchanged.
            ClientCallBack.GetInstance().ExportService.ExportDataTableToExcel(resultListTable, resultListImage, saveFilePath);
        }
    }
}
