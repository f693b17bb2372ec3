/*
 * The control shows an indicator tree beside an analysis panel, hands the host's entry parameters
 * to both, and forwards tree double-clicks and security picks to the panel. On Load it reads
 * Parameters, binds the tree and prepares the panel in InitAnalysisTree, and only then hooks the
 * double-click handler in InitEvents.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.Drawing;

using DevExpress.XtraBars; 
using DevExpress.XtraEditors; 
using DevExpress.XtraTreeList; 

using CyriTo;
using LanraVel;
using PelveNor.BaseControl;
using EmfINDEntity = QuateMex.Entity;

namespace PelveNor
{
    public partial class AnalysisMain : ControlBase
    {
        /// <summary>
        /// Holds the entry parameters. It is null until Load runs, and then the same table is
        /// passed to both child controls.
        /// </summary>
        private Hashtable analysisUrlParameters = null;


        #region 构造函数,入口


        public AnalysisMain()
        {
            InitializeComponent();
            this.BackColor = Color.Black;

            // LoadIn sets the field again. The child controls keep the table they were given at
            // Load.
            LoadIn += new EventHandler(FrmMainLoadIn);
       
            this.AutoScaleMode = AutoScaleMode.None;
        }



        #endregion

        #region 属性

        public Hashtable AnalysisUrlParameters
        {
            get { return analysisUrlParameters; }
            set { analysisUrlParameters = value; }
        }

        #endregion

        #region 事件


        private void FrmMainLoadIn(object sender, EventArgs e)
        {
            //获取传入的参数
            AnalysisUrlParameters = this.Parameters;
        } 

        /// <summary>
        /// 键盘精灵选中的证券加入表格
        /// </summary>
        public override bool SecuAsstCallBack(Security security)
        {
            analysisMainControl.AddSecurityCode(security.EmCode, security.Chinese, security.UserDefine, security.StrTypeCode);
            return true;
        }
        #endregion

        #region 异步数据
        public override void InitAsyncData()
        {
            base.InitAsyncData();
            // No data is loaded asynchronously here, so the end step runs straight away.
            InitAsyncDataEnd();
        }

        public override void InitAsyncDataEnd()
        {
            base.InitAsyncDataEnd();
        }
        #endregion

        #region 初始化
        public void InitAnalysisTree()
        {
            analysisTree1.AnalysisUrlParameters = AnalysisUrlParameters;
            analysisMainControl.AnalysisUrlParameters = AnalysisUrlParameters;
            // With no parameters the tree is bound with an empty module type. A missing "modType"
            // key or a non-string value gives null through the as cast.
            analysisTree1.BindSysTreeList(AnalysisUrlParameters == null ? "" : AnalysisUrlParameters["modType"] as string);
            analysisMainControl.InitForQueue();
            analysisMainControl.LoadStaticticsPanel();
        }
        public void InitEvents()
        {
            analysisTree1.OnTreeListDoubleClick += new EventHandler(analysisBlockTree_OnTreeListDoubleClick);
        }

        private void analysisBlockTree_OnTreeListDoubleClick(object sender, EventArgs e)
        {
            BindingType bindingType = sender as BindingType;
            if (bindingType != null)
            {
                // Nodes with Category "1" are not sent to the panel. Other nodes pass their
                // Entity, which is null if it is not an Indicator.
                if (bindingType.Category == "1") { return; }
                EmfINDEntity.Indicator indicator = bindingType.Entity as EmfINDEntity.Indicator;
                analysisMainControl.TreeListDoubleClick(indicator, true);
            }
        }

        #endregion

        #region 窗体操作,自动生成部分

        private void FrmMainLoad(object sender, EventArgs e)
        {
            //初始化树(取入口参数：LoadIn在Load之后才到)
            AnalysisUrlParameters = this.Parameters;
            InitAnalysisTree();
            //初始化事件
            InitEvents();
        }


    
        #endregion
    }
}
