/*
 * Builds the DataTables behind two indicator screens: a banded-grid "standard" view and an
 * industry "contrast" view. SetParameters derives the selectable year range from a table of dates
 * and pushes it into both parameter objects. The Add…IndexNames methods load English-to-Chinese
 * indicator names from XML into dictionaries that later calls enumerate. For the standard view,
 * GetTableStruct and GetFirstColumnDataForView shape an empty grid, then GetDatasForStandard fills
 * cells by row position. For the contrast view, GetIndustryColumnsForContrast2 stores the source
 * table in _contrastSourceTable, and GetDatasForContrast2 later edits and prunes that same table,
 * so it must run afterwards.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.BandedGrid;
using CyriTo;


namespace EvvaTra
{
    /// <summary>
    /// Instance state is shared across calls: the name dictionaries, the contrast source table and
    /// the row-key list are filled by one method and read by another, so one instance should serve
    /// one screen's sequence of calls.
    /// </summary>
    public class PerformanceBLL
    {
        /// <summary>
        /// Holds whole years, not full dates; SetParameters writes it as the top of the selectable
        /// range.
        /// </summary>
        private int _endDate;
        /// <summary>
        /// Holds the bottom year of the selectable range, written by SetParameters.
        /// </summary>
        private int _startDate;
        /// <summary>
        /// Holds a reference to the caller's table, not a copy. GetIndustryColumnsForContrast2 or
        /// the property setter assigns it, and GetDatasForContrast2 and SetDataFormate change its
        /// rows in place.
        /// </summary>
        private DataTable _contrastSourceTable = new DataTable();

        /// <summary>
        /// Holds concatenated industry code, industry name, scale and value type strings;
        /// GetIndustryColumnsForContrast2 clears it and uses it to emit each combination once.
        /// </summary>
        private List<string> _contrastRowIndentifyFields = new List<string>();

        private List<AssessDataView> _assessDataViewForStandard = new List<AssessDataView>();
        /// <summary>
        /// GetDatasForContrast and GetIndustryColumnsForContrast read this list and keep only the
        /// first item for each trimmed industry code.
        /// </summary>
        private List<AssessDataView> _assessDataViewForContrast = new List<AssessDataView>();

        /// <summary>
        /// GetDatasForStandard skips a key when it occurs anywhere in this text, because the test
        /// is a substring match on the whole comma-separated string rather than a lookup in a list.
        /// </summary>
        private string _notNeedShow =
            "DEC_PROFITABILITY,DEC_ASSETQUALITY,DEC_DRPROFILE,DEC_GROWTHBSTATUS,DEC_SUPMATERIAL";

        /// <summary>
        /// Maps trimmed, upper-cased EnName to upper-cased ChName. GetFirstColumnDataForView and
        /// GetDatasForStandard both enumerate it, so grid row i always belongs to the i-th key as
        /// long as nothing changes it between those calls.
        /// </summary>
        private Dictionary<string, string> _standardIndexNames = new Dictionary<string, string>();
        /// <summary>
        /// Filled by AddConstratIndexNames. Its keys decide which standard rows get indented, and
        /// its values name the value columns of the contrast table.
        /// </summary>
        private Dictionary<string, string> _contrastIndexNames = new Dictionary<string, string>();
        /// <summary>
        /// Filled by AddConstratTBIndexNames, using the same trimming and upper-casing as the other
        /// two dictionaries.
        /// </summary>
        private Dictionary<string, string> _contrastTBIndexNames = new Dictionary<string, string>();
        public DataTable ContrastSourceTable
        {
            get { return _contrastSourceTable;}
            set { _contrastSourceTable = value; }
        }

        public List<AssessDataView> AssessDataViewForStandard
        {
            get { return _assessDataViewForStandard;}
            set { _assessDataViewForStandard = value; }
        }

        public List<AssessDataView> AssessDataViewForContrast
        {
            get { return _assessDataViewForContrast;}
            set { _assessDataViewForContrast = value; }
        }

        public int EndDate
        {
            get { return _endDate;}
            set { _endDate = value; }
        }
        public int StartDate
        {
            get { return _startDate;}
            set { _startDate = value; }
        }

        public Dictionary<string, string> StandardIndexNames
        {
            get { return _standardIndexNames; }
            set { _standardIndexNames = value; }
        }

        public Dictionary<string, string> ContrastIndexNames
        {
            get { return _contrastIndexNames; }
            set { _contrastIndexNames = value; }
        }

        public Dictionary<string, string> ContrastTBIndexNames
        {
            get { return _contrastTBIndexNames; }
            set { _contrastTBIndexNames = value; }
        }
        

        /// <summary>
        /// Lists the identifying fields first, then each indicator field, then the same indicators
        /// with a TB suffix. The five fields named in _notNeedShow appear here too.
        /// </summary>
        private static string     _columns =
                                    @"STR_INDUSTRYCODE,  
                                        DAT_DATE, 
                                    STR_SCALECODE,
                                    DEC_VALUETYPECODE                                
                                    ,DEC_PROFITABILITY
                                    ,DEC_YIELDNASSET
                                    ,DEC_RETURNTASSET
                                    ,DEC_YIELDSALEB
                                    ,DEC_RATIOSCC
                                    ,DEC_COSTMARGIN
                                    ,DEC_RETCAPITAL
                                    ,DEC_ASSETQUALITY
                                    ,DEC_TTURNOVERASS
                                    ,DEC_ARTRATIO
                                    ,DEC_NSNPSR
                                    ,DEC_TOCURRENT
                                    ,DEC_ASSCASHRRATE
                                    ,DEC_DRPROFILE
                                    ,DEC_ALRATIO
                                    ,DEC_MULEARNINT
                                    ,DEC_QUICKRATIO
                                    ,DEC_CFBRATIO
                                    ,DEC_IBDRATIO
                                    ,DEC_ODEBTRATIO
                                    ,DEC_GROWTHBSTATUS
                                    ,DEC_GROWTHSALEB
                                    ,DEC_GROWTHCAPITALP
                                    ,DEC_PGROWTHSALEB
                                    ,DEC_GROWTHTSALE
                                    ,DEC_TECHIRATIO
                                    ,DEC_SUPMATERIAL
                                    ,DEC_INVENTTRATE
                                    ,DEC_RATECAPITALA
                                    ,DEC_GROWTHREECAPAVG
                                    ,DEC_GROWTHREESALAVG
                                    ,DEC_OSNPSR
                                    ,DEC_PROFITABILITYTB
                                    ,DEC_YIELDNASSETTB
                                    ,DEC_RETURNTASSETTB
                                    ,DEC_YIELDSALEBTB
                                    ,DEC_RATIOSCCTB
                                    ,DEC_COSTMARGINTB
                                    ,DEC_RETCAPITALTB
                                    ,DEC_ASSETQUALITYTB
                                    ,DEC_TTURNOVERASSTB
                                    ,DEC_ARTRATIOTB
                                    ,DEC_NSNPSRTB
                                    ,DEC_TOCURRENTTB
                                    ,DEC_ASSCASHRRATETB
                                    ,DEC_DRPROFILETB
                                    ,DEC_ALRATIOTB
                                    ,DEC_MULEARNINTTB
                                    ,DEC_QUICKRATIOTB
                                    ,DEC_CFBRATIOTB
                                    ,DEC_IBDRATIOTB
                                    ,DEC_ODEBTRATIOTB
                                    ,DEC_GROWTHBSTATUSTB
                                    ,DEC_GROWTHSALEBTB
                                    ,DEC_GROWTHCAPITALPTB
                                    ,DEC_PGROWTHSALEBTB
                                    ,DEC_GROWTHTSALETB
                                    ,DEC_TECHIRATIOTB
                                    ,DEC_SUPMATERIALTB
                                    ,DEC_INVENTTRATETB
                                    ,DEC_RATECAPITALATB
                                    ,DEC_GROWTHREECAPAVGTB
                                    ,DEC_GROWTHREESALAVGTB
                                    ,DEC_OSNPSRTB
                                    ";

        /// <summary>
        /// Splits only on commas, so every entry after the first keeps the line breaks and
        /// indentation of the verbatim literal. A new array is built on each access.
        /// </summary>
        public string[] Columns
        {
            get { return _columns.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries); ; }
        }

        /// <summary>
        /// Scans the first column of each row as date text and reports the smallest and largest
        /// year. With a null or empty table it returns minYear = current year and maxYear = 0.
        /// SetParameters detects that min &gt; max case and falls back. A cell that TryParse
        /// rejects leaves temp at DateTime.MinValue, year 1, which then pulls minYear down to 1.
        /// </summary>
        private void GetLastestDate(DataTable dt, out int minYear, out int maxYear)
        {
            minYear = DateTime.Now.Year;
            maxYear = 0;
            if (dt == null || dt.Rows.Count == 0) return;
            DateTime temp = DateTime.MinValue;
            DateTime yearMax = DateTime.MinValue;
            // Starting the minimum at the current year means minYear never exceeds it. For
            // example, rows in 2018 and 2020 give 2018..2020, and a single row in a future year
            // gives current year..future year.
            DateTime yearMin = DateTime.Now;
            foreach (DataRow row in dt.Rows)
            {
                DateTime.TryParse(row[0].ToString(), out temp);
                if (yearMax.Year < temp.Year) yearMax = temp;
                if (yearMin.Year > temp.Year) yearMin = temp;
            }
            minYear = yearMin.Year;
            maxYear = yearMax.Year;
        }

        /// <summary>
        /// Example: dates in 2018 and 2020 give the range 2018..2020, and both parameter objects
        /// get start = end = 2020. An empty table gives the range 2000..current year, and both
        /// selections get the year before the current one. The same values go to both objects, so
        /// the two screens open on the same year.
        /// </summary>
        public void SetParameters(SetStandardParameter setStandardParameter, SetContrastParameter setContrastParameter, DataTable dt)
        {
            int minYear = 0;
            int maxYear = 0;
            GetLastestDate(dt, out minYear, out maxYear);
            int lastDate = maxYear;
            // Once at least one row is read, yearMin ≤ that row's year ≤ yearMax, so this branch
            // is reached only for a null or empty table.
            if (minYear > maxYear)
            {
                minYear = 2000;
                maxYear = DateTime.Now.Year;
                lastDate = maxYear - 1;
            }
            _endDate = maxYear;
            _startDate = minYear;
            setStandardParameter.EndDate = lastDate;
            setStandardParameter.StartDate = lastDate;
            setStandardParameter.SetMaxAndMinDate(_startDate, _endDate);

            setContrastParameter.EndDate = lastDate;
            setContrastParameter.StartDate = lastDate;
            setContrastParameter.SetMaxAndMinDate(_startDate, _endDate);
            
        }

        #region 然后氏

        /// <summary>
        /// Reads an XML file into a new DataSet. Any exception, such as a missing file or malformed
        /// XML, is swallowed, so callers may get an empty or partly filled set and must check
        /// Tables.Count themselves.
        /// </summary>
        public DataSet GetTreeData(string path)
        {
            DataSet ds = new DataSet();
            try
            {
                ds.ReadXml(path);
            }
            catch
            {
            }
            return ds;
        }

        /// <summary>
        /// Clears the dictionary before loading, so a failed or empty file leaves it empty rather
        /// than holding stale names. Only the first table is read, and it must have EnName and
        /// ChName columns. When two rows share an EnName after trimming and upper-casing, only the
        /// first row is kept.
        /// </summary>
        public void AddStandardIndexNames(string fileName)
        {
            _standardIndexNames.Clear();
            DataTable dt = new DataTable();
            DataSet ds = GetTreeData(fileName);
            if (ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0) return;
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                if (!_standardIndexNames.ContainsKey(row["EnName"].ToString().Trim().ToUpper()))
                {
                    _standardIndexNames.Add(row["EnName"].ToString().Trim().ToUpper(),
                                            row["ChName"].ToString().Trim().ToUpper());
                }
            }
        }

        /// <summary>
        /// The first column is named by the industryName argument. After it comes one column per
        /// year (newest first) × industry value × value-type value, named "year-industry-valuetype"
        /// with the value type as caption. Example: years 2020..2019, industries {A} and values
        /// {V1, V2} give 2020-A-V1, 2020-A-V2, 2019-A-V1, 2019-A-V2. If startDate &gt; endDate,
        /// only the first column exists. Repeated dictionary values produce a duplicate column
        /// name, which DataColumnCollection.Add rejects with an exception.
        /// </summary>
        public DataTable GetTableStruct(string industryName, int startDate, int endDate, Dictionary<string, string> industryDatas, Dictionary<string, string> valueDatas)
        {
            DataTable table = new DataTable();
            table.Columns.Add(industryName);
            string dataColumName = "";
            DataColumn dataColumn = null;
            for (int year = endDate; year >= startDate; year--)
            {
                foreach (string industryName1 in industryDatas.Values)
                {
                    foreach (string valueData in valueDatas.Values)
                    {
                        // GetDatasForStandard builds the same pattern from STR_SCALE and
                        // STR_VALUETYPE. Cells fill only when these dictionary values match that
                        // source text exactly.
                        dataColumName = string.Format("{2}-{1}-{0}", valueData, industryName1, year);
                        dataColumn = new DataColumn();
                        dataColumn.ColumnName = dataColumName;
                        dataColumn.Caption = valueData;
                        table.Columns.Add(dataColumn);
                    }
                }
            }
            return table;
        }

        /// <summary>
        /// Mirrors the grid's columns by FieldName and adds one row per standard key, in dictionary
        /// order, with only the first cell set to the Chinese name. The first grid column is
        /// therefore the label column. Names whose key is also a contrast key get four leading
        /// spaces. A null or column-less view returns an empty table with no rows.
        /// </summary>
        public DataTable GetFirstColumnDataForView(BandedGridView gridView)
        {
            DataTable table = new DataTable();
            if (gridView == null || gridView.Columns.Count == 0)
            {
                return table;
            }

            foreach (BandedGridColumn gridColumn in gridView.Columns)
            {
                table.Columns.Add(gridColumn.FieldName);
            }

            DataRow row;
            foreach (string key in _standardIndexNames.Keys)
            {
                row = table.NewRow();
                if (_contrastIndexNames.ContainsKey(key))
                {
                    row[0] = "    " + _standardIndexNames[key];
                }
                else
                {
                    row[0] = _standardIndexNames[key];
                }
                table.Rows.Add(row);
            }
            return table;
        }

        /// <summary>
        /// Fills the table produced by GetFirstColumnDataForView. For each source row, it builds
        /// the "year-scale-valuetype" column name from DAT_DATE, STR_SCALE and STR_VALUETYPE, then
        /// writes each non-skipped key into the row at the key's position. resultTable therefore
        /// needs at least one row per key, and the source needs a column per key. Cells whose
        /// column is missing from resultTable, or whose key is skipped, keep their prior value.
        /// </summary>
        public DataTable GetDatasForStandard(DataTable sourceTable, DataTable resultTable)
        {
            List<string> keys = new List<string>();
            foreach (string key in _standardIndexNames.Keys)
            {
                keys.Add(key);
            }
            string year = "";
            string scale = "";
            string valueType = "";
            int rowIndex = 0;
            string dataColumnName = "";
            foreach (DataRow row in sourceTable.Rows)
            {
                // DateTime.Parse throws on unparsable text, so a bad DAT_DATE stops the whole fill
                // rather than skipping the row.
                year = DateTime.Parse(row["DAT_DATE"].ToString()).Year.ToString();
                
                scale = row["STR_SCALE"].ToString();
                valueType = row["STR_VALUETYPE"].ToString();
                foreach (string key in keys)
                {
                    if (_notNeedShow.Contains(key))
                    {
                        continue;
                    }
                    // The search always succeeds because key comes from keys, so rowIndex is
                    // simply the key's position, the same order in which GetFirstColumnDataForView
                    // added rows.
                    rowIndex = 0;
                    for (int i = 0; i < keys.Count; i++)
                    {
                        if (keys[i] == key)
                        {
                            rowIndex = i;
                            break;
                        }
                    }
                    dataColumnName = string.Format("{2}-{1}-{0}", valueType, scale, year);
                    if (resultTable.Columns.Contains(dataColumnName))
                    {
                        // An empty or DBNull value shows as "--". Anything else is parsed as a
                        // decimal with the current culture and shown with two decimals, for
                        // example "3.1" becomes "3.10" and "0.456" becomes "0.46". Non-numeric
                        // text throws.
                        if (string.IsNullOrEmpty(row[key].ToString()))
                        {
                            resultTable.Rows[rowIndex][dataColumnName] = "--";
                        }
                        else
                        {
                            resultTable.Rows[rowIndex][dataColumnName] =
                                decimal.Parse(row[key].ToString()).ToString("#0.00");
                        }
                    }
                }
            }
            return resultTable;
        }

        #endregion

        #region 对比界面

        /// <summary>
        /// Works the same way as AddStandardIndexNames but fills _contrastIndexNames: it clears
        /// first, reads only the first table, and keeps the first of any duplicate EnName.
        /// </summary>
        public void AddConstratIndexNames(string fileName)
        {
            _contrastIndexNames.Clear();

            DataTable dt = new DataTable();
            DataSet ds = GetTreeData(fileName);
            if (ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0) return;
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                if (!_contrastIndexNames.ContainsKey(row["EnName"].ToString().Trim().ToUpper()))
                {
                    _contrastIndexNames.Add(row["EnName"].ToString().Trim().ToUpper(),
                                            row["ChName"].ToString().Trim().ToUpper());
                }
            }
        }
        /// <summary>
        /// Works the same way, filling _contrastTBIndexNames from the file's first table.
        /// </summary>
        public void AddConstratTBIndexNames(string fileName)
        {
            _contrastTBIndexNames.Clear();

            DataTable dt = new DataTable();
            DataSet ds = GetTreeData(fileName);
            if (ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0) return;
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                if (!_contrastTBIndexNames.ContainsKey(row["EnName"].ToString().Trim().ToUpper()))
                {
                    _contrastTBIndexNames.Add(row["EnName"].ToString().Trim().ToUpper(),
                                            row["ChName"].ToString().Trim().ToUpper());
                }
            }
        }

        /// <summary>
        /// 获取列信息
        /// </summary>
        public DataTable GetTableStructForContrast(SetContrastParameter parameters)
        {
            // Five fixed identifier columns come first. Then, for each contrast index name and
            // each year from EndDate down to StartDate, it adds a "当期值"+year+name column, followed
            // by a "同比变动"+year+name column when IsContrast is set. Example: name X, years
            // 2020..2019, IsContrast gives 当期值2020X, 同比变动2020X, 当期值2019X, 同比变动2019X. If StartDate
            // > EndDate, only the five identifier columns exist.
            DataTable table = new DataTable();
            table.Columns.Add("序号");
            table.Columns.Add("行业代码");
            table.Columns.Add("行业名称");
            table.Columns.Add("企业规模");
            table.Columns.Add("值类型");
            foreach (string key in _contrastIndexNames.Values)
            {
                for (int year = parameters.EndDate; year >= parameters.StartDate; year--)
                {
                    table.Columns.Add(string.Format("{0}{1}{2}", "当期值", year, key));
                    if (parameters.IsContrast)
                    {
                        table.Columns.Add(string.Format("{0}{1}{2}", "同比变动", year, key));
                    }
                }
            }
            return table;
        }
        /// <summary>
        /// 返回添加了数据表的内容
        /// </summary>
        /// <returns></returns>
        public DataTable GetDatasForContrast(SetContrastParameter parameters)
        {
            // Produces one row per distinct trimmed industry code × scale (IndustryScaleDatas
            // values) × value type (ValueDatas keys), numbered from 1. Only the first
            // AssessDataView per code is kept, so each industry can fill at most one indicator
            // cell pair. That happens only when the item's scale and value type match the current
            // combination and its index code starts with "001".
            DataTable table = GetTableStructForContrast(parameters);
            Dictionary<string, AssessDataView> temp = new Dictionary<string, AssessDataView>();
            foreach (AssessDataView item in _assessDataViewForContrast)
            {
                if (!temp.ContainsKey(item.STR_INDUSTRYCODE.Trim()))
                {
                    temp.Add(item.STR_INDUSTRYCODE.Trim(), item);
                }
            }

            DataRow row;
            string strIndustryCode;
            string industryName;
            AssessDataView tempItem;
            string dataColumn;
            string tbColumn;
            int index = 1;
            foreach (string item in temp.Keys)//industryCode
            {
                foreach (string scale in parameters.IndustryScaleDatas.Values)
                {
                    foreach (string valueType in parameters.ValueDatas.Keys)
                    {
                        row = table.NewRow();
                        strIndustryCode = item;
                        industryName = temp[item].STR_INDUSTRYNAME;
                        row["序号"] = index;
                        row["行业代码"] = item;
                        row["行业名称"] = industryName;
                        row["企业规模"] = scale;
                        // The value type is matched by dictionary key but displayed by its value,
                        // while the scale is both matched and displayed by value.
                        row["值类型"] = parameters.ValueDatas[valueType];
                        //第五个关键是指标名称
                        tempItem = temp[item];
                        if (tempItem.STR_SCALE == scale && tempItem.STR_VALUETYPE == valueType && tempItem.STR_INDEXCODE.StartsWith("001"))
                        {
                            dataColumn = string.Format("{0}{1}{2}", "当期值", tempItem.DAT_DATE, tempItem.STR_INDEXNAME);
                            // When the item's date or index name has no column, continue also
                            // skips Rows.Add and index++. That combination then gets no row at
                            // all, and numbering does not advance.
                            if (!table.Columns.Contains(dataColumn)) //如果没有则说明不需要此列
                            {
                                continue;
                            }
                            if (!string.IsNullOrEmpty(tempItem.DEC_PAVALUE))
                            {
                                // decimal.Round uses banker's rounding by default, so 1.005
                                // becomes 1.00 and 1.015 becomes 1.02. A DEC_PAVALUE that is not
                                // numeric throws.
                                row[dataColumn] = decimal.Round(decimal.Parse(tempItem.DEC_PAVALUE), 2).ToString();
                            }
                            if (parameters.IsContrast)
                            {
                                // There is no column check here because GetTableStructForContrast
                                // adds the 同比变动 column in the same loop as the 当期值 column whenever
                                // IsContrast is set. The check above already covers it.
                                tbColumn = string.Format("{0}{1}{2}", "同比变动", tempItem.DAT_DATE, tempItem.STR_INDEXNAME);
                                if (!string.IsNullOrEmpty(tempItem.DEC_TONGBI))
                                {
                                    row[tbColumn] = decimal.Round(decimal.Parse(tempItem.DEC_TONGBI), 2).ToString();
                                }
                            }
                        }
                        table.Rows.Add(row);
                        index++;
                    }
                }
            }
            return table;
        }
        /// <summary>
        /// Builds the same identifier-only rows as GetDatasForContrast, with no indicator values
        /// filled. Both scale and value type come from dictionary values, so the row count is
        /// distinct industry codes × scales × value types.
        /// </summary>
        public DataTable GetIndustryColumnsForContrast(SetContrastParameter parameters)
        {
            DataTable table = GetTableStructForContrast(parameters);
            Dictionary<string, AssessDataView> temp = new Dictionary<string, AssessDataView>();
            foreach (AssessDataView item in _assessDataViewForContrast)
            {
                if (!temp.ContainsKey(item.STR_INDUSTRYCODE.Trim()))
                {
                    temp.Add(item.STR_INDUSTRYCODE.Trim(), item);
                }
            }

            DataRow row;
            string strIndustryCode;
            string industryName;
            int index = 1;
            foreach (string item in temp.Keys)//industryCode
            {
                foreach (string scale in parameters.IndustryScaleDatas.Values)
                {
                    foreach (string valueType in parameters.ValueDatas.Values)
                    {
                        row = table.NewRow();
                        strIndustryCode = item;
                        industryName = temp[item].STR_INDUSTRYNAME;
                        row["序号"] = index;
                        row["行业代码"] = item;
                        row["行业名称"] = industryName;
                        row["企业规模"] = scale;
                        row["值类型"] = valueType;

                        table.Rows.Add(row);
                        index++;
                    }
                }
            }
            return table;
        }

        /// <summary>
        /// Keeps a reference to sourceTable for GetDatasForContrast2, so later edits there change
        /// the caller's table. Each source row becomes a numbered identifier row unless the same
        /// code, name, scale and value type have already appeared. Numbers count only kept rows. A
        /// row that throws, for example because of a missing column, is silently skipped.
        /// </summary>
        public DataTable GetIndustryColumnsForContrast2(DataTable sourceTable, SetContrastParameter parameters)
        {
            _contrastSourceTable = sourceTable;
            DataTable table = GetTableStructForContrast(parameters);
            _contrastRowIndentifyFields.Clear();
            int index = 1;
            DataRow row;
            string fieldValue;
            foreach (DataRow row0 in sourceTable.Rows)
            {
                try
                {
                    row = table.NewRow();
                    row["序号"] = index;
                    row["行业代码"] = row0["STR_INDUSTRYCODE"].ToString();
                    row["行业名称"] = row0["STR_INDUSTRYNAME"].ToString();
                    row["企业规模"] = row0["STR_SCALE"].ToString();
                    row["值类型"] = row0["STR_VALUETYPE"].ToString();
                    // The four values are joined without a separator, and the resulting string is
                    // the only key used to detect repeats.
                    fieldValue = row0["STR_INDUSTRYCODE"].ToString() + row0["STR_INDUSTRYNAME"].ToString() +
                        row0["STR_SCALE"].ToString() + row0["STR_VALUETYPE"].ToString();
                    if(!_contrastRowIndentifyFields.Contains(fieldValue))
                    {
                        _contrastRowIndentifyFields.Add(fieldValue);
                        table.Rows.Add(row);
                        index++;
                    }
                }
                catch
                {
                }
            }
            return table;
        }

        /// <summary>
        /// Expects both tables to have STR_INDUSTRYCODE, STR_SCALECODE and DEC_VALUETYPECODE
        /// columns, and returns the pruned _contrastSourceTable rather than the table passed in. It
        /// returns table unchanged when there is no source data or table has no columns. The keys
        /// are set first because Rows.Find requires a primary key. Setting them throws, uncaught,
        /// if either table has duplicate key triples.
        /// </summary>
        public DataTable GetDatasForContrast2(DataTable table, bool isContrast)
        {
            if (_contrastSourceTable.Rows.Count == 0 || table.Columns.Count == 0)
            {
                return table;
            }
            table.PrimaryKey = new DataColumn[]{table.Columns["STR_INDUSTRYCODE"],
                table.Columns["STR_SCALECODE"],
                table.Columns["DEC_VALUETYPECODE"]};

            _contrastSourceTable.PrimaryKey = new DataColumn[]{ _contrastSourceTable.Columns["STR_INDUSTRYCODE"],
                _contrastSourceTable.Columns["STR_SCALECODE"],
                _contrastSourceTable.Columns["DEC_VALUETYPECODE"]};
            string industryCode;
            string scale;
            DataRow row;
            // First pass: copies the display name, scale text and value-type text from each row of
            // table onto the matching source row. Rows with no match, and rows that throw, are
            // skipped.
            foreach (DataRow row0 in table.Rows)
            {
                try
                {
                    industryCode = row0["STR_INDUSTRYCODE"].ToString();
                    scale = row0["STR_SCALECODE"].ToString();
                    row = _contrastSourceTable.Rows.Find(new string[] { industryCode, scale, row0["DEC_VALUETYPECODE"].ToString() });
                    if (row == null)
                    {
                        continue;
                    }
                    row["STR_INDUSTRYNAME"] = row0["STR_INDUSTRYNAME"];
                    row["STR_SCALE"] = row0["STR_SCALE"];
                    row["STR_VALUETYPE"] = row0["STR_VALUETYPE"];
                }
                catch (Exception)
                {
                }
            }
            // Second pass: a source row survives only if table has a row with the same triple.
            // Matching rows are collected and removed after the loop, because removing rows while
            // indexing through the collection would shift later rows and skip some.
            List<DataRow> removeDataRows = new List<DataRow>();
            for (int i = 0; i < _contrastSourceTable.Rows.Count; i++)
            {
                try
                {
                    industryCode = _contrastSourceTable.Rows[i]["STR_INDUSTRYCODE"].ToString();
                    // The lookup uses the scale code zero-padded to three digits, for example "5"
                    // becomes "005", while the first pass used the raw value. A non-integer code
                    // throws, is caught, and leaves that source row in place.
                    int scaleTemp = int.Parse(_contrastSourceTable.Rows[i]["STR_SCALECODE"].ToString());
                    scale = scaleTemp.ToString("D3");
                    DataRow rowTemp = table.Rows.Find(new string[]
                                                   {
                                                       industryCode, scale,
                                                       _contrastSourceTable.Rows[i]["DEC_VALUETYPECODE"].ToString()
                                                   });
                    if (rowTemp == null)
                    {
                        removeDataRows.Add(_contrastSourceTable.Rows[i]);
                    }
                }
                catch
                {
                }
            }
            foreach (DataRow row0 in removeDataRows)
            {
                _contrastSourceTable.Rows.Remove(row0);
            }
            return _contrastSourceTable;
        }
        /// <summary>
        /// Rewrites every cell from column index 3 onward that parses as a float. Values equal to
        /// float.MaxValue or above 10000 become empty strings, and others become two-decimal text,
        /// for example 12.3456 becomes "12.35". Cells that do not parse, and the first three
        /// columns, are left as they are. Large negative values pass through unchanged.
        /// </summary>
        private void SetDataFormate()
        {
            if (_contrastSourceTable == null) return;
            for (int i = 0; i < _contrastSourceTable.Rows.Count; i++)
            {
                for (int j = 3; j < _contrastSourceTable.Columns.Count; j++)
                {
                    string value = _contrastSourceTable.Rows[i][j].ToString();
                    float valueTemp = 0;
                    if (float.TryParse(value, out valueTemp))
                    {
                        if (valueTemp == float.MaxValue || valueTemp > 10000)
                        {
                            _contrastSourceTable.Rows[i][j] = string.Empty;
                        }
                        else
                        {
                            _contrastSourceTable.Rows[i][j] = valueTemp.ToString("#0.00");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns column names rather than a table. It starts with ConstValues.IdentifyColumns in
        /// order, then adds a year-prefixed name for every indicator and year, newest year first.
        /// The TB-suffixed set follows only when IsContrast is set.
        /// </summary>
        public List<string> GetTableColumns(SetContrastParameter contrastParameter)
        {
            List<string> columns = new List<string>();
            int i;
            for (i = 0; i < ConstValues.IdentifyColumns.Length; i++)
            {
                columns.Add(ConstValues.IdentifyColumns[i]);
            }

            // This list is _columns' indicator list with the five _notNeedShow fields removed, in
            // the same order. Replace strips spaces but not line breaks, so the Trim in the loop
            // below is what removes the remaining line-break characters from each entry.
            string indexItemString =
                        @"DEC_YIELDNASSET
                                    ,DEC_RETURNTASSET
                                    ,DEC_YIELDSALEB
                                    ,DEC_RATIOSCC
                                    ,DEC_COSTMARGIN
                                    ,DEC_RETCAPITAL
                                    ,DEC_TTURNOVERASS
                                    ,DEC_ARTRATIO
                                    ,DEC_NSNPSR
                                    ,DEC_TOCURRENT
                                    ,DEC_ASSCASHRRATE
                                    ,DEC_ALRATIO
                                    ,DEC_MULEARNINT
                                    ,DEC_QUICKRATIO
                                    ,DEC_CFBRATIO
                                    ,DEC_IBDRATIO
                                    ,DEC_ODEBTRATIO
                                    ,DEC_GROWTHSALEB
                                    ,DEC_GROWTHCAPITALP
                                    ,DEC_PGROWTHSALEB
                                    ,DEC_GROWTHTSALE
                                    ,DEC_TECHIRATIO
                                    ,DEC_INVENTTRATE
                                    ,DEC_RATECAPITALA
                                    ,DEC_GROWTHREECAPAVG
                                    ,DEC_GROWTHREESALAVG
                                    ,DEC_OSNPSR".Trim().Replace(" ", string.Empty);
            string[] columns0 = indexItemString.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            string indexItemString2 =
                        @"DEC_YIELDNASSETTB
                                    ,DEC_RETURNTASSETTB
                                    ,DEC_YIELDSALEBTB
                                    ,DEC_RATIOSCCTB
                                    ,DEC_COSTMARGINTB
                                    ,DEC_RETCAPITALTB
                                    ,DEC_TTURNOVERASSTB
                                    ,DEC_ARTRATIOTB
                                    ,DEC_NSNPSRTB
                                    ,DEC_TOCURRENTTB
                                    ,DEC_ASSCASHRRATETB
                                    ,DEC_ALRATIOTB
                                    ,DEC_MULEARNINTTB
                                    ,DEC_QUICKRATIOTB
                                    ,DEC_CFBRATIOTB
                                    ,DEC_IBDRATIOTB
                                    ,DEC_ODEBTRATIOTB
                                    ,DEC_GROWTHSALEBTB
                                    ,DEC_GROWTHCAPITALPTB
                                    ,DEC_PGROWTHSALEBTB
                                    ,DEC_GROWTHTSALETB
                                    ,DEC_TECHIRATIOTB
                                    ,DEC_INVENTTRATETB
                                    ,DEC_RATECAPITALATB
                                    ,DEC_GROWTHREECAPAVGTB
                                    ,DEC_GROWTHREESALAVGTB
                                    ,DEC_OSNPSRTB".Trim().Replace(" ", string.Empty);
            string[] columns1 = indexItemString2.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            // Example: years 2020..2019 give 2020DEC_YIELDNASSET, 2019DEC_YIELDNASSET,
            // 2020DEC_RETURNTASSET, and so on. The names are grouped by indicator, with years
            // descending inside each group. If startDate > endDate, only the identify columns are
            // returned.
            int startDate = contrastParameter.StartDate;
            int endDate = contrastParameter.EndDate;
            foreach (string column in columns0)
            {
                // Reuses i from the identify loop above. It is reset here, so that earlier value
                // has no effect.
                for (i = endDate; i >= startDate; i--)
                {
                    columns.Add(string.Format("{0}{1}", i, column.Trim()));
                }
            }
            if (contrastParameter.IsContrast)
            {
                foreach (string column in columns1)
                {
                    for (i = endDate; i >= startDate; i--)
                    {
                        columns.Add(string.Format("{0}{1}", i, column.Trim()));
                    }
                }
            }

            return columns;
        }

        #endregion
    }
}
