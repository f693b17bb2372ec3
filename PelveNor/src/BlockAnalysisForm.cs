using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;
using CyriTo;
using LanraVel;
using QuateMex.DataService;
using QuateMex.Entity;
using QuateMex.Util;
using PelveNor.Utils;

namespace PelveNor
{
    /// <summary>
    /// 板块指标分析窗口：左侧板块树与板块指标树，右侧板块结果列表(ResultListControl)；
    /// 双击板块加入列表，双击指标加入指标列，"计算"按板块取指标值。我的模板存于 UserInfoDir\BlockAnalysis。
    /// </summary>
    public partial class BlockAnalysisForm : EMBaseForm, IndexDataCallBack
    {
        private IApp App = ServiceHelper.GetService<IApp>();
        private List<int> requests = new List<int>();
        private object dataLock = new object();

        /// <summary>
        /// 模板目录文件
        /// </summary>
        private string ModuleListFile
        {
            get { return Path.Combine(Authentication.UserInfoDir, @"BlockAnalysis\EMAnalysisModules.xml"); }
        }

        public BlockAnalysisForm()
        {
            InitializeComponent();
            resultListControl1.AnalysisMainForm = this;
        }

        private void BlockAnalysisForm_Load(object sender, EventArgs e)
        {
            Directory.CreateDirectory(Path.Combine(Authentication.UserInfoDir, "BlockAnalysis"));
            blockTreeList1.BindSysTreeList(EBlockCategory.BK_ALL);
            blockTreeList1.OnTreeListDoubleClick += new TorroVan.Event.TreeListCustomEvent.TreeListDoubleClickEventHandle(blockTreeList1_OnTreeListDoubleClick);
            Hashtable parameters = new Hashtable();
            parameters["modType"] = "BlockBrowser";
            analysisTree1.AnalysisUrlParameters = parameters;
            analysisTree1.BindSysTreeList("BlockBrowser");
            analysisTree1.OnTreeListDoubleClick += new EventHandler(analysisTree1_OnTreeListDoubleClick);
            UserModuleManager.AddBlockAnalysisForm(this);
            SetBarDeleteModel(false);
        }

        #region 供结果列表与模板管理调用
        /// <summary>
        /// 选中的是板块(第一层)时才能删除板块
        /// </summary>
        public void SetBarDeleteModel(bool canDelete)
        {
            btnDeleteBlock.Enabled = canDelete;
        }

        /// <summary>
        /// 重新读取我的模板列表
        /// </summary>
        public void ReBindUserModuleTree()
        {
            List<AnalysisModuleModel> modules = AnalysisModuleXmlHandle.GetFromXml(ModuleListFile);
            resultListControl1.AnalysisModuleList = modules;
            cmbModules.Items.Clear();
            foreach (AnalysisModuleModel model in modules)
            {
                cmbModules.Items.Add(model.Name);
            }
        }
        #endregion

        #region 树的双击
        private void blockTreeList1_OnTreeListDoubleClick(object sender, MouseEventArgs e, BindingType rows)
        {
            resultListControl1.AddBlocks(sender, e);
        }

        private void analysisTree1_OnTreeListDoubleClick(object sender, EventArgs e)
        {
            BindingType rows = sender as BindingType;
            if (rows == null || rows.Category == "1")
            {
                return;
            }
            Indicator indicator = rows.Entity as Indicator;
            if (indicator != null)
            {
                resultListControl1.InsertIndexIntoList(indicator, true, rows);
            }
        }
        #endregion

        #region 按钮
        private void btnCalculate_Click(object sender, EventArgs e)
        {
            if (resultListControl1.DataSource.Rows.Count == 0)
            {
                App.ShowMessageBox("提示", "请选择板块!", MessageBoxButtonType.OK, MessageBoxFormType.InformationInfo);
                return;
            }
            List<DataTransPara> paras = resultListControl1.GetDataTransParaList();
            if (paras.Count == 0)
            {
                App.ShowMessageBox("提示", "请选择指标!", MessageBoxButtonType.OK, MessageBoxFormType.InformationInfo);
                return;
            }
            List<string> blockIds = new List<string>();
            foreach (DataRow row in resultListControl1.DataSource.Rows)
            {
                string id = row["ID"].ToString();
                if (!blockIds.Contains(id))
                {
                    blockIds.Add(id);
                }
            }
            IndexDataService.GetIndexData(paras, this, EnumIndicatorCategory.BLOCK, false, ref requests, string.Join(",", blockIds.ToArray()));
        }

        private void btnDeleteBlock_Click(object sender, EventArgs e)
        {
            resultListControl1.DeleteBlock(sender, null);
        }

        private void btnDeleteIndex_Click(object sender, EventArgs e)
        {
            resultListControl1.DeleteIndex(sender, null);
        }

        private void btnClearBlock_Click(object sender, EventArgs e)
        {
            resultListControl1.ClearBlock(sender, null);
        }

        private void btnClearIndex_Click(object sender, EventArgs e)
        {
            resultListControl1.ClearIndex(sender, null);
        }

        private void btnModifyParam_Click(object sender, EventArgs e)
        {
            resultListControl1.ModifyParameter();
        }

        private void btnShowParam_Click(object sender, EventArgs e)
        {
            resultListControl1.ShowHideParamClick();
        }

        private void btnExpand_Click(object sender, EventArgs e)
        {
            resultListControl1.ZhanKai();
        }

        private void btnRestore_Click(object sender, EventArgs e)
        {
            resultListControl1.HuanYuan();
        }

        /// <summary>
        /// 板块对比：结果列表中选中的板块与基准板块按所选指标对比
        /// </summary>
        private void btnCompare_Click(object sender, EventArgs e)
        {
            DevExpress.XtraTreeList.TreeList tree = null;
            foreach (Control control in resultListControl1.Controls)
            {
                tree = tree ?? control as DevExpress.XtraTreeList.TreeList;
            }
            if (tree == null || tree.Selection.Count == 0 || resultListControl1.SelectecIndicator.Count == 0)
            {
                App.ShowMessageBox("提示", "请选择板块和指标!", MessageBoxButtonType.OK, MessageBoxFormType.InformationInfo);
                return;
            }
            BlockComparison comparison = new BlockComparison(tree.Selection, resultListControl1.SelectecIndicator);
            comparison.ShowDialog(this);
        }

        private void btnDetails_Click(object sender, EventArgs e)
        {
            resultListControl1.ShowDetailForms();
        }

        /// <summary>
        /// 保存为我的模板：模板文件存指标列，数据文件存板块列表
        /// </summary>
        private void btnSaveModule_Click(object sender, EventArgs e)
        {
            SaveModuleForBlockForm saveForm = new SaveModuleForBlockForm();
            saveForm.ResultListControl = resultListControl1;
            if (saveForm.ShowDialog(this) != DialogResult.OK)
            {
                return;
            }
            List<AnalysisModuleModel> modules = resultListControl1.AnalysisModuleList;
            AnalysisModuleModel model = modules.Find(delegate(AnalysisModuleModel m) { return m.Name == saveForm.ModuleName; });
            if (model == null)
            {
                model = new AnalysisModuleModel();
                model.Path = AnalysisModuleXmlHandle.GetNewPath(modules, EnumIndicatorCategory.BLOCK);
                model.DataPath = Guid.NewGuid() + ".dat";
                model.IndicatorType = EnumIndicatorCategory.BLOCK;
                modules.Add(model);
            }
            model.Name = saveForm.ModuleName;
            AnalysisModuleUserInfo userInfo = new AnalysisModuleUserInfo();
            userInfo.UserID = Authentication.UserID;
            userInfo.PublishName = model.Name;
            userInfo.CreateDate = DateTime.Now;
            userInfo.ColumnInfo = JSONHelper.SerializeObject(new List<Indicator>(resultListControl1.SelectecIndicator.Values));
            string dir = Path.Combine(Authentication.UserInfoDir, "BlockAnalysis");
            SerializeFormatHelper.ToSaveUserModule(userInfo, Path.Combine(dir, model.Path));
            SerializeFormatHelper.ToSaveUserData(resultListControl1.DataSource, Path.Combine(dir, model.DataPath));
            AnalysisModuleXmlHandle.WriteXml(ModuleListFile, modules);
            UserModuleManager.BindUserModuleForBlock();
        }

        private void cmbModules_SelectedIndexChanged(object sender, EventArgs e)
        {
            int index = cmbModules.SelectedIndex;
            if (index >= 0 && index < resultListControl1.AnalysisModuleList.Count)
            {
                resultListControl1.UserModuleTreeDoubleClick(resultListControl1.AnalysisModuleList[index]);
            }
        }
        #endregion

        #region IndexDataCallBack
        public DataTable IndexData
        {
            get { return resultListControl1.DataSource; }
        }

        public EnumIndicatorCategory IndexType
        {
            get { return EnumIndicatorCategory.BLOCK; }
        }

        /// <summary>
        /// 板块的指标值按板块ID并入结果列表
        /// </summary>
        public void GetIndexDataCompleted(GridBindingData gbd)
        {
            if (base.IsDisposed || gbd == null)
            {
                return;
            }
            lock (dataLock)
            {
                DataTable copy = resultListControl1.DataSource.Copy();
                IndexDataService.MergeIndexDataForBlock(gbd, copy, EnumIndicatorCategory.BLOCK);
                resultListControl1.SetData(copy);
            }
        }

        public void AfterReceiveIndexData(int requestID)
        {
        }

        public void ShowIndexDataError(string msg, int requestID)
        {
            LogWriter.Write("板块指标分析", msg, LogScope.Error);
        }
        #endregion
    }
}
