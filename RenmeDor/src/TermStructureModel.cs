/*
 * Defines the curve entries and the grouping container that the cache helper serializes, plus a
 * static store of default fee, tax and day-basis tables. Each table property in
 * CacheTaxSettingSource builds its defaults on first read by calling its SetDefault method. That
 * method creates the table through CreateDataTable and assigns it through the property setter, so
 * later reads return the same instance. Every generated table ends with an Id column that is its
 * primary key and holds the row's category or term name. Setting a property replaces its table,
 * and setting it to null makes the next read rebuild the defaults.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace RenmeDor
{
    public class TermStructureModel
    {
        private int myVar;
        public int MyProperty
        {
            get { return myVar; }
            set { myVar = value; }
        }
        public TermStructureModel()
        {

        }

        /// <summary>
        /// Sets every field except IsForWard and the integer behind MyProperty, which keep false
        /// and 0, and marks the entry enabled; the parameterless constructor leaves IsEnabled false
        /// instead.
        /// </summary>
        public TermStructureModel(string bondCode, string bondName, DateTime loadDate, Color color, bool isCurve, string bondType, string nkValue, string rootCode)
        {
            this.BondCode = bondCode;
            this.BondName = bondName;
            this.LoadDate = loadDate;
            this.DisplayColor = color;
            this.IsSuperimposedCurve = isCurve;
            this.BondType = bondType;
            this.NKValue = nkValue;
            this.RootCode = rootCode;
            this.IsEnabled = true;
        }

        /// <summary>
        /// Builds a new instance and copies each field one by one; strings are immutable and
        /// DateTime and Color are value types, so changing a field on the copy leaves the original
        /// as it was. A field added to the class must also be copied here, or clones will lose it.
        /// </summary>
        public TermStructureModel Clone()
        {
            TermStructureModel cloneModel = new TermStructureModel();
            cloneModel.BondCode = this.BondCode;
            cloneModel.BondName = this.BondName;
            cloneModel.BondType = this.BondType;
            cloneModel.DisplayColor = this.DisplayColor;
            cloneModel.IsEnabled = this.IsEnabled;
            cloneModel.IsForWard = this.IsForWard;
            cloneModel.IsSuperimposedCurve = this.IsSuperimposedCurve;
            cloneModel.LoadDate = this.LoadDate;
            cloneModel.myVar = this.myVar;
            cloneModel.NKValue = this.NKValue;
            cloneModel.RootCode = this.RootCode;
            return cloneModel;
        }
        public string BondCode;
        public string BondName;
        public DateTime LoadDate;
        public Color DisplayColor;
        public bool IsSuperimposedCurve;
        public string BondType;
        public string NKValue;
        public string RootCode;
        public bool IsEnabled;
        public bool IsForWard;
    }

    /// <summary>
    /// DataContractSerializer writes a [Serializable] type that has no data contract attributes by
    /// its fields, private ones included, under their field names, so renaming a field changes the
    /// saved cache format and older files no longer fill it.
    /// </summary>
    [Serializable]
    public class TermStructureModule
    {
        private string _name;
        /// <summary>
        /// Id
        /// </summary>

        private string id;

        /// <summary>
        /// The "0" applies only to objects made with new; deserialization runs neither constructors
        /// nor field initializers, so a cached object takes pid from the file.
        /// </summary>
        private string pid = "0"; 
        
        public TermStructureModule()
        {
           
        }
        /// <summary>
        /// 曲线列表集合
        /// </summary>
        private List<TermStructureModel> _termStructureModel;
        /// <summary>
        /// The collection properties hand out the stored reference with no copy, so a caller that
        /// edits the returned list edits this object; all of them are null until assigned.
        /// </summary>
        public List<TermStructureModel> TermStructureModel
        {
            get { return _termStructureModel; }
            set { _termStructureModel = value; }
        }

        /// <summary>
        /// Starts empty rather than null, unlike the list and dictionary fields below.
        /// </summary>
        private string m_TermStructureKeyYear = string.Empty;
        /// <summary>
        /// 参考年际
        /// </summary>
        public string TermStructureKeyYear
        {
            get { return m_TermStructureKeyYear; }
            set { m_TermStructureKeyYear = value; }
        }

        private  List<DateTime> m_TermStructureDateList;
        /// <summary>
        /// 各类品种日期
        /// </summary>
        public List<DateTime> TermStructureDateList
        {
            get { return m_TermStructureDateList; }
            set { m_TermStructureDateList = value; }
        }


        private IList<string> m_TermStructureCodeList;
        /// <summary>
        /// 从数据源中查找Code的值
        /// </summary>
        public IList<string> TermStructureCodeList
        {
            get { return m_TermStructureCodeList; }
            set { m_TermStructureCodeList = value; }
        }



        private Dictionary<string, string> m_TermStructureNKList;
        /// <summary>
        /// 从数据源中查找nkvalue对应的值
        /// </summary>
        public Dictionary<string, string> TermStructureNKList
        {
            get { return m_TermStructureNKList; }
            set { m_TermStructureNKList = value; }
        }

        private List<Color> m_TermStructureColorList;

        public List<Color> TermStructureColorList
        {
            get { return m_TermStructureColorList; }
            set { m_TermStructureColorList = value; }
        }

        /// <summary>
        /// 名称
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Id
        /// </summary>
        public string Id
        {
            get { return id; }
            set { id = value; }
        }

        public string PId
        {
            get { return pid; }
            set { pid = value; }
        }
    }

    public static class CacheTaxSettingSource
    {
        private static System.Data.DataTable m_TradeBondSHSource = null;
        /// <summary>
        /// 交易所债券参数--上海
        /// </summary>
        public static System.Data.DataTable TradeBondSHSource
        {
            get
            {
                // The SetDefault call assigns through the setter, so the field is filled by the
                // time the return runs; the other getters follow the same pattern.
                if (m_TradeBondSHSource == null)
                {
                    SetDefaultTradeBondSHSource();
                }
                return m_TradeBondSHSource;
            }
            set { m_TradeBondSHSource = value; }
        }

        private static System.Data.DataTable m_TradeBondSZSource = null;
        /// <summary>
        /// 交易所债券参数--深圳
        /// </summary>
        public static System.Data.DataTable TradeBondSZSource
        {
            get
            {
                if (m_TradeBondSZSource == null)
                {
                    SetDefaultTradeBondSZSource();
                }
                return m_TradeBondSZSource;
            }
            set { m_TradeBondSZSource = value; }
        }

        private static System.Data.DataTable m_TradeBondBankSource = null;
        /// <summary>
        /// 银行间债券参数
        /// </summary>
        public static System.Data.DataTable TradeBondBankSource
        {
            get
            {
                if (m_TradeBondBankSource == null)
                {
                    SetDefaultTradeBondBankSource();
                }
                return m_TradeBondBankSource;
            }
            set { m_TradeBondBankSource = value; }
        }

        private static System.Data.DataTable m_TradeBondOTCSource = null;
        /// <summary>
        /// 场外债券参数
        /// </summary>
        public static System.Data.DataTable TradeBondOTCSource
        {
            get
            {
                if (m_TradeBondOTCSource == null)
                {
                    SetDefaultTradeBondOTCSource();
                }
                return m_TradeBondOTCSource;
            }
            set { m_TradeBondOTCSource = value; }
        }

        private static System.Data.DataTable m_TradeVarietiesSHSource = null;
        /// <summary>
        /// 交易所品种参数--上海
        /// </summary>
        public static System.Data.DataTable TradeVarietiesSHSource
        {
            get
            {
                if (m_TradeVarietiesSHSource == null)
                {
                    SetDefaultTradeVarietiesSHSource();
                }
                return m_TradeVarietiesSHSource;
            }
            set { m_TradeVarietiesSHSource = value; }
        }

        private static System.Data.DataTable m_TradeVarietiesSZSource = null;
        /// <summary>
        /// 交易所品种参数--深圳
        /// </summary>
        public static System.Data.DataTable TradeVarietiesSZSource
        {
            get
            {
                if (m_TradeVarietiesSZSource == null)
                {
                    SetDefaultTradeVarietiesSZSource();
                }
                return m_TradeVarietiesSZSource;
            }
            set { m_TradeVarietiesSZSource = value; }
        }

        private static System.Data.DataTable m_TradeVarietiesBankSource = null;
        /// <summary>
        /// 银行间品种参数
        /// </summary>
        public static System.Data.DataTable TradeVarietiesBankSource
        {
            get
            {
                if (m_TradeVarietiesBankSource == null)
                {
                    SetDefaultTradeVarietiesBankSource();
                }
                return m_TradeVarietiesBankSource;
            }
            set { m_TradeVarietiesBankSource = value; }
        }

        private static System.Data.DataTable m_TradeVarietiesOTCSource = null;
        /// <summary>
        /// 场外品种参数
        /// </summary>
        public static System.Data.DataTable TradeVarietiesOTCSource
        {
            get
            {
                if (m_TradeVarietiesOTCSource == null)
                {
                    SetDefaultTradeVarietiesOTCSource();
                }
                return m_TradeVarietiesOTCSource;
            }
            set { m_TradeVarietiesOTCSource = value; }
        }

        private static System.Data.DataTable m_CompanyTaxesSource = null;
        /// <summary>
        /// 公司税种
        /// </summary>
        public static System.Data.DataTable CompanyTaxesSource
        {
            get
            {
                if (m_CompanyTaxesSource == null)
                {
                    SetDefaultCompanyTaxesSource();
                }
                return m_CompanyTaxesSource;
            }
            set { m_CompanyTaxesSource = value; }
        }

        private static System.Data.DataTable m_ReferencePeriodSource = null;
        /// <summary>
        /// 计息基础
        /// </summary>
        public static System.Data.DataTable ReferencePeriodSource
        {
            get
            {
                if (m_ReferencePeriodSource == null)
                {
                    SetDefaultReferencePeriodSource();
                }
                return m_ReferencePeriodSource;
            }
            set { m_ReferencePeriodSource = value; }
        }

        private static System.Data.DataTable m_OtherTaxesSource = null;
        /// <summary>
        /// 其他税种
        /// </summary>
        public static System.Data.DataTable OtherTaxesSource
        {
            get
            {
                if (m_OtherTaxesSource == null)
                {
                    SetDefaultOtherTaxesSource();
                }
                return m_OtherTaxesSource;
            }
            set { m_OtherTaxesSource = value; }
        }

        /// <summary>
        /// Adds each given name as a column; with no type given these are string columns, so the
        /// numbers written later are stored as text. Id is added last and made the primary key, so
        /// the fill loops find it at index Columns.Count - 1, and Rows.Add rejects a second row
        /// with the same Id.
        /// </summary>
        private static System.Data.DataTable CreateDataTable(IList<string> columnName)
        {
            System.Data.DataTable table = new System.Data.DataTable();
            foreach (string name in columnName)
            {
                table.Columns.Add(name);
            }
            table.Columns.Add("Id");
            table.PrimaryKey = new System.Data.DataColumn[] { table.Columns["Id"] };
            return table;
        }

        /// <summary>
        /// The table has seven columns, the six fee fields plus Id, and gets one row per category
        /// name after the first.
        /// </summary>
        public static void SetDefaultTradeBondSHSource()
        {
            IList<string> bindField = ZenraBex.StringHelper.SplitString("commission,commissionPoint,handlingFee,handlingPoint,manageFee,managePoint", ',');
            TradeBondSHSource = CreateDataTable(bindField);

            // Entry 0 is a header label that is never stored; row i takes entry i + 1, so nine
            // names give eight rows with i from 0 to 7.
            IList<string> codeFields = ZenraBex.StringHelper.SplitString("类别,国债,地方政府债,企业债,公司债,可转债,可分离可转债,金融债,资产支持证券", ',');
            TradeBondSHSource.Rows.Clear();
            for (int i = 0; i < codeFields.Count - 1; i++)
            {
                System.Data.DataRow row = TradeBondSHSource.NewRow();
                int j = 0;
                // j is declared outside the loop, so once the loop ends it equals the column count
                // and j - 1 points at Id.
                for (; j < TradeBondSHSource.Columns.Count; j++)
                {
                    // By column index: commission 0.02, commissionPoint 1, handlingFee 0.0001,
                    // manageFee chosen per row, and 0 for handlingPoint, managePoint and the
                    // interim value in Id.
                    switch (j)
                    {
                        case 0:
                            row[j] = 0.02;
                            break;
                        case 1:
                            row[j] = 1;
                            break;
                        case 2:
                            row[j] = 0.0001;
                            break;
                        case 4:
                            // Only the last row (i = 7, entry 8) gets the lower manage fee of
                            // 0.0001; all other rows get 0.001.
                            if (i == 7)
                            {
                                row[j] = 0.0001;
                            }
                            else
                            {
                                row[j] = 0.001;
                            }
                            break;
                        default:
                            row[j] = 0;
                            break;
                    }
                }
                // Overwrites the placeholder left in Id with the category name, which becomes the
                // row's key.
                row[j - 1] = codeFields[i + 1];
                TradeBondSHSource.Rows.Add(row);
            }
        }


        /// <summary>
        /// Same column layout as the Shanghai bond table with different per-row rates; eight names
        /// give seven rows, i from 0 to 6.
        /// </summary>
        public static void SetDefaultTradeBondSZSource()
        {
            IList<string> bindField = ZenraBex.StringHelper.SplitString("commission,commissionPoint,handlingFee,handlingPoint,manageFee,managePoint", ',');
            TradeBondSZSource = CreateDataTable(bindField);

            IList<string> codeFields = ZenraBex.StringHelper.SplitString("类别,国债,地方政府债,企业债,公司债,可转债,可分离可转债,资产支持证券", ',');
            TradeBondSZSource.Rows.Clear();
            for (int i = 0; i < codeFields.Count - 1; i++)
            {
                System.Data.DataRow row = TradeBondSZSource.NewRow();
                int j = 0;
                for (; j < TradeBondSZSource.Columns.Count; j++)
                {
                    switch (j)
                    {
                        case 0:
                            // Rows 4 and 5 (entries 5 and 6) get a commission of 0.1 and the rest
                            // 0.02; commissionPoint and handlingPoint fall to the default 0.
                            if (i == 4 || i == 5)
                            {
                                row[j] = 0.1;
                            }
                            else
                            {
                                row[j] = 0.02;
                            }
                            break;
                        case 2:
                            // Row 4 is the only row with a handling fee, 0.004.
                            if (i == 4)
                            {
                                row[j] = 0.004;
                            }
                            else
                            {
                                row[j] = 0;
                            }
                            break;
                        case 4:
                            // Rows 2, 3 and 4 get a manage fee of 0.001 and the others 0.
                            if (i == 2 || i == 3 || i == 4 || i == 7)
                            {
                                row[j] = 0.001;
                            }
                            else
                            {
                                row[j] = 0;
                            }
                            break;
                        default:
                            row[j] = 0;
                            break;
                    }
                }
                row[j - 1] = codeFields[i + 1];
                TradeBondSZSource.Rows.Add(row);
            }
        }


        /// <summary>
        /// Three columns, reception, backstage and Id. Each row gets reception 25 and backstage
        /// 150, and the 150 also lands in Id until the name replaces it; eleven names give ten
        /// rows.
        /// </summary>
        public static void SetDefaultTradeBondBankSource()
        {
            IList<string> bindField = ZenraBex.StringHelper.SplitString("reception,backstage", ',');
            TradeBondBankSource = CreateDataTable(bindField);

            IList<string> codeFields = ZenraBex.StringHelper.SplitString("类别,国债,地方政府债,央行票据,企业债,金融债,短期融资券,中期票据,国际机构债,资产支持证券,政府支持债券", ',');
            TradeBondBankSource.Rows.Clear();
            for (int i = 0; i < codeFields.Count - 1; i++)
            {
                System.Data.DataRow row = TradeBondBankSource.NewRow();
                int j = 0;
                for (; j < TradeBondBankSource.Columns.Count; j++)
                {
                    if (j == 0)
                    {
                        row[j] = 25;
                    }
                    else
                    {
                        row[j] = 150;
                    }
                }
                row[j - 1] = codeFields[i + 1];
                TradeBondBankSource.Rows.Add(row);
            }
        }


        /// <summary>
        /// Filled the same way as the interbank bond table; ten names give nine rows.
        /// </summary>
        public static void SetDefaultTradeBondOTCSource()
        {
            IList<string> bindField = ZenraBex.StringHelper.SplitString("reception,backstage", ',');
            TradeBondOTCSource = CreateDataTable(bindField);

            IList<string> codeFields = ZenraBex.StringHelper.SplitString("类别,国债,地方政府债,央行票据,企业债,金融债,短期融资券,中期票据,集合票据,资产支持证券", ',');
            TradeBondOTCSource.Rows.Clear();
            for (int i = 0; i < codeFields.Count - 1; i++)
            {
                System.Data.DataRow row = TradeBondOTCSource.NewRow();
                int j = 0;
                for (; j < TradeBondOTCSource.Columns.Count; j++)
                {
                    if (j == 0)
                    {
                        row[j] = 25;
                    }
                    else
                    {
                        row[j] = 150;
                    }
                }
                row[j - 1] = codeFields[i + 1];
                TradeBondOTCSource.Rows.Add(row);
            }
        }

        /// <summary>
        /// Five columns, four fee fields plus Id; only handlingFee varies by term and every other
        /// fee is 0. Thirteen names give twelve term rows.
        /// </summary>
        public static void SetDefaultTradeVarietiesSHSource()
        {
            IList<string> bindField = ZenraBex.StringHelper.SplitString("commission,commissionPoint,handlingFee,handlingPoint", ',');
            TradeVarietiesSHSource = CreateDataTable(bindField);

            IList<string> codeFields = ZenraBex.StringHelper.SplitString("天期,1天,2天,3天,4天,7天,14天,28天,63天,91天,182天,273天,365天", ','); ;
            TradeVarietiesSHSource.Rows.Clear();
            for (int i = 0; i < codeFields.Count - 1; i++)
            {
                System.Data.DataRow row = TradeVarietiesSHSource.NewRow();
                int j = 0;
                for (; j < TradeVarietiesSHSource.Columns.Count; j++)
                {
                    if (j == 2)
                    {
                        // The fee rises with the term: row 0 is written as the string literal
                        // "0.00005", row 4 gets 0.00025, and rows 7 to 11 share 0.0015.
                        switch (i)
                        {
                            case 0:
                                row[j] = "0.00005";
                                break;
                            case 1:
                                row[j] = 0.0001;
                                break;
                            case 2:
                                row[j] = 0.00015;
                                break;
                            case 3:
                                row[j] = 0.0002;
                                break;
                            case 4:
                                row[j] = 0.00025;
                                break;
                            case 5:
                                row[j] = 0.0005;
                                break;
                            case 6:
                                row[j] = 0.001;
                                break;
                            default:
                                row[j] = 0.0015;
                                break;
                        }
                    }
                    else
                    {
                        row[j] = 0;
                    }
                }
                // Trim removes the trailing unit character, so Id holds only the number of days;
                // row 4 takes entry 5 and gets Id 7.
                row[j - 1] = codeFields[i + 1].ToString().Trim('天');  //去除天字
                TradeVarietiesSHSource.Rows.Add(row);
            }
        }


        /// <summary>
        /// Same columns and term list as the Shanghai varieties table, but here the commission
        /// column at index 0 varies and every other fee stays 0.
        /// </summary>
        public static void SetDefaultTradeVarietiesSZSource()
        {
            IList<string> bindField = ZenraBex.StringHelper.SplitString("commission,commissionPoint,handlingFee,handlingPoint", ',');
            TradeVarietiesSZSource = CreateDataTable(bindField);

            IList<string> codeFields = ZenraBex.StringHelper.SplitString("天期,1天,2天,3天,4天,7天,14天,28天,63天,91天,182天,273天,365天", ','); ;
            TradeVarietiesSZSource.Rows.Clear();
            for (int i = 0; i < codeFields.Count - 1; i++)
            {
                System.Data.DataRow row = TradeVarietiesSZSource.NewRow();
                int j = 0;
                for (; j < TradeVarietiesSZSource.Columns.Count; j++)
                {
                    if (j == 0)
                    {
                        // Commission rises from 0.001 at row 0 to 0.01 at row 5 and 0.02 at row 6,
                        // and rows 7 to 11 share 0.03; row 4, the 7-day term, gets 0.005.
                        switch (i)
                        {
                            case 0:
                                row[j] = 0.001;
                                break;
                            case 1:
                                row[j] = 0.002;
                                break;
                            case 2:
                                row[j] = 0.003;
                                break;
                            case 3:
                                row[j] = 0.004;
                                break;
                            case 4:
                                row[j] = 0.005;
                                break;
                            case 5:
                                row[j] = 0.01;
                                break;
                            case 6:
                                row[j] = 0.02;
                                break;
                            default:
                                row[j] = 0.03;
                                break;
                        }
                    }
                    else
                    {
                        row[j] = 0;
                    }
                }
                row[j - 1] = codeFields[i + 1].ToString().Trim('天');  //去除天字
                TradeVarietiesSZSource.Rows.Add(row);
            }
        }


        /// <summary>
        /// Four columns, reception, backstageSingle, backstageMulti and Id. Every row is 15, 120
        /// and 200, and the 200 also fills Id until the term replaces it; this term list has
        /// fourteen names, so thirteen rows.
        /// </summary>
        public static void SetDefaultTradeVarietiesBankSource()
        {
            IList<string> bindField = ZenraBex.StringHelper.SplitString("reception,backstageSingle,backstageMulti", ',');
            TradeVarietiesBankSource = CreateDataTable(bindField);

            IList<string> codeFields = ZenraBex.StringHelper.SplitString("天期,1天,2天,3天,4天,7天,14天,21天,30天,61天,91天,182天,273天,365天", ','); ;
            TradeVarietiesBankSource.Rows.Clear();
            for (int i = 0; i < codeFields.Count - 1; i++)
            {
                System.Data.DataRow row = TradeVarietiesBankSource.NewRow();
                int j = 0;
                for (; j < TradeVarietiesBankSource.Columns.Count; j++)
                {
                    if (j == 0)
                    {
                        row[j] = 15;
                    }
                    else if (j == 1)
                    {
                        row[j] = 120;
                    }
                    else
                    {
                        row[j] = 200;
                    }
                }
                row[j - 1] = codeFields[i + 1].ToString().Trim('天');  //去除天字
                TradeVarietiesBankSource.Rows.Add(row);
            }
        }


        /// <summary>
        /// Same values as the interbank varieties table, but built as a separate instance, so an
        /// edit to one table doesn't show in the other.
        /// </summary>
        public static void SetDefaultTradeVarietiesOTCSource()
        {
            IList<string> bindField = ZenraBex.StringHelper.SplitString("reception,backstageSingle,backstageMulti", ',');
            TradeVarietiesOTCSource = CreateDataTable(bindField);

            IList<string> codeFields = ZenraBex.StringHelper.SplitString("天期,1天,2天,3天,4天,7天,14天,21天,30天,61天,91天,182天,273天,365天", ','); ;
            TradeVarietiesOTCSource.Rows.Clear();
            for (int i = 0; i < codeFields.Count - 1; i++)
            {
                System.Data.DataRow row = TradeVarietiesOTCSource.NewRow();
                int j = 0;
                for (; j < TradeVarietiesOTCSource.Columns.Count; j++)
                {
                    if (j == 0)
                    {
                        row[j] = 15;
                    }
                    else if (j == 1)
                    {
                        row[j] = 120;
                    }
                    else
                    {
                        row[j] = 200;
                    }
                }
                row[j-1] = codeFields[i + 1].ToString().Trim('天');  //去除天字
                TradeVarietiesOTCSource.Rows.Add(row);
            }
        }

        /// <summary>
        /// Four columns, interestIncome, businessTax, gainsTax and Id; seventeen names give sixteen
        /// rows, i from 0 to 15, and gainsTax is 0 in each.
        /// </summary>
        public static void SetDefaultCompanyTaxesSource()
        {
            IList<string> bindField = ZenraBex.StringHelper.SplitString("interestIncome,businessTax,gainsTax", ',');
            CompanyTaxesSource = CreateDataTable(bindField);

            IList<string> codeFields = ZenraBex.StringHelper.SplitString("税种,国债,地方政府债,央行票据,金融债,次级债,企业债,公司债,短期融资券,中期票据,国际机构债,可转债,可分离转债存债,政府支持债券,资产支持证券,同业拆借,回购", ','); ;
            CompanyTaxesSource.Rows.Clear();
            for (int i = 0; i < codeFields.Count - 1; i++)
            {
                System.Data.DataRow row = CompanyTaxesSource.NewRow();
                int j = 0;
                for (; j < CompanyTaxesSource.Columns.Count; j++)
                {
                    if (j == 0)
                    {
                        // Interest income rate is 0 for rows 0, 1, 14 and 15, 10 for rows 3 and
                        // 12, and 20 otherwise; row 3, for example, takes entry 4 as its Id and
                        // gets 10.
                        switch (i)
                        {
                            case 0:
                            case 1:
                            case 14:
                            case 15:
                                row[j] = 0;
                                break;
                            case 3:
                            case 12:
                                row[j] = 10;
                                break;
                            default:
                                row[j] = 20;
                                break;
                        }
                    }
                    else if (j == 1)
                    {
                        // Business tax is 33 for every category.
                        row[j] = 33;
                    }
                    else
                    {
                        row[j] = 0;
                    }
                }
                row[j-1] = codeFields[i + 1];
                CompanyTaxesSource.Rows.Add(row);
            }
        }

        /// <summary>
        /// Two columns, period then Id. Rows.Add with values fills columns in order, so each call
        /// stores a basis of 360 or 365 against a name, skipping entry 0 as the other tables do.
        /// </summary>
        public static void SetDefaultReferencePeriodSource()
        {
            IList<string> bindField = ZenraBex.StringHelper.SplitString("period", ',');
            ReferencePeriodSource = CreateDataTable(bindField);

            IList<string> codeFields = ZenraBex.StringHelper.SplitString("品种,上交所回购,深交所回购,银行间回购,银行间拆借", ','); ;
            ReferencePeriodSource.Rows.Clear();
            ReferencePeriodSource.Rows.Add(360, codeFields[1]);
            ReferencePeriodSource.Rows.Add(365, codeFields[2]);
            ReferencePeriodSource.Rows.Add(365, codeFields[3]);
            ReferencePeriodSource.Rows.Add(360, codeFields[4]);
        }

        /// <summary>
        /// Builds a single row with taxRate 33, keyed by the only name after the header.
        /// </summary>
        public static void SetDefaultOtherTaxesSource()
        {
            IList<string> bindField = ZenraBex.StringHelper.SplitString("taxRate", ',');
            OtherTaxesSource = CreateDataTable(bindField);

            IList<string> codeFields = ZenraBex.StringHelper.SplitString("税种,企业所得税", ','); ;
            OtherTaxesSource.Rows.Clear();
            OtherTaxesSource.Rows.Add(33, codeFields[1]);
        }
    }
}
