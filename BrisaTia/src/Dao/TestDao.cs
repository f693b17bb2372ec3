/*
 * Supplies fixed in-memory sample DataTables and runs a few filtered queries against the
 * application's data service. Each sample method builds a new table on every call, adds columns by
 * name only and fills rows by hand, so every value is stored as a string. The category table links
 * rows through ID and PID. The configuration XML in the information table names the same columns
 * that the other sample tables provide. The query methods share one static IApp: each sends a
 * single DataTransmission and returns the first result table, or null when nothing comes back.
 */
using System.Collections.Generic;
using System.Data;
using LanraVel;
using BrisaTia.Utils;
using CyriTo;

namespace BrisaTia.Dao
{
    /// <summary>
    /// Every member is static, so instances carry no state; the only shared state is the app field,
    /// which only the query methods read.
    /// </summary>
    public class TestDao
    {
        /// <summary>
        /// Resolved through ServiceHelper when the type's static fields are initialised, so all
        /// query methods share one IApp; an exception thrown here surfaces as a
        /// TypeInitializationException.
        /// </summary>
        static IApp app = ServiceHelper.GetService<IApp>();

        /// <summary>
        /// Builds a three-row sample with ID, TITLE, RANK and CONTENT; ID and RANK both run 1 to 3
        /// and are held as strings, because columns added by name alone default to the string type.
        /// </summary>
        public static DataTable GetDataTable()
        {
            DataTable dt = new DataTable("dtTest");
            dt.Columns.Add("ID");
            dt.Columns.Add("TITLE");
            dt.Columns.Add("RANK");
            dt.Columns.Add("CONTENT");

            // NewRow returns a row with the table's schema that joins the table only at Rows.Add;
            // the index assignments follow the column order added above (0 = ID, 1 = TITLE, 2 =
            // RANK, 3 = CONTENT).
            DataRow dr1 = dt.NewRow();
            dr1[0] = "1";
            dr1[1] = "长江证券发布新闻";
            dr1[2] = "1";
            // The CONTENT text is joined from two literals, and the result is the same text the
            // single-row overload stores for its row.
            dr1[3] = "基金指数探"+ "低60日均线后反弹，成交量有所放大，但力道偏弱。短期市场仍将反复震荡等待短期均线下行后再行攻占则更为有利。继续观望，轻仓者可逐步择吉介入，中线仍需等待确定性买点。";
            dt.Rows.Add(dr1);

            DataRow dr2 = dt.NewRow();
            dr2[0] = "2";
            dr2[1] = "中银国际增发";
            dr2[2] = "2";
            dr2[3] = "从目前公布的基金净值来看，周一非交易型开放式基金跌多涨少，但略有企稳迹象，净值增长居前的是景顺长城精选、荷银稳定、博时第三产业、景顺鼎益、大成精选增值。";
            dt.Rows.Add(dr2);

            DataRow dr3 = dt.NewRow();
            dr3[0] = "3";
            dr3[1] = "交易型基金";
            dr3[2] = "3";
            dr3[3] = "周一，基金指数探低60日均线反弹，全日以跳低下影阳线报收，成交量有所放大。上证基金收于4568.40点，下跌1.25%；深证基金指数收于4529.06点，下跌1.19%。沪深两市基金成交额分别为167321万元、111438万元，合计278759万元，较上个交易日增加25.7%。";
            dt.Rows.Add(dr3);

            return dt;
        }
        /// <summary>
        /// Same table name and four columns as the parameterless overload, but filled with only
        /// that overload's first row, so callers get a one-row table.
        /// </summary>
        public static DataTable GetDataTable(string sql)
        {
            DataTable dt = new DataTable("dtTest");
            dt.Columns.Add("ID");
            dt.Columns.Add("TITLE");
            dt.Columns.Add("RANK");
            dt.Columns.Add("CONTENT");
          
            DataRow dr1 = dt.NewRow();
            dr1[0] = "1";
            dr1[1] = "长江证券发布新闻";
            dr1[2] = "1";
            dr1[3] = "基金指数探低60日均线后反弹，成交量有所放大，但力道偏弱。短期市场仍将反复震荡等待短期均线下行后再行攻占则更为有利。继续观望，轻仓者可逐步择吉介入，中线仍需等待确定性买点。";
            dt.Rows.Add(dr1);


            return dt;
        }

        /// <summary>
        /// Two-row table pairing SECURITYCODE with SECURITYSHORTNAME; both codes are six-digit
        /// strings, held as text like every column in this class.
        /// </summary>
        public static DataTable TestData()
        {
            DataTable dt = new DataTable("dtTest");
            dt.Columns.Add("SECURITYCODE");
            dt.Columns.Add("SECURITYSHORTNAME");
            DataRow dr1 = dt.NewRow();
            dr1[0] = "600409";
            dr1[1] = "三友化工";
            dt.Rows.Add(dr1);
            DataRow dr2 = dt.NewRow();
            dr2[0] = "300059";
            dr2[1] = "示例财经";
            dt.Rows.Add(dr2);
            return dt;
        }

        /// <summary>
        /// Hands the query text straight to UrlQueryUtils.Query and returns its table unchanged; it
        /// builds nothing itself, so what comes back on an empty or failed query depends entirely
        /// on that helper.
        /// </summary>
        public static DataTable TestDataSource(string sql)
        {
            return UrlQueryUtils.Query(sql);
         }
        /// <summary>
        /// 时间	开盘价	最高价	最低价	收盘价
        //2012/3/2	9.55	9.7	9.54	9.69
        //2012/3/1	9.5	9.59	9.49	9.55
        //2012/2/29	9.67	9.67	9.51	9.54
        //2012/2/28	9.48	9.7	9.46	9.66
        //2012/2/27	9.57	9.62	9.45	9.48
        //2012/2/24	9.35	9.53	9.31	9.51
        //2012/2/23	9.32	9.4	9.28	9.33
        //2012/2/22	9.28	9.36	9.2	9.32
        //2012/2/21	9.27	9.31	9.2	9.28
        //2012/2/20	9.41	9.41	9.25	9.26
        //2012/2/17	9.25	9.31	9.2	9.26
        //2012/2/16	9.25	9.28	9.14	9.19
        //2012/2/15	9.16	9.29	9.14	9.23
        //2012/2/14	9.24	9.28	9.13	9.19
        //2012/2/13	9.25	9.37	9.18	9.27
        /// </summary>
        public static DataTable GetStockPriceData()
        {
            // The chart series in the second CONFIGXML of GetOfficeInfo use exactly these column
            // names (时间, 开盘价, 盘高, 盘低, 收盘价).
            DataTable dt = new DataTable("dtStockPrice");
            dt.Columns.Add("时间");
            dt.Columns.Add("开盘价");
            dt.Columns.Add("盘高");
            dt.Columns.Add("盘低");
            dt.Columns.Add("收盘价");

            // Fifteen daily rows are added in ascending time order, the reverse of the summary's
            // listing. Reusing the single dr variable works because each NewRow call returns a
            // separate row, and the previous row is already in the table.
            DataRow dr = dt.NewRow();
            dr[0] = "2012/2/13";
            dr[1] = "9.25";
            dr[2] = "9.37";
            dr[3] = "9.18";
            dr[4] = "9.27";
            dt.Rows.Add(dr);

            dr = dt.NewRow();
            dr[0] = "2012/2/14";
            dr[1] = "9.24";
            dr[2] = "9.28";
            dr[3] = "9.13";
            dr[4] = "9.19";
            dt.Rows.Add(dr);

            dr = dt.NewRow();
            dr[0] = "2012/2/15";
            dr[1] = "9.16";
            dr[2] = "9.29";
            dr[3] = "9.14";
            dr[4] = "9.23";
            dt.Rows.Add(dr);

            dr = dt.NewRow();
            dr[0] = "2012/2/16";
            dr[1] = "9.25";
            dr[2] = "9.28";
            dr[3] = "9.14";
            dr[4] = "9.19";
            dt.Rows.Add(dr);

            dr = dt.NewRow();
            dr[0] = "2012/2/17";
            dr[1] = "9.25";
            dr[2] = "9.31";
            dr[3] = "9.2";
            dr[4] = "9.26";
            dt.Rows.Add(dr);

            dr = dt.NewRow();
            dr[0] = "2012/2/20";
            dr[1] = "9.41";
            dr[2] = "9.41";
            dr[3] = "9.25";
            dr[4] = "9.26";
            dt.Rows.Add(dr);

            dr = dt.NewRow();
            dr[0] = "2012/2/21";
            dr[1] = "9.27";
            dr[2] = "9.31";
            dr[3] = "9.2";
            dr[4] = "9.28";
            dt.Rows.Add(dr);

            dr = dt.NewRow();
            dr[0] = "2012/2/22";
            dr[1] = "9.28";
            dr[2] = "9.36";
            dr[3] = "9.2";
            dr[4] = "9.32";
            dt.Rows.Add(dr);

            dr = dt.NewRow();
            dr[0] = "2012/2/23";
            dr[1] = "9.32";
            dr[2] = "9.4";
            dr[3] = "9.28";
            dr[4] = "9.33";
            dt.Rows.Add(dr);

            dr = dt.NewRow();
            dr[0] = "2012/2/24";
            dr[1] = "9.35";
            dr[2] = "9.53";
            dr[3] = "9.31";
            dr[4] = "9.51";
            dt.Rows.Add(dr);

            dr = dt.NewRow();
            dr[0] = "2012/2/27";
            dr[1] = "9.57";
            dr[2] = "9.62";
            dr[3] = "9.45";
            dr[4] = "9.48";
            dt.Rows.Add(dr);

            dr = dt.NewRow();
            dr[0] = "2012/2/28";
            dr[1] = "9.48";
            dr[2] = "9.7";
            dr[3] = "9.46";
            dr[4] = "9.66";
            dt.Rows.Add(dr);

            dr = dt.NewRow();
            dr[0] = "2012/2/29";
            dr[1] = "9.67";
            dr[2] = "9.67";
            dr[3] = "9.51";
            dr[4] = "9.54";
            dt.Rows.Add(dr);

            dr = dt.NewRow();
            dr[0] = "2012/3/1";
            dr[1] = "9.5";
            dr[2] = "9.59";
            dr[3] = "9.49";
            dr[4] = "9.55";
            dt.Rows.Add(dr);

            dr = dt.NewRow();
            dr[0] = "2012/3/2";
            dr[1] = "9.55";
            dr[2] = "9.7";
            dr[3] = "9.54";
            dr[4] = "9.69";
            dt.Rows.Add(dr);

            // Prices are strings too, so a consumer needing numbers must parse them; for example,
            // the first row's high comes back as the text "9.37".
            return dt;
        }

        /// <summary>
        /// Chart-shaped sample: TITLE labels each row, while RANK, REVENUE and SPEND are the names
        /// that the chart in GetOfficeInfo's first CONFIGXML lists as series, with TITLE as its
        /// legend.
        /// </summary>
        public static DataTable GetMultiDataTable()
        {
            DataTable dt = new DataTable("dtTest");
            dt.Columns.Add("TITLE");
            dt.Columns.Add("RANK");
            dt.Columns.Add("REVENUE");
            dt.Columns.Add("SPEND");

            DataRow dr1 = dt.NewRow();
            dr1[0] = "长江证券发布新闻";
            dr1[1] = "12";
            dr1[2] = "20.5";
            dr1[3] = "10.5";
            dt.Rows.Add(dr1);

            DataRow dr2 = dt.NewRow();
            dr2[0] = "中银国际增发";
            // RANK holds fractional values here (25.8, 38.9), unlike the whole numbers in
            // GetDataTable, and is still stored as text.
            dr2[1] = "25.8";
            dr2[2] = "19.5";
            dr2[3] = "18.5";
            dt.Rows.Add(dr2);

            DataRow dr3 = dt.NewRow();
            dr3[0] = "交易型基金";
            dr3[1] = "38.9";
            dr3[2] = "40.3";
            dr3[3] = "100.5";
            dt.Rows.Add(dr3);

            return dt;
        }

        #region 测试
        /// <summary>
        /// Seven-row category tree: PID holds the parent row's ID, and CATEGORYCODE extends the
        /// parent's code by three digits. For example, ID 21 has PID 5, and code 001001001 plus 001
        /// gives 001001001001.
        /// </summary>
        public static DataTable GetOfficeType()
        {
            DataTable dt = new DataTable("OFF_WORDCOMCATEGORY");
            dt.Columns.Add("ID");
            dt.Columns.Add("PID");
            dt.Columns.Add("CATEGORYCODE");
            dt.Columns.Add("PRODUCTTYPE");
            dt.Columns.Add("CNAME");
            dt.Columns.Add("ENAME");
            dt.Columns.Add("STATUS");
            dt.Columns.Add("NOTES");
            dt.Columns.Add("ENTRYTIME");
            dt.Columns.Add("UPDATETIME");
            dt.Columns.Add("UPDATEID");
            dt.Columns.Add("UPDATEPERSON");

            // Rows are not added parent-first: the root (ID 2, PID -1, code 001) is added last.
            // Code walking these rows in order cannot assume it has seen a parent before its
            // children.
            DataRow dr1 = dt.NewRow();
            dr1[0] = "3";
            dr1[1] = "2";
            dr1[2] = "001001";
            dr1[3] = "1";
            dr1[4] = "股票";
            dr1[5] = "STOCK1";
            dr1[6] = "1";
            // NOTES, ENTRYTIME, UPDATETIME and UPDATEPERSON are empty strings, not DBNull, in
            // every row of this table.
            dr1[7] = "";
            dr1[8] = "";
            dr1[9] = "";
            dr1[10] = "1";
            dr1[11] = "";
            dt.Rows.Add(dr1);

            DataRow dr2 = dt.NewRow();
            dr2[0] = "4";
            dr2[1] = "2";
            dr2[2] = "001002";
            dr2[3] = "1";
            dr2[4] = "基金";
            dr2[5] = "FUND";
            dr2[6] = "1";
            dr2[7] = "";
            dr2[8] = "";
            dr2[9] = "";
            dr2[10] = "1";
            dr2[11] = "";
            dt.Rows.Add(dr2);

            DataRow dr3 = dt.NewRow();
            dr3[0] = "5";
            dr3[1] = "3";
            dr3[2] = "001001001";
            dr3[3] = "1";
            dr3[4] = "基本信息";
            dr3[5] = "BASICINFO";
            dr3[6] = "1";
            dr3[7] = "";
            dr3[8] = "";
            dr3[9] = "";
            dr3[10] = "1";
            dr3[11] = "";
            dt.Rows.Add(dr3);

            DataRow dr4 = dt.NewRow();
            dr4[0] = "21";
            dr4[1] = "5";
            dr4[2] = "001001001001";
            dr4[3] = "1";
            dr4[4] = "测试";
            dr4[5] = "test1";
            dr4[6] = "1";
            dr4[7] = "";
            dr4[8] = "";
            dr4[9] = "";
            dr4[10] = "1";
            dr4[11] = "";
            dt.Rows.Add(dr4);

            DataRow dr5 = dt.NewRow();
            dr5[0] = "22";
            dr5[1] = "4";
            dr5[2] = "001002001";
            dr5[3] = "1";
            dr5[4] = "基本信息";
            dr5[5] = "BASICINFO";
            dr5[6] = "1";
            dr5[7] = "";
            dr5[8] = "";
            dr5[9] = "";
            dr5[10] = "1";
            dr5[11] = "";
            dt.Rows.Add(dr5);

            // ID 10018733 sits under ID 3 beside ID 5 (code 001001002 next to 001001001) and is
            // the only row whose UPDATEID is 0.
            DataRow dr6 = dt.NewRow();
            dr6[0] = "10018733";
            dr6[1] = "3";
            dr6[2] = "001001002";
            dr6[3] = "1";
            dr6[4] = "主营构成";
            dr6[5] = "INPUTSTRUCT1";
            dr6[6] = "1";
            dr6[7] = "";
            dr6[8] = "";
            dr6[9] = "";
            dr6[10] = "0";
            dr6[11] = "";
            dt.Rows.Add(dr6);

            // PID -1 marks the root, and its code 001 is the value that GetTypeByCode2 filters
            // PCATEGORYCODE on.
            DataRow dr7 = dt.NewRow();
            dr7[0] = "2";
            dr7[1] = "-1";
            dr7[2] = "001";
            dr7[3] = "1";
            dr7[4] = "业务组件类型";
            dr7[5] = "YEWUZUJIANLEIXING";
            dr7[6] = "1";
            dr7[7] = "";
            dr7[8] = "";
            dr7[9] = "";
            dr7[10] = "1";
            dr7[11] = "";
            dt.Rows.Add(dr7);

            return dt;
        }

        /// <summary>
        /// Two information rows whose CATEGORYCODE values, 001001001 and 001001001001, match
        /// categories ID 5 and ID 21 in GetOfficeType. CONFIGXML holds an XML layout of controls,
        /// and PARAMETERS is empty in both rows.
        /// </summary>
        public static DataTable GetOfficeInfo()
        {
            DataTable dt = new DataTable("OFF_WORDCOMINFORMATION");
            dt.Columns.Add("ID");
            dt.Columns.Add("CATEGORYCODE");
            dt.Columns.Add("CNAME");
            dt.Columns.Add("ENAME");
            dt.Columns.Add("CONFIGXML");
            dt.Columns.Add("PARAMETERS");
            dt.Columns.Add("STATUS");
            dt.Columns.Add("NOTES");
            dt.Columns.Add("ENTRYTIME");
            dt.Columns.Add("UPDATETIME");
            dt.Columns.Add("UPDATEID");
            dt.Columns.Add("UPDATEPERSON");

            DataRow dr1 = dt.NewRow();
            dr1[0] = "10018971";
            dr1[1] = "001001001";
            dr1[2] = "资金矿业";
            dr1[3] = "601899";
            // The XML uses single-quoted attributes, so the verbatim string needs no doubled
            // quotes. The paragraph placeholders {TITLE}, {ID}, {CONTENT} and {RANK} and the table
            // body cells name GetDataTable columns, while the chart series name GetMultiDataTable
            // columns. The first body cell lists two columns, ID and RANK, against a format with
            // the two placeholders {0} and {1}.
            dr1[4] = @"<?xml version='1.0' encoding='utf-8' ?>
<controls>
  <control title='content' tag='content'  type='paragraph' datasource='' >
    <paragraph styleId='标题 3'>{TITLE}_这是测试标题哈{ID}</paragraph>
    <paragraph styleId='标题 5'>{CONTENT}_这是测试内容哈{RANK}</paragraph>
  </control>

  <control title='table' tag='table' ID='testTable' type='table' styleId='中等深浅底纹 1 - 强调文字颜色 6' isRecursionStyle='1' datasource=''>
    <thead>
      <tr>
        <td styleId=''>序号(万)</td>
        <td styleId=''>标题</td>
        <td styleId=''>排名</td>
        <td styleId=''>内容</td>
      </tr> 
    </thead>
    <tbody>
      <tr>
        <td format='测试一下ID,{0},Rank{1}' toString='Divid_1000_C,N'>ID,RANK</td>
        <td dataType='string'>TITLE</td>
        <td dataType='string'>RANK</td>
        <td dataType='string'>CONTENT</td>
      </tr>
    </tbody> 
  </control>
  <!--图片-->
  <control title='picture' tag='pic' ID='testPicture' type='picture' datasource='E:\sh.jpg' />
  
  <!--图表-->
  <!--chartType  线图 4 ,饼图 5,  柱状图 51, 三维线图 4101，三维饼图 -4102，三维柱状图 54-->
  <!--chartStyle  取值1-48 参见word中的图表样式-->
  <!--layoutType 取值1-10 参见word中图标布局-->
  <control title='chart' tag='chart' ID='testChart' type='chart' chartCaption='收入图' chartType='51' layoutType='1' chartStyle='2'  showDataLabel='1' datasource=''>
    <lengend data='TITLE'/>
    <dataseries>
      <series data='RANK' chartType='4'/>
      <series data='REVENUE' chartType='51'/>
      <series data='SPEND' chartType='4'/>
    </dataseries>
  </control>
</controls>";
            dr1[5] = @"";
            dr1[6] = "1";
            dr1[7] = "股票资金矿业的基本信息";
            // ENTRYTIME is stored as a plain string rather than a DateTime, like every other
            // column here.
            dr1[8] = "2011-12-13 15:11:17";
            dr1[9] = "";
            dr1[10] = "0";
            dr1[11] = "100398";
            dt.Rows.Add(dr1);

            // The second configuration declares params and a named datasource d1 whose url carries
            // the param tokens, and it arranges its controls in groups. The table group binds to
            // d1, so its cells name query columns such as COMPANYCODE, not columns of any sample
            // table in this class; its chart series use the GetStockPriceData column names.
            DataRow dr2 = dt.NewRow();
            dr2[0] = "10018972";
            dr2[1] = "001001001001";
            dr2[2] = "测试";
            dr2[3] = "测试";
            // Inside the url attribute, each & is written as &amp; so the document parses as XML.
            // The {stockcode} and {currentdate} tokens match the param names declared above.
            dr2[4] = @"<?xml version='1.0' encoding='utf-8'?>
 <!--type 有contentcontrol 占位符 ,shapescontrol文本框 -->
<controls id='test' type='contentcontrol' >
<!--公共参数 stockcode 股票代码 currentdate 日期  startdate enddate 起止日期-->
<params>
    <param name='stockcode' description='股票代码' type='193' defaultVaule='100111000000620'></param>
	<param name='currentdate' description='交易日期' type='118' defaultVaule='2010-12-31'></param>
</params>


<datasources>
   <datasource id ='d1' url='Query?URLTYPE=EMURL&amp;dataName=SPE_BALANCESHEET&amp;top=10&amp;eq$COMPANYCODE={stockcode}&amp;eqdate$DAT_YILINGBAOGAOQI={currentdate}' />
</datasources>

<group name='日期'>
    <control title='date'  type='date' ID='testDate' format='yyyy年MM月dd日 HH时mm分ss秒' datasource=''></control>
</group>

<group name='标题'>
    <control title='content' width='600' height='300'  type='paragraph' ID='testParagraph' datasource=''>
        <paragraph styleId='标题 3'>{TITLE}_这是测试标题哈{ID}</paragraph>
        <paragraph styleId='标题 5'>{CONTENT}_这是测试内容哈{RANK}</paragraph>
    </control>
</group>

<group name='表格图片' datasource='d1'>
    <control title='table' width='600' height='300'  ID='testTable' type='table' styleId='中等深浅底纹 1 - 强调文字颜色 6'>
       <thead> 
          <tr>
            <td styleId=''>序号(万)</td>
            <td styleId=''>标题</td>
            <td styleId=''>排名</td>
            <td styleId=''>内容</td>
          </tr> 
        </thead>
        <tbody>
          <tr>
            <td format='测试一下Code,{0},Name{1}' toString='Divid_1000_C,N'>COMPANYCODE,COMPANYNAME</td>
            <td dataType='string'>COMPANYNAME</td>
            <td dataType='string'>DEC_YILINZONGZICHAN</td>
            <td dataType='string'>DEC_YILINZONGFUZHAI</td>
          </tr>
        </tbody> 
    </control>

    <control title='chart'  ID='testChart' type='chart' chartCaption='收入图' 
               chartType='89' layoutType='1' chartStyle='2'  showDataLabel='1' datasource=''>
        <lengend data='时间'/>
        <dataseries>
          <series data='开盘价' />
          <series data='盘高' />
          <series data='盘低' />
          <series data='收盘价' />
        </dataseries>
    </control>
</group>

</controls>";

            // As in the first row, PARAMETERS is empty and the remaining fields are strings,
            // including UPDATEID.
            dr2[5] = @"";
            dr2[6] = "1";
            dr2[7] = "abc";
            dr2[8] = "2011-12-13 15:20:14";
            dr2[9] = "";
            dr2[10] = "0";
            dr2[11] = "100398";
            dt.Rows.Add(dr2);

            return dt;

        }

        /// <summary>
        /// Sends one request for the given data source, filtered on ISSHOWMENU equal to 1, through
        /// the shared app. When no table or no row comes back it returns null rather than an empty
        /// table, so callers must check for null before reading rows.
        /// </summary>
        public static DataTable GetInformation(string datasource)
        {
            DataTransmission trans = new DataTransmission();
            trans.DataSource = datasource;
            // ISSHOWMENU is compared with the integer 1, not the string "1", and all five query
            // methods below use this same filter.
            trans.Filters.Add(Expression.Eq("ISSHOWMENU", 1));
            List<DataTransmission> tranList = new List<DataTransmission>();
            tranList.Add(trans);
            // Query takes a list, so even a single request is wrapped in one; only the first table
            // of the returned DataSet is ever read.
            DataSet ds = app.DataQuery.Query(tranList);
            // Because || short-circuits, the Tables.Count test runs first, so Tables[0] is never
            // indexed on a DataSet that has no tables.
            if (ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
            {
                return null;
            }
            return ds.Tables[0];
        }

        /// <summary>
        /// Same request as GetInformation plus an equality filter on CATEGORYCODE; both filters go
        /// into the Filters collection of the one request, and the null-on-empty rule is unchanged.
        /// </summary>
        public static DataTable GetTypeByCode(string datasource, string code)
        {
            DataTransmission trans = new DataTransmission();
            trans.DataSource = datasource;
            trans.Filters.Add(Expression.Eq("CATEGORYCODE", code));
            trans.Filters.Add(Expression.Eq("ISSHOWMENU", 1));
            List<DataTransmission> tranList = new List<DataTransmission>();
            tranList.Add(trans);
            DataSet ds = app.DataQuery.Query(tranList);
            if (ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
            {
                return null;
            }
            return ds.Tables[0];
        }

        /// <summary>
        /// Differs from GetTypeByCode only in using Expression.Like for CATEGORYCODE; the code
        /// string is passed to Like exactly as the caller gives it.
        /// </summary>
        public static DataTable GetInformation2(string datasource, string code)
        {
            DataTransmission trans = new DataTransmission();
            trans.DataSource = datasource;
            trans.Filters.Add(Expression.Like("CATEGORYCODE", code));
            trans.Filters.Add(Expression.Eq("ISSHOWMENU", 1));
            List<DataTransmission> tranList = new List<DataTransmission>();
            tranList.Add(trans);
            DataSet ds = app.DataQuery.Query(tranList);
            if (ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
            {
                return null;
            }
            return ds.Tables[0];
        }

        /// <summary>
        /// Filters on PCATEGORYCODE instead of CATEGORYCODE, so it returns rows whose PCATEGORYCODE
        /// equals code, or null when none match.
        /// </summary>
        public static DataTable GetTypeByCode3(string datasource, string code)
        {
            DataTransmission trans = new DataTransmission();
            trans.DataSource = datasource;
            trans.Filters.Add(Expression.Eq("PCATEGORYCODE", code));
            trans.Filters.Add(Expression.Eq("ISSHOWMENU", 1));
            List<DataTransmission> tranList = new List<DataTransmission>();
            tranList.Add(trans);
            DataSet ds = app.DataQuery.Query(tranList);
            if (ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
            {
                return null;
            }
            return ds.Tables[0];
        }

        /// <summary>
        /// Fixed-argument form of GetTypeByCode3 with code "001", which is the CATEGORYCODE of the
        /// root row in GetOfficeType's sample tree.
        /// </summary>
        public static DataTable GetTypeByCode2(string datasource)
        {
            DataTransmission trans = new DataTransmission();
            trans.DataSource = datasource;
            trans.Filters.Add(Expression.Eq("PCATEGORYCODE", "001"));
            trans.Filters.Add(Expression.Eq("ISSHOWMENU", 1));
            List<DataTransmission> tranList = new List<DataTransmission>();
            tranList.Add(trans);
            DataSet ds = app.DataQuery.Query(tranList);
            if (ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
            {
                return null;
            }
            return ds.Tables[0];
        }
        #endregion
    }
}
