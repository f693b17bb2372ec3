/*
 * A dialog that lets the user pick an index from an IndexTree filling the form. Focusing a node
 * copies its UniqueCode, INDEXCODE and INDEXNAME into Unicode, IndexCode and IndexNm. A later
 * double-click on the tree closes the form with Result set to OK, but only once some index code
 * has been captured. Closing the form any other way leaves Result at Cancel, while the three
 * values may still hold the last focused index.
 */
using System;
using System.Data;
using System.Windows.Forms;

using SolvaNo.Common;

namespace SolvaNo.DialogBox
{
    public partial class IndexSelectForm : CyriTo.EMBaseForm
    {
        private String _unicode = "";
        private String _indexCode = "";
        private String _indexNm = "";

        /// <summary>
        /// Starts at Cancel; only the double-click handler sets it to OK.
        /// </summary>
        private DialogResult _result = DialogResult.Cancel;

        public String Unicode
        {
            get { return _unicode;}
            set { _unicode = value;}
        }
        public String IndexCode
        {
            get { return _indexCode; }
            set { _indexCode = value; }
        }
        public String IndexNm
        {
            get { return _indexNm; }
            set { _indexNm = value; }
        }
        public DialogResult Result
        {
            get { return _result; }
            set { _result = value; }
        }

        public IndexSelectForm()
        {
            InitializeComponent();
            QualaFen.CustomControls.Controls.IndexTree indexTree = new QualaFen.CustomControls.Controls.IndexTree(false);
            indexTree.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(indexTree_FocusedNodeChanged);
            // The double-click is hooked on the inner treeList, while focus changes come from the
            // IndexTree wrapper itself.
            indexTree.treeList.MouseDoubleClick += new MouseEventHandler(treeList_MouseDoubleClick);
            indexTree.Dock = DockStyle.Fill;
            this.Controls.Add(indexTree);
        }

        /// <summary>
        /// Tree列表双击事件。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void treeList_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // This only checks that some earlier focus set a code, so a double-click even on empty
            // tree space closes the dialog. Before any index node has been focused the code is "",
            // and nothing happens.
            if (!"".Equals(_indexCode))
            {
                _result = DialogResult.OK;
                this.Close();
            }
        }

        /// <summary>
        /// Tree列表选中事件。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void indexTree_FocusedNodeChanged(object sender, DevExpress.XtraTreeList.FocusedNodeChangedEventArgs e)
        {
            // Any failure is logged and swallowed, so the dialog stays open and keeps its previous
            // selection.
            try
            {
                // The as-cast yields null for an Entity value that is not an Index. The earlier
                // selection then stays in place.
                QualaFen.Models.Index index = e.Node.GetValue("Entity") as QualaFen.Models.Index;
                if (index != null)
                {
                    _unicode = index.UniqueCode; 
                    _indexCode = index.INDEXCODE;
                    _indexNm = index.INDEXNAME;
                }
            }
            catch (Exception ex)
            {
                LanraVel.LogWriter.Write("估值计算器", "选择指标画面，获取指标失败。", LanraVel.LogScope.Error);
                LanraVel.LogWriter.Write("估值计算器", ex.Message, LanraVel.LogScope.Error);
                LanraVel.LogWriter.Write("估值计算器", ex.StackTrace, LanraVel.LogScope.Error);
            }
        }
    }
}
