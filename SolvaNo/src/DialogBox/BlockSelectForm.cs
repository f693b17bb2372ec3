/*
 * Lets the user pick a block from the system block tree and exposes its ID, name, and the codes
 * and names listed in the tree's data table. A single click only remembers the clicked row, which
 * Confirm then reads. A double click reads its own row directly. Either path fills the public
 * properties, sets Result to OK and closes the form, while Cancel empties them and sets Result to
 * Cancel. Callers read Result and the lists once the form has closed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using TorroVan.BlockTreeList;
using LanraVel;

namespace SolvaNo.DialogBox
{
    public partial class BlockSelectForm : CyriTo.EMBaseForm
    {
        #region 成员变量

        /// <summary>
        /// Created in the constructor and added to the panel at runtime rather than in the designer
        /// file, which is why Dispose releases it explicitly.
        /// </summary>
        private readonly BlockTreeList _blockTree;
        private string _blockCode = "";
        private string _blockNm = "";
        private List<string> _lstStockCd = new List<string>();
        private List<string> _lstStockNm = new List<string>();
        /// <summary>
        /// Defaults to Cancel, so closing the window by any other route reports Cancel.
        /// </summary>
        private DialogResult _result = DialogResult.Cancel;

        /// <summary>
        /// The row chosen by the last single click; Confirm does nothing while it is null.
        /// </summary>
        private BindingType _rows = null;

        #endregion

        #region 对外属性

        public DialogResult Result
        {
            get { return _result; }
            set { _result = value; }
        }
        public string BlockCode
        {
            get { return _blockCode; }
            set { _blockCode = value; }
        }

        public string BlockNm
        {
            get { return _blockNm; }
            set { _blockNm = value; }
        }

        public List<string> LstStockCd
        {
            get { return _lstStockCd; }
            set { _lstStockCd = value; }
        }

        public List<string> LstStockNm
        {
            get { return _lstStockNm; }
            set { _lstStockNm = value; }
        }
        #endregion



        public BlockSelectForm()
        {
            InitializeComponent();
            // The tree shows only system blocks but keeps the user-block root visible. It is bound
            // to the EBlockCategory.标准行业 category before being docked into the panel.
            _blockTree = new BlockTreeList
                             {
                                 EmOnlyShowSysBlock = true,
                                 EmOnlyShowUserBlock = false,
                                 EmShowUserBlockRoot = true
                             };
            _blockTree.BindSysTreeList(EBlockCategory.标准行业);
            _blockTree.Dock = DockStyle.Fill;
            emPanelControl2.Controls.Add(_blockTree);
            BindEvents();
        }

        private void BindEvents()
        {
            _blockTree.OnTreeListOnceClick += _blockTree_OnTreeListOnceClick;
            _blockTree.OnTreeListDoubleClick += blockTree_OnTreeListDoubleClick;
            BtnConfirm.Click += BtnConfirm_Click;
            BtnCancel.Click += BtnCancel_Click;
        }

        private void ReleaseEvents()
        {
            _blockTree.OnTreeListOnceClick -= _blockTree_OnTreeListOnceClick;
            _blockTree.OnTreeListDoubleClick -= blockTree_OnTreeListDoubleClick;
            BtnConfirm.Click -= BtnConfirm_Click;
            BtnCancel.Click -= BtnCancel_Click;
            
        }

        /// <summary>
        /// Only records the row; nothing is filled until Confirm is pressed.
        /// </summary>
        private void _blockTree_OnTreeListOnceClick(object sender, MouseEventArgs e, BindingType rows)
        {
            _rows = rows;
        }

        /// <summary>
        /// A double click needs no prior single click, since it uses the clicked row itself. Like
        /// Confirm, it returns nothing when the tree's data table is null or empty.
        /// </summary>
        private void blockTree_OnTreeListDoubleClick(object sender, MouseEventArgs e, BindingType rows)
        {
            if (rows == null) return;
            DataTable dt = _blockTree.TreeListDataCollection;
            if (dt != null && dt.Rows.Count > 0)
            {
                _blockCode = rows.ID;
                _blockNm = rows.Name;
                _lstStockCd.Clear();
                // Column 0 of each row supplies the code and column 1 the name.
                foreach (DataRow dr in dt.Rows)
                {
                    _lstStockCd.Add(dr[0].ToString());
                    _lstStockNm.Add(dr[1].ToString());
                }
                _result = DialogResult.OK;
                Close();
            }
        }

        private void BtnConfirm_Click(object sender, EventArgs e)
        {
            DataTable dt = _blockTree.TreeListDataCollection;
            // All three conditions must hold; otherwise the click is ignored and the form stays
            // open.
            if (dt != null && dt.Rows.Count > 0 && _rows!=null)
            {
                _blockCode = _rows.ID;
                _blockNm = _rows.Name;
                _lstStockCd.Clear();
                foreach (DataRow dr in dt.Rows)
                {
                    _lstStockCd.Add(dr[0].ToString());
                    _lstStockNm.Add(dr[1].ToString());
                }
                _result = DialogResult.OK;
                Close();
            }
        }
        /// <summary>
        /// Clears through the properties, so a list a caller assigned is emptied as well.
        /// </summary>
        private void BtnCancel_Click(object sender, EventArgs e)
        {
            _blockCode = "";
            _blockNm = "";
            LstStockCd.Clear();
            LstStockNm.Clear();
            _rows = null;
            _result = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Disposes the child controls and the tree, empties the lists and unhooks the handlers.
        /// Any exception there is logged and swallowed, so components and the base form are still
        /// disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (tableLayoutPanel1 != null)
                    tableLayoutPanel1.Dispose();
                if (emPanelControl2 != null)
                    emPanelControl2.Dispose();
                if (securityNameLabel != null)
                    securityNameLabel.Dispose();
                if (BtnCancel != null)
                    BtnCancel.Dispose();
                if (BtnConfirm != null)
                    BtnConfirm.Dispose();
                if (_blockTree != null)
                    _blockTree.Dispose();
                if(_lstStockCd!=null)
                    _lstStockCd.Clear();
                if(_lstStockNm!=null)
                    _lstStockNm.Clear();
                ReleaseEvents();
            }
            catch (Exception ex)
            {
                LanraVel.LogWriter.Write("行情序列：dispose--", ex.Message + Environment.NewLine + ex.StackTrace, LanraVel.LogScope.Error);

            }

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
