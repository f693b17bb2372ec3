using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using LanraVel;
using TalreRo.Entity;
using TalreRo.SpecialEntity.Entity;
using RenreLin.UI.UserControls;

namespace RenreLin.ST
{
    /// <summary>
    /// 专题统计公式 =EM_ST("topic code","filter 1",...,"filter n"[,"block codes$"]): builds the topic's layout in the
    /// shared SpecialManager, puts the formula's values into its filters (in the order CombinationString wrote them,
    /// empty text boxes included)
    /// and runs the query (GetSpecialData), banded when the layout asks for it.
    /// </summary>
    public class SpecialFunction
    {
        private GridColumn[] _gridColumns = new GridColumn[0];

        /// <summary>
        /// The topic's data; null when the topic is unknown or has no data source. The add-in runs it on a pool thread
        /// (FunctionUtility's batch): the controls it makes there leave mono's WinForms synchronization context on that
        /// thread, and socket I/O later completed on it would post to a queue no one pumps, so the thread's own is put back.
        /// </summary>
        public DataTable Run(params object[] topicParameters)
        {
            SynchronizationContext context = SynchronizationContext.Current;
            try
            {
                return Query(topicParameters);
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(context);
            }
        }

        private DataTable Query(object[] topicParameters)
        {
            if (topicParameters == null || topicParameters.Length == 0 || topicParameters[0] == null)
            {
                return null;
            }
            string code = topicParameters[0].ToString();
            TalreRo.SpecialCommon.CommonService.ControlTypes["SCCompanyLnszie"] = typeof(SCCompanyLnszieE); // the parameter bar GetFilterMode reads, as in the pane
            SpecialManager.InitStaticSpecialManager();
            SpecialManager manager = SpecialManager.StaticSpecialManager;
            ModSpecialtopic mod = manager.GetModSpecialtopicFromDataRow(code);
            if (mod == null)
            {
                return null;
            }
            manager.ShowSpecialTopicForModSpecialtopic(new BindingType(code, mod.SpecialTopicName, null, "0", mod, mod.CateGoryCode));
            SpecialParamObject obj = manager.GetSpecialSerialObject();
            if (obj == null || string.IsNullOrEmpty(obj.DataSourceName))
            {
                return null;
            }
            List<FilterMode> filters = obj.ListFilterMode ?? new List<FilterMode>();
            for (int i = 0; i < filters.Count && i + 1 < topicParameters.Length; i++)
            {
                filters[i].Value = ToFilterValue(filters[i].Value, Convert.ToString(topicParameters[i + 1]));
            }
            filters.RemoveAll(f => "".Equals(f.Value)); // an empty text box (written as "") filters nothing
            if (topicParameters.Length > filters.Count + 1)
            {
                obj.Keys = Convert.ToString(topicParameters[filters.Count + 1]).Split(new[] { '$' }, StringSplitOptions.RemoveEmptyEntries);
            }
            _gridColumns = obj.GridColumn ?? new GridColumn[0];
            DataTable dt = new GetSpecialData().getData(obj);
            SpecialStaticData.IsBand = obj.IsHandle;
            if (obj.IsHandle && dt != null)
            {
                dt = new SpecialBandDatatable().ReBuildGridView(obj, dt);
            }
            return dt;
        }

        /// <summary>
        /// A formula argument as the filter's value: "a#b#" a multiple selection, "x@" an imported file, a date
        /// where the filter held a date, else the text.
        /// </summary>
        private static object ToFilterValue(object old, string text)
        {
            if (text.EndsWith("#"))
            {
                return text.Split(new[] { '#' }, StringSplitOptions.RemoveEmptyEntries);
            }
            if (text.EndsWith("@"))
            {
                return text.TrimEnd('@');
            }
            DateTime date;
            if (old is DateTime && DateTime.TryParse(text, out date))
            {
                return date;
            }
            return text;
        }

        /// <summary>
        /// 专题字典替换列名称: the grid's captions on the columns, which are put in the grid's order.
        /// </summary>
        public DataTable ChangeColumnIndex(DataTable dt)
        {
            int ordinal = 0;
            foreach (GridColumn gc in _gridColumns.Where(c => c != null && c.Name != null).OrderBy(c => c.Index))
            {
                if (!dt.Columns.Contains(gc.Name)) continue;
                DataColumn column = dt.Columns[gc.Name];
                if (!string.IsNullOrEmpty(gc.Caption)) column.Caption = gc.Caption;
                column.SetOrdinal(ordinal++);
            }
            return dt;
        }

        /// <summary>
        /// 非法列头: columns not put on the sheet - link columns (URL) and the grid's hidden columns
        /// (text = column name + caption).
        /// </summary>
        public bool ValidateColumns(string columnText)
        {
            if (string.IsNullOrEmpty(columnText) || columnText.Contains("URL"))
            {
                return true;
            }
            return _gridColumns.Any(gc => gc != null && !gc.Visible && gc.Name != null
                && columnText == gc.Name + (string.IsNullOrEmpty(gc.Caption) ? gc.Name : gc.Caption));
        }
    }
}
