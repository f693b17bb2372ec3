using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using LanraVel;
using ZalroVo.Entity;
using ZalroVo.Model.Constant;
using ZalroVo.Model.Enum;

namespace ZalroVo.Uctrol.CustomUserControl
{
    /// <summary>
    /// 选中搜索结果的回调；url 带 modType（模块）、code（指标节点）、pcode（上级节点）
    /// </summary>
    public delegate void SearchCallBack(string label, string name, string path, string pathCode, string topicIndicator, string typeName, string url);

    /// <summary>
    /// 指标搜索框：回车后在 SearchType 所列模块的指标目录中按名称、指标ID查找，结果列在下拉菜单中，点选后回调
    /// </summary>
    public class SearchIndicatorTextBox : TextBox
    {
        private SearchCallBack _callBack;

        /// <summary>
        /// 搜索范围（模块搜索代码，逗号分隔）
        /// </summary>
        public string SearchType { get; set; }

        /// <summary>
        /// 结果按模块分类
        /// </summary>
        public bool Classify { get; set; }

        public void RegisterSearchCallBack(SearchCallBack callBack)
        {
            _callBack += callBack;
        }

        public void UnRegisterSearchCallBack(SearchCallBack callBack)
        {
            _callBack -= callBack;
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.KeyCode == Keys.Enter)
            {
                e.SuppressKeyPress = true;
                ShowResult(Search(SearchType, this.Text.Trim()));
            }
        }

        private void ShowResult(List<DataRow> rows)
        {
            ContextMenuStrip menu = new ContextMenuStrip();
            if (rows.Count == 0) menu.Items.Add("没有找到相关指标").Enabled = false;
            foreach (DataRow row in rows.Take(30))
            {
                DataRow r = row;
                string name = Convert.ToString(r["STR_MACRONAME"]);
                MacroDataType type = (MacroDataType)(int)r["MACORTYPE"];
                menu.Items.Add(string.Format("{0}  [{1}]", name, r["STR_MACROID"]), null, (s, e) =>
                {
                    string url = string.Format("EM://MacroIndustry?modType={0}&code={1}&pcode={2}", type, r["STR_MACROCODE"], r["STR_PARENTCODE"]);
                    if (_callBack != null) _callBack(name, name, string.Empty, Convert.ToString(r["STR_PARENTCODE"]), Convert.ToString(r["STR_MACROID"]), type.ToString(), url);
                });
            }
            menu.Show(this, new System.Drawing.Point(0, this.Height));
        }

        private static readonly Dictionary<string, MacroDataType> EdbSearchTypes = new Dictionary<string, MacroDataType>
        {
            { "008001001", MacroDataType.China }, { "008001002", MacroDataType.Global }, { "008001003", MacroDataType.Industry }
        };

        /// <summary>
        /// 关键字为空时无结果
        /// </summary>
        public static List<DataRow> Search(string searchType, string keyword)
        {
            List<DataRow> result = new List<DataRow>();
            if (string.IsNullOrEmpty(keyword) || string.IsNullOrEmpty(searchType)) return result;
            foreach (string code in searchType.Split(','))
            {
                // 单一模块的搜索代码对应该模块的指标目录（中国、全球、行业三库的模块都用三者合起来的搜索代码）
                MacroDataType edb;
                var types = EdbSearchTypes.TryGetValue(code.Trim(), out edb) ? new List<MacroDataType> { edb }
                    : MongoDBConstant.DictSearchType.Where(x => x.Value == code.Trim()).Select(x => x.Key).Take(1).ToList();
                foreach (MacroDataType type in types)
                {
                    DataTransmission req = new DataTransmission();
                    req.DataSource = MongoDBConstant.DicTreeSource[type];
                    req.MaxResult = int.MaxValue;
                    DataSet ds = ConstValues.App.DataQuery.Query(new List<DataTransmission> { req });
                    if (ds == null || ds.Tables.Count == 0) continue;
                    DataTable dt = ds.Tables[0];
                    if (!dt.Columns.Contains("MACORTYPE")) dt.Columns.Add("MACORTYPE", typeof(int));
                    foreach (DataRow row in dt.Rows)
                    {
                        row["MACORTYPE"] = (int)type;
                        if (Convert.ToString(row["STR_FLAG"]) == "0" &&
                            (Convert.ToString(row["STR_MACRONAME"]).Contains(keyword) || Convert.ToString(row["STR_MACROID"]) == keyword))
                        {
                            result.Add(row);
                        }
                    }
                }
            }
            return result;
        }
    }
}
