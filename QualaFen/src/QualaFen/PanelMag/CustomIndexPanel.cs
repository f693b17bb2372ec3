using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CyriTo;
using QualaFen.CustomControls.Controls;
using QualaFen.Models;
using QualaFen.Utility;
using RenviLin;

namespace QualaFen.PanelMag
{
    /// <summary>
    /// 自定义指数管理：列出已保存的自定义指数；新建/修改/删除指数（类别决定权重规则面板，见 Const.DicIndexRuleControl）；
    /// 成份从文本/Excel 文件导入，或取指数树中勾选的系统指数的最新成份。
    /// </summary>
    public class CustomIndexPanel : ControlBase
    {
        private readonly CustomIndexTradeService _service;
        private List<InOutRecord> _records = new List<InOutRecord>();
        private RuleZoneControlBase _ruleControl;

        private ListBox listIndices;
        private TextBox txtName;
        private TextBox txtCode;
        private DateTimePicker dtBase;
        private NumericUpDown numBasePoints;
        private ComboBox cmbCategory;
        private Label lblCategoryDesc;
        private TextBox txtDesc;
        private Panel panelRule;
        private DataGridView gridVarieties;
        private IndexTree indexTree;
        private Button btnNew;
        private Button btnSave;
        private Button btnDelete;
        private Button btnImport;
        private Button btnFromIndex;

        public CustomIndexPanel()
        {
            InitializeComponent();
            _service = new CustomIndexTradeService(Const.SavePath);
            cmbCategory.Items.AddRange(Const.IndexCategoryDescDic.Keys.Cast<object>().ToArray());
            cmbCategory.Format += (s, e) => e.Value = e.ListItem is IndexCategory && (IndexCategory)e.ListItem == IndexCategory.WeightNumIndex ? "权数类指数" : "权重类指数";
            cmbCategory.SelectedIndexChanged += cmbCategory_SelectedIndexChanged;
            listIndices.SelectedIndexChanged += listIndices_SelectedIndexChanged;
            btnNew.Click += (s, e) => NewIndex();
            btnSave.Click += (s, e) => ShowResult(SaveIndex());
            btnDelete.Click += (s, e) => ShowResult(DeleteIndex());
            btnImport.Click += btnImport_Click;
            btnFromIndex.Click += (s, e) => ShowResult(AddFromCheckedIndices());
            NewIndex();
            RefreshIndexList(null);
        }

        private void InitializeComponent()
        {
            this.listIndices = new ListBox { Location = new Point(8, 28), Size = new Size(200, 250), DisplayMember = "IndexName" };
            this.indexTree = new IndexTree(true) { Location = new Point(8, 310), Size = new Size(200, 270) };
            this.btnFromIndex = new Button { Text = "取勾选指数成份", Location = new Point(8, 590), Size = new Size(200, 26) };
            this.txtName = new TextBox { Location = new Point(300, 8), Size = new Size(160, 21) };
            this.txtCode = new TextBox { Location = new Point(540, 8), Size = new Size(120, 21) };
            this.dtBase = new DateTimePicker { Location = new Point(300, 36), Size = new Size(160, 21), Format = DateTimePickerFormat.Short };
            this.numBasePoints = new NumericUpDown { Location = new Point(540, 36), Size = new Size(120, 21), Maximum = 100000, Minimum = 1, DecimalPlaces = 2, Value = 1000 };
            // mono 的下拉列表行高(字高+2)比宋体的行矮时不画条目文字
            this.cmbCategory = new ComboBox { Location = new Point(300, 64), Size = new Size(160, 21), DropDownStyle = ComboBoxStyle.DropDownList, FormattingEnabled = true, ItemHeight = 18 };
            this.txtDesc = new TextBox { Location = new Point(540, 64), Size = new Size(300, 21) };
            this.lblCategoryDesc = new Label { Location = new Point(230, 92), Size = new Size(620, 32), ForeColor = Color.DimGray };
            this.panelRule = new Panel { Location = new Point(230, 128), Size = new Size(620, 330) };
            this.gridVarieties = new DataGridView { Location = new Point(230, 465), Size = new Size(620, 150), ReadOnly = true, AllowUserToAddRows = false, RowHeadersVisible = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };
            this.btnImport = new Button { Location = new Point(230, 620), Size = new Size(160, 26) };
            this.btnNew = new Button { Text = "新建", Location = new Point(560, 620), Size = new Size(90, 26) };
            this.btnSave = new Button { Text = "保存", Location = new Point(655, 620), Size = new Size(90, 26) };
            this.btnDelete = new Button { Text = "删除", Location = new Point(750, 620), Size = new Size(90, 26) };
            this.SuspendLayout();
            this.Controls.AddRange(new Control[] {
                new Label { Text = "自定义指数", Location = new Point(8, 8), AutoSize = true },
                new Label { Text = "系统指数", Location = new Point(8, 290), AutoSize = true },
                new Label { Text = "指数名称", Location = new Point(230, 11), AutoSize = true },
                new Label { Text = "指数代码", Location = new Point(475, 11), AutoSize = true },
                new Label { Text = "基日", Location = new Point(230, 39), AutoSize = true },
                new Label { Text = "基点", Location = new Point(475, 39), AutoSize = true },
                new Label { Text = "指数类别", Location = new Point(230, 67), AutoSize = true },
                new Label { Text = "说明", Location = new Point(475, 67), AutoSize = true },
                listIndices, indexTree, btnFromIndex, txtName, txtCode, dtBase, numBasePoints, cmbCategory, txtDesc,
                lblCategoryDesc, panelRule, gridVarieties, btnImport, btnNew, btnSave, btnDelete });
            this.Name = "CustomIndexPanel";
            this.AutoScroll = true;
            this.Size = new Size(860, 650);
            this.ResumeLayout(false);
        }

        private CustomIndex SelectedIndex
        {
            get { return listIndices.SelectedItem as CustomIndex; }
        }

        private void RefreshIndexList(string selectCode)
        {
            listIndices.Items.Clear();
            foreach (CustomIndex index in _service.LoadCustomIndices())
            {
                listIndices.Items.Add(index);
                if (index.IndexCode == selectCode)
                    listIndices.SelectedItem = index;
            }
        }

        private void NewIndex()
        {
            listIndices.ClearSelected();
            txtName.Text = string.Empty;
            txtCode.Text = string.Empty;
            txtDesc.Text = string.Empty;
            dtBase.Value = DateTime.Today.AddYears(-1);
            numBasePoints.Value = 1000;
            cmbCategory.SelectedItem = IndexCategory.WeightNumIndex;
            ShowVarieties(new List<InOutRecord>());
        }

        private void listIndices_SelectedIndexChanged(object sender, EventArgs e)
        {
            CustomIndex index = SelectedIndex;
            if (index == null)
                return;
            txtName.Text = index.IndexName;
            txtCode.Text = index.IndexCode;
            txtDesc.Text = index.IndexDesc;
            dtBase.Value = index.BasePeriod < dtBase.MinDate ? DateTime.Today : index.BasePeriod;
            numBasePoints.Value = (decimal)Math.Max(1, Math.Min(100000, index.BasePoints));
            cmbCategory.SelectedItem = index is WeightPercentIndex ? IndexCategory.WeightPercentIndex : IndexCategory.WeightNumIndex;
            var numIndex = index as WeightNumIndex;
            if (numIndex != null)
            {
                var numZone = (WeightNumRuleZone)_ruleControl;
                numZone.WeightNumRule = numIndex.WeightNumRule;
                numZone.OtherRule = numIndex.OtherRule;
                numZone.BondPriceRule = numIndex.BondPriceRule;
                numZone.FundPriceRule = numIndex.FundPriceRule;
            }
            var percentIndex = index as WeightPercentIndex;
            if (percentIndex != null)
            {
                var percentZone = (WeightPercentRuleZone)_ruleControl;
                percentZone.WeightPerRule = percentIndex.WeightPerRule;
                percentZone.OtherRule = percentIndex.OtherRule;
                percentZone.RateRule = percentIndex.RateRule;
                percentZone.BondPriceRule = percentIndex.BondPriceRule;
                percentZone.FundPriceRule = percentIndex.FundPriceRule;
            }
            string[] weights = _service.LoadWeights(index);
            ShowVarieties((index.IndexIngredients ?? new string[0]).Select((code, i) => new InOutRecord
            {
                CurrentVarietyInfo = DataRetriverHelper.GetLatestVarietyDynamicInfoByCode(code),
                Weight = i < weights.Length ? weights[i] : "--",
                Operate = OperateType.BringInto,
                OperateDate = index.CreateDate
            }).ToList());
        }

        private void cmbCategory_SelectedIndexChanged(object sender, EventArgs e)
        {
            IndexCategory category = (IndexCategory)cmbCategory.SelectedItem;
            lblCategoryDesc.Text = Const.IndexCategoryDescDic[category];
            panelRule.Controls.Clear();
            if (_ruleControl != null)
                _ruleControl.WeightRuleChanged -= ruleControl_WeightRuleChanged;
            _ruleControl = Const.DicIndexRuleControl[category];
            _ruleControl.WeightRuleChanged += ruleControl_WeightRuleChanged;
            _ruleControl.Dock = DockStyle.Fill;
            ruleControl_WeightRuleChanged(_ruleControl, 0);
            panelRule.Controls.Add(_ruleControl);
        }

        /// <summary>
        /// 自定义股数/权重规则下，导入的文件须带权重
        /// </summary>
        private void ruleControl_WeightRuleChanged(object sender, int ruleIndex)
        {
            btnImport.Text = IsCustomWeightRule() ? "导入成份(代码,权重)..." : "导入成份(代码)...";
        }

        private void ShowVarieties(List<InOutRecord> records)
        {
            _records = records;
            gridVarieties.DataSource = DataTransformHelper.TransformRecord2Table(records);
        }

        /// <summary>
        /// 导入成份文件：.xls/.xlsx 读第一个工作表 A、B 列（第二行起），其他按文本读（每行"代码,权重"）；返回错误讯息，成功时为空
        /// </summary>
        private string ImportFile(string fileName)
        {
            string ext = Path.GetExtension(fileName).ToLowerInvariant();
            // 自定义股数/权重规则要求文件带权重
            ImportFileContentType contentType = IsCustomWeightRule() ? ImportFileContentType.CodeWeight : ImportFileContentType.Code;
            string message;
            List<InOutRecord> records = (ext == ".xls" || ext == ".xlsx")
                ? IOFileHelper.GetVarietiesByExcel(fileName, contentType, out message)
                : IOFileHelper.GetVarietiesByTextFile(fileName, contentType, ',', out message);
            if (records == null || !string.IsNullOrEmpty(message))
                return string.IsNullOrEmpty(message) ? "文件无法导入" : message;
            ShowVarieties(records);
            return string.Empty;
        }

        private bool IsCustomWeightRule()
        {
            var num = _ruleControl as WeightNumRuleZone;
            if (num != null)
                return num.WeightNumRule == WeightNumRuleType.CustomShare;
            var percent = _ruleControl as WeightPercentRuleZone;
            return percent != null && percent.WeightPerRule == WeightPercentRuleType.CustomShare;
        }

        private void btnImport_Click(object sender, EventArgs e)
        {
            using (var dialog = new OpenFileDialog { Filter = Const.ImportFileFilter })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    ShowResult(ImportFile(dialog.FileName));
            }
        }

        /// <summary>
        /// 取指数树中勾选的系统指数的最新成份，加入成份列表（已有的代码不重复）
        /// </summary>
        private string AddFromCheckedIndices()
        {
            List<Index> indices = indexTree.SelectIndexs.Where(i => i != null).ToList();
            if (indices.Count == 0)
                return "请在指数树中勾选指数";
            var records = new List<InOutRecord>(_records);
            foreach (Index index in indices)
            {
                DataTable members = DataRetriveHelper.GetSysLastestVarieryBaseData(index.INDEXCODE);
                foreach (DataRow row in members.Rows)
                {
                    string code = row["SECURITYCODE"].ToString();
                    if (code.Length == 0 || records.Any(r => r.CurrentVarietyInfo.CurrentVariety.VarietyCode == code))
                        continue;
                    records.Add(new InOutRecord
                    {
                        CurrentVarietyInfo = DataRetriverHelper.GetLatestVarietyDynamicInfoByCode(code),
                        Weight = row["SECINDEXR"].ToString(),
                        Operate = OperateType.Add,
                        OperateDate = DateTime.Now
                    });
                }
            }
            ShowVarieties(records);
            return string.Empty;
        }

        /// <summary>
        /// 保存界面上的指数：列表中选中的指数且代码未改时修改，否则新建；返回错误讯息，成功时为空
        /// </summary>
        private string SaveIndex()
        {
            if (string.IsNullOrEmpty(txtName.Text.Trim()) || string.IsNullOrEmpty(txtCode.Text.Trim()))
                return "请输入指数名称和指数代码";
            if (_records.Count == 0)
                return "指数没有成份";
            IndexCategory category = (IndexCategory)cmbCategory.SelectedItem;
            CustomIndex index = category == IndexCategory.WeightNumIndex ? new WeightNumIndex() : new WeightPercentIndex();
            index.IndexName = txtName.Text.Trim();
            index.IndexCode = txtCode.Text.Trim();
            index.IndexDesc = txtDesc.Text;
            index.BasePeriod = dtBase.Value.Date;
            index.BasePoints = (double)numBasePoints.Value;
            index.Creator = Authentication.UserID;
            index.CreateDate = SelectedIndex != null ? SelectedIndex.CreateDate : DateTime.Now;
            index.IndexIngredients = _records.Select(r => r.CurrentVarietyInfo.CurrentVariety.VarietyCode).ToArray();
            try
            {
                _ruleControl.UpdateIndexInfo(index);
            }
            catch (FormatException)
            {
                return "规则中的数值无效";
            }
            bool modify = SelectedIndex != null && SelectedIndex.IndexCode == index.IndexCode;
            bool done = modify ? _service.ModifyCustomIndex(index) : _service.SaveCustomIndex(index);
            if (!done)
                return modify ? "指数不存在：" + index.IndexCode : "指数代码已存在：" + index.IndexCode;
            _service.SaveWeights(index, _records.Select(r => r.Weight));
            RefreshIndexList(index.IndexCode);
            return string.Empty;
        }

        private string DeleteIndex()
        {
            CustomIndex index = SelectedIndex;
            if (index == null)
                return "请选择要删除的指数";
            if (!_service.DelCustomIndex(index))
                return "指数不存在：" + index.IndexCode;
            RefreshIndexList(null);
            NewIndex();
            return string.Empty;
        }

        /// <summary>
        /// 规则面板是 Const 中共用的实例，关闭本面板时不随之释放
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
                panelRule.Controls.Clear();
            base.Dispose(disposing);
        }

        private void ShowResult(string message)
        {
            if (!string.IsNullOrEmpty(message))
                MessageBox.Show(this, message, "自定义指数", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }
    }
}
