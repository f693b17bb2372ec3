/*
 * Converts two kinds of research-report records into the same numbered display row,
 * ReportOrgStruct, which holds order, formatted date, id, title, org and rating text.
 * ConvertToShow filters general info records down to research reports, while ConvertInfoRateToShow
 * keeps every rating record. Both number rows from 1 in input order, expand packed date and time
 * values into text, and return null for null or empty input.
 */
using System;
using System.Collections.Generic;
using LorreNor;

namespace SolveZa.Service
{
    /// <summary>
    /// Display row in which every member is text; order and effect hold numbers already converted
    /// to strings.
    /// </summary>
    public class ReportOrgStruct
    {
        private string _order;
        public string order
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
        private string _org;
        public string org
        {
            get { return _org; }
            set { _org = value; }
        }
        private string _effect;
        public string effect
        {
            get { return _effect; }
            set { _effect = value; }
        }
    }
    public class ReportOrgConvert
    {
        public static List<ReportOrgStruct> ConvertToShow(List<OneInfoMineOrgDataRec> datas)
        {
            if (datas == null || datas.Count == 0)
            {
                return null;
            }
            List<ReportOrgStruct> reports = new List<ReportOrgStruct>();
            int i = 1;
            for (int j = 1; j <= datas.Count; j++)
            {
                // Kept when InfoType is ResearchReport or has the raw value -3; skipped records
                // use up no number.
                if (datas[j - 1].InfoType == InfoMineOrg.ResearchReport || (int)datas[j - 1].InfoType == -3)
                {
                    ReportOrgStruct report = new ReportOrgStruct();
                    report.order = i.ToString();
                    // Uses the same packing as the notice rows, yyyymmdd and hhmmss, split by
                    // /10000, %10000/100 and %100; a time of 143000 gives 14:30:00.
                    report.date = (datas[j - 1].PublishDate / 10000).ToString() + "-" + (datas[j-1].PublishDate % 10000 / 100).ToString("D2") + "-" + (datas[j - 1].PublishDate % 10000 % 100).ToString("D2") + " " + (datas[j - 1].PublishTime / 10000).ToString("D2") + ":" + (datas[j - 1].PublishTime % 10000 / 100).ToString("D2") + ":" + (datas[j - 1].PublishTime % 10000 % 100).ToString("D2");
                    report.id = datas[j - 1].InfoCode;
                    report.title = datas[j - 1].Title;
                    report.org = datas[j - 1].MediaName;
                    // The Star rating becomes the effect text, just as MediaName becomes the org.
                    report.effect = Convert.ToString(datas[j - 1].Star);
                    reports.Add(report);
                    i++;
                }
            }
            return reports;
        }
        /// <summary>
        /// Unlike ConvertToShow, applies no type filter: every rating item becomes a row numbered
        /// 1..Count, with Date and Time unpacked the same way.
        /// </summary>
        public static List<ReportOrgStruct> ConvertInfoRateToShow(List<OneInfoRateOrgItem> datas)
        {
            if (datas == null || datas.Count == 0)
            {
                return null;
            }
            List<ReportOrgStruct> reports = new List<ReportOrgStruct>();
            int i = 1;
            for (int j = 1; j <= datas.Count; j++)
            {
                ReportOrgStruct report = new ReportOrgStruct();
                report.order = i.ToString();
                report.date = (datas[j - 1].Date / 10000).ToString() + "-" + (datas[j - 1].Date % 10000 / 100).ToString("D2") + "-" + (datas[j - 1].Date % 10000 % 100).ToString("D2") + " " + (datas[j - 1].Time / 10000).ToString("D2") + ":" + (datas[j - 1].Time % 10000 / 100).ToString("D2") + ":" + (datas[j - 1].Time % 10000 % 100).ToString("D2");
                report.id = datas[j - 1].InfoCode;
                report.title = datas[j - 1].Title;
                report.org = datas[j - 1].MediaName;
                report.effect = Convert.ToString(datas[j - 1].Star);
                reports.Add(report);
                i++;
            }
            return reports;
        }
    }
}
