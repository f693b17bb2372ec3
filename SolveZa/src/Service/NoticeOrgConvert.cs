/*
 * Turns info records into numbered display rows for notices. ConvertToShow keeps only records
 * whose InfoType is LatestNotice or has the raw value -2 and numbers them from 1 in input order.
 * For each, it copies the code and title and turns the packed publish date and time into text.
 */
using System.Collections.Generic;
using LorreNor;
namespace SolveZa.Service
{
    public class NoticOrgStruct
    {
        private string _order;        
         public string Order
         {
             get { return _order; }
             set { _order = value; }
         }
        private string _date;
        public string date
        {
            get { return _date; }
            set { _date = value; }
        }
        private string _id;
        public string id
        {
            get { return _id; }
            set { _id = value; }
        }
        private string _title;
        public string title
        {
            get { return _title; }
            set { _title = value; }
        }
    }
    public class NoticeOrgConvert
    {
        public static List<NoticOrgStruct> ConvertToShow(List<OneInfoMineOrgDataRec> datas)
        {
            // Null or empty input gives null rather than an empty list; input with no matching
            // records gives an empty list.
            if (datas == null || datas.Count == 0)
            {
                return null;
            }
            List<NoticOrgStruct> reports = new List<NoticOrgStruct>();
            int i = 1;
            // j runs from 1 and every access uses j - 1. i counts only the kept rows, so Order has
            // no gaps when records are skipped.
            for (int j = 1; j <= datas.Count; j++)
            {
                if (datas[j - 1].InfoType == InfoMineOrg.LatestNotice || (int)datas[j - 1].InfoType == -2)
                {
                    NoticOrgStruct tempReport = new NoticOrgStruct();
                    tempReport.Order = i.ToString();
                    // PublishDate is read as yyyymmdd and PublishTime as hhmmss by division and
                    // remainder, with month, day and each time part zero-padded; a time of 93005
                    // becomes 09:30:05. The year is not padded.
                    tempReport.date = (datas[j - 1].PublishDate / 10000).ToString() + "-" + (datas[j - 1].PublishDate % 10000 / 100).ToString("D2") + "-" + (datas[j - 1].PublishDate % 10000 % 100).ToString("D2") + " " + (datas[j - 1].PublishTime / 10000).ToString("D2") + ":" + (datas[j - 1].PublishTime % 10000 / 100).ToString("D2") + ":" + (datas[j - 1].PublishTime % 10000 % 100).ToString("D2");
                    tempReport.id = datas[j - 1].InfoCode;
                    tempReport.title = datas[j - 1].Title;
                    reports.Add(tempReport);
                    i++;
                }                               
            }
            return reports;       
        }
    }
}
