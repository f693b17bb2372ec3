using System;
using System.Collections.Generic;
using System.Data;

namespace LorreLio
{
    /// <summary>
    /// 法律法规搜索条件的保存格式(用于恢复界面)
    /// </summary>
    public class SavedLawsDataClass
    {
        public Dictionary<string, string> SelectedLawsMessageDic { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public string Text { get; set; }
        public string Title { get; set; }
        public bool TitleOrText { get; set; }
    }

    /// <summary>
    /// 资讯(网页)搜索条件的保存格式(用于恢复界面)
    /// </summary>
    public class SavedWebDataClass
    {
        public DataTable SelectedSecurityCodes { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public string Text { get; set; }
        public string Title { get; set; }
        public bool TitleOrText { get; set; }
    }
}
