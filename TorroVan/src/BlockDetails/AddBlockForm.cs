/*
 * Collects a name and a category for a new user block, checks the name against the block list
 * loaded at construction, and saves the block through the block service. The constructor loads
 * that list and writes a suggested numbered name into the text box. OK maps the checked radio
 * button to a quote type and a category code and builds a tree entry with its entity. It then
 * picks one of three service calls, depending on whether element data or codes were supplied. On
 * success it raises OnAddBlockEvent, refreshes the shared block tree list and closes. DtElements
 * or LstAddCodes must be assigned before OK is pressed, because they are read only at that point.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using TorroVan.Comm;
using static TorroVan.Event.TreeListCustomEvent;
using DevExpress.XtraTreeList;
using System.Data;
using LanraVel;
using ZenraBex;
using DevExpress.XtraTreeList.Nodes;
using CyriTo;
using WellaNia.XtraEditors;

namespace TorroVan.BlockDetails
{
    /// <summary>
    /// Dialog that creates a user block under the fixed parent "-100.U". After it closes, callers
    /// read IsConfirm and IsOk. OnAddBlockEvent is raised only when the save succeeds.
    /// </summary>
    public class AddBlockForm : EMBaseForm
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label emLabelControl1;
        /// <summary>
        /// Configured in InitializeComponent with MaxByteLength and MaxLength both 36; its trimmed
        /// text becomes the block name.
        /// </summary>
        private TextBoxByteLimit emTextEditNm;
        private EMSimpleButton btnCancel;
        private EMSimpleButton btnOK;
        private Label lblTip;
        /// <summary>
        /// All ten buttons are added directly to the form, so WinForms keeps at most one of them
        /// checked. BtnOkClick tests them in numeric order, not in screen order.
        /// </summary>
        private RadioButton radioButton1;
        private RadioButton radioButton2;
        private RadioButton radioButton3;
        private RadioButton radioButton4;
        private RadioButton radioButton5;
        private RadioButton radioButton6;
        private RadioButton radioButton7;
        private RadioButton radioButton8;
        private RadioButton radioButton9;
        private RadioButton radioButton10;

        #region 属性
        /// <summary>
        /// Write-only. The constructor uses it to place the generated default name in the text box,
        /// and Dispose sets it to null.
        /// </summary>
        public string DefaultBlockName
        {
            set { this.emTextEditNm.Text = value; }
        }
        private bool _isConfirm ;
        /// <summary>
        /// True once OK has got past the name checks to the save attempt, and false after Cancel.
        /// Closing the window any other way leaves it at its default of false.
        /// </summary>
        public bool IsConfirm
        {
            get { return _isConfirm; }
            set { _isConfirm = value; }
        }

        private bool _isOk;
        public bool IsOk
        {
            get { return _isOk; }
            set { _isOk = value; }
        }

        private TreeListNode _selectedTreeNode;
        public TreeListNode SelectedTreeNode
        {
            get { return _selectedTreeNode; }
            set { _selectedTreeNode = value; }
        }

        private List<BindingType> _list = new List<BindingType>();
        /// <summary>
        /// Replacing this after construction changes the duplicate-name check and OrderNum in
        /// BtnOkClick, but not the default name already written to the text box.
        /// </summary>
        public List<BindingType> List
        {
            get { return _list; }
            set { _list = value; }
        }

        private DataTable  _dtElements;
        /// <summary>
        /// Read only when OK is pressed, so a table assigned after that point has no effect on the
        /// save.
        /// </summary>
        public DataTable DtElements
        {
            get { return _dtElements; }
            set { _dtElements = value; }
        }

        private List<string> _lstAddCodes = new List<string>();
        public List<string> LstAddCodes
        {
            get { return _lstAddCodes; }
            set { _lstAddCodes = value; }
        }      
        #endregion

        /// <summary>
        /// Resolved when the instance is created, before the constructor body runs, so the
        /// constructor can use it straight away.
        /// </summary>
        private IBlockService _blockService = ServiceHelper.GetService<IBlockService>();

        /// <summary>
        /// Builds the controls first, because BindEvents and the DefaultBlockName setter both need
        /// them to exist.
        /// </summary>
        public AddBlockForm()
        {
            InitializeComponent();

            // The handlers are attached once here and detached again by ReleaseEvents during
            // Dispose.
            this.BindEvents();
            // The list is still the one from the field initializer, so this clears an empty list.
            // Codes assigned later through LstAddCodes are not affected.
            _lstAddCodes.Clear();
            // _list is still the empty list from its field initializer here, so this branch always
            // runs. It loads the user block list synchronously and fills in the default name.
            if (_list == null || _list.Count == 0)
            {
                Guid MessageID = TorroVan.Utils.GUIDHelper.Instance.GetGuid();//绑定消息创建ID;
                // The returned list replaces the field as it is. If it is null,
                // GetDefaultBlockName falls back to 自选股1.
                _list = _blockService.SynLoadUserListToTreeList(MessageID.ToString());
                this.DefaultBlockName = this.GetDefaultBlockName();
            }
        }

        /// <summary>
        /// 获取默认的板块名称
        /// </summary>
        private string GetDefaultBlockName()
        {
            // Picks one past the highest numeric suffix, without filling gaps. For example, "自选股",
            // "自选股2", "自选股7" and "自选股x" give "自选股8".
            if (_list == null || _list.Count == 0)
            {
                return "自选股1";
            }
            // A value of -1 means no usable suffix has been found yet. Negative suffixes never
            // win: "自选股-3" parses to -3, which is not above -1.
            int nMax = -1;//存储最大的数字
            int nTmp = -1;
            string strTmp = "";
            foreach (BindingType item in _list)
            {
                if (item.Name == "自选股") //默认块不作比较
                {
                    continue;
                }
                if (item.Name.StartsWith("自选股")) //其他以“自选股”开头的
                {
                    // For "自选股12" this gives "12". int.TryParse with default styles also accepts
                    // surrounding whitespace and a sign, so "自选股+4" counts as 4.
                    strTmp = item.Name.Substring("自选股".Length);
                    // Suffixes that don't parse as an int are ignored. "自选股0" still counts, so it
                    // leads to "自选股1".
                    if (int.TryParse(strTmp, out nTmp) && nTmp > nMax)
                    {
                        nMax = nTmp;
                    }
                }
            }
            // Also reached when the only matches are 自选股 itself, or names whose suffixes are
            // non-numeric or negative.
            if (nMax == -1) //没有名称为“自选股”开头的板块
            {
                return "自选股1";
            }
            return "自选股" + (++nMax).ToString();
        }

        /// <summary>
        /// Raised synchronously from BtnOkClick after a successful save and before the shared tree
        /// refresh. Handlers receive the parent ID and the new entry, which already carries its
        /// entity.
        /// </summary>
        public event AddBlock OnAddBlockEvent;
               
        private void BindEvents()
        {
            btnOK.Click += new EventHandler(BtnOkClick);
            btnCancel.Click += new EventHandler(BtnCancelClick);
        }

        /// <summary>
        /// New EventHandler instances compare equal to the ones added in BindEvents, because they
        /// share the same target and method, so these removals detach the originals. Exceptions are
        /// swallowed so Dispose can continue.
        /// </summary>
        private void ReleaseEvents()
        {
            try
            {
                btnOK.Click -= new EventHandler(BtnOkClick);
                btnCancel.Click -= new EventHandler(BtnCancelClick);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Ends in one of three ways: an early return on a blank or duplicate name, a failed save
        /// that leaves the form open, or a successful save that notifies, refreshes and closes.
        /// </summary>
        void BtnOkClick(object sender, EventArgs e)
        {
            // A blank or whitespace-only name is ignored and the dialog stays open with no
            // message.
            if (emTextEditNm.Text.Trim() == "")
            {
                return;
            }
            // Used here only to show the duplicate-name message box.
            IApp _app = ServiceHelper.GetService<IApp>();
            // One GUID serves as the base of the new block's ID.
            Guid MessageID = TorroVan.Utils.GUIDHelper.Instance.GetGuid();//绑定消息创建ID;
            // Every block created here gets this parent, so the duplicate-name check only compares
            // siblings under it.
            string ParentId = "-100.U";
            // Trimmed here, so a name typed with surrounding spaces is both compared and saved
            // without them.
            string Name = emTextEditNm.Text.Trim().ToString();
            string CategoryCode ;
            // For example, with 债券 (radioButton4) checked, QuotoType becomes 3 and CategoryCode
            // becomes "6".
            int QuotoType =0;
            // These defaults only survive if no radio button is checked. radioButton1 starts
            // checked, so normally one is.
            CategoryCode = (0).ToString();
            // QuotoType follows button order 0–9, but CategoryCode does not. When a category is
            // added or reordered, both values must be set together.
            if (this.radioButton1.Checked == true)
            {
                // For example, with 期货 (radioButton3) checked, QuotoType is 2 and CategoryCode is
                // "7". That button sits at the bottom of the first column, not in third place on
                // screen.
                QuotoType = 0;
                CategoryCode = (1).ToString();
            }
            else
            {
                if (this.radioButton2.Checked == true)
                {
                    QuotoType = 1;
                    CategoryCode = (9).ToString();
                }
                else
                {
                    if (this.radioButton3.Checked == true)
                    {
                        QuotoType = 2;
                        CategoryCode = (7).ToString();
                    }
                    else
                    {
                        if (this.radioButton4.Checked == true)
                        {
                            QuotoType = 3;
                            CategoryCode = (6).ToString();
                        }
                        else
                        {
                            if (this.radioButton5.Checked == true)
                            {
                                QuotoType = 4;
                                CategoryCode = (8).ToString();
                            }
                            else
                            {
                                if (this.radioButton6.Checked == true)
                                {
                                    QuotoType = 5;
                                    CategoryCode = (5).ToString();
                                }
                                else
                                {
                                    if (this.radioButton7.Checked == true)
                                    {
                                        QuotoType = 6;
                                        CategoryCode = (13).ToString();
                                    }
                                    else
                                    {
                                        if (this.radioButton8.Checked == true)
                                        {
                                            QuotoType = 7;
                                            CategoryCode = (12).ToString();
                                        }
                                        else
                                        {
                                            if (this.radioButton9.Checked == true)
                                            {
                                                QuotoType = 8;
                                                CategoryCode = (14).ToString();
                                            }
                                            else
                                            {
                                                if (this.radioButton10.Checked == true)
                                                {
                                                    QuotoType = 9;
                                                    CategoryCode = (15).ToString();
                                                }
                                            }
                                        }                                   
                                    }
                                }
                            }
                        }                   
                    }
                }      
            }      
            // Both objects are filled inside the try block below. The entity is attached to the
            // tree entry before any service call.
            BlockSectorEntity blockEntity = new BlockSectorEntity();
            BindingType newBindingType = new BindingType(); // 树列中的元素
            try
            {
                foreach (BindingType item in this._list)
                {
                    // Exact, case-sensitive match against the list loaded when the form was built.
                    // Blocks added elsewhere since then are not seen.
                    if (item.ParentID == ParentId && item.Name == Name)
                    {
                        // The dialog stays open with IsConfirm and IsOk unchanged, so the user can
                        // edit the name and press OK again.
                        _app.ShowMessageBox("提示", "存在相同名称的板块名称，请重新命名。", MessageBoxButtonType.OK, MessageBoxFormType.ErrMsgBox);
                        return;
                    }
                }
                // The block ID is a fresh GUID with the ".U" suffix; PublishCode takes the same
                // value.
                blockEntity.Id = MessageID.ToString() + ".U";
                blockEntity.PublishCode = blockEntity.Id;
                // Category is set to "0" for every block made here, whatever CategoryCode was
                // chosen.
                newBindingType.Category = "0";
                newBindingType.ID = MessageID.ToString() + ".U";
                newBindingType.Name = Name;
                newBindingType.ParentID = ParentId;
                newBindingType.CategoryCode = CategoryCode;
                // Assigns the same ID that was already set a few lines above.
                blockEntity.Id = newBindingType.ID;
                blockEntity.ParentCode = newBindingType.ID;
                blockEntity.PublishName = newBindingType.Name;
                // ParentCode ends up holding the parent ID, not the block's own ID.
                blockEntity.ParentCode = newBindingType.ParentID;
                blockEntity.CategoryCode = newBindingType.CategoryCode;
                // Places the new block after all loaded entries. With 5 entries loaded, OrderNum
                // is 5.
                blockEntity.OrderNum = this._list.Count;
                //添加新的板块
                newBindingType.Entity = blockEntity;
                //变量赋值
                newBindingType.QuotoTemplateType =Utility.GetQuotoTempalteType(QuotoType) ;
                // IsConfirm is set before saving, so a failed save leaves IsConfirm true, IsOk
                // false and the dialog open.
                this._isConfirm = true;
                _isOk = false;

                // Holds the result of exactly one of the three service calls below.
                bool isSuccess = false;

                // A DataTable of elements takes priority over the code list. With neither, an
                // empty block is created.
                if (_dtElements != null)
                {
                    isSuccess = _blockService.AddBlockTreeElementData(newBindingType, _dtElements);
                }
                else if (_lstAddCodes != null && _lstAddCodes.Count > 0)
                {
                    isSuccess = _blockService.AddBlockTreeElementCodesForSpecial(newBindingType, _lstAddCodes);
                }
                else
                {
                    isSuccess = _blockService.AddUserBlockTreeData(newBindingType);
                }

                if (isSuccess)
                {
                    //触发事件
                    if (OnAddBlockEvent != null && newBindingType != null)
                    {
                        OnAddBlockEvent(ParentId, newBindingType);
                    }
                    //刷新
                    Data.BlockTreeControlList.ParentId = ParentId;
                    Data.BlockTreeControlList.BlockInfo = newBindingType;
                    Data.BlockTreeControlList.RefreshType = Data.RefreshType.ADD;
                    Data.BlockTreeControlList.RefreshAllBlockTreeData();
                    // IsOk becomes true only on this path, and it is set before Close so closing
                    // handlers already see it.
                    this._isOk = true;
                    // Close runs only after the event handlers and the refresh have both returned.
                    this.Close();
                }
            }
            finally
            {
                // This also runs on the duplicate-name return, not only after a save.
                ParentId = null;
                // These are locals, so clearing them changes nothing that the service or the event
                // handlers already hold.
                Name = null;
                CategoryCode = null;
                blockEntity = null;
                newBindingType = null;
            }
        }

        void BtnCancelClick(object sender, EventArgs e)
        {
            // Cancel clears both flags, so callers can tell it apart from a failed save, where
            // IsConfirm stays true.
            this._isConfirm = false;
            _isOk = false;
            this.Close();
        }

        /// <summary>
        /// The custom cleanup runs whatever the disposing flag is, and always before the components
        /// and the base class are disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                // Clears the name text box through the write-only property.
                this.DefaultBlockName = null;               

                // The table assigned through DtElements is handed to Utility.DisposeDataTable when
                // the form is disposed.
                Utility.DisposeDataTable(_dtElements);              

                if (_lstAddCodes != null)
                {
                    for (int i = 0; i < _lstAddCodes.Count; ++i)
                    {
                        // This list may be the caller's own instance via LstAddCodes. Clearing it
                        // here empties it for the caller too.
                        _lstAddCodes[i] = null;
                    }

                    _lstAddCodes.Clear();
                    // Setting the field to null detaches the form from the list, which the lines
                    // above have already emptied.
                    _lstAddCodes = null;
                }

                // Detaches the OK and Cancel handlers before those buttons are disposed below.
                this.ReleaseEvents();

                // Only these five controls are disposed by hand. The radio buttons remain children
                // of the form and are disposed with it in base.Dispose.
                if (this.emLabelControl1 != null)
                {
                    emLabelControl1.Dispose();
                    emLabelControl1 = null;
                }

                if (this.emTextEditNm != null)
                {
                    emTextEditNm.Dispose();
                    emTextEditNm = null;
                }

                if (this.btnCancel != null)
                {
                    btnCancel.Dispose();
                    btnCancel = null;
                }

                if (this.btnOK != null)
                {
                    btnOK.Dispose();
                    btnOK = null;
                }
                if (lblTip != null)
                {
                    lblTip.Dispose();
                    lblTip = null;
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and not rethrown, so components and base disposal still run.
                LogWriter.Write("板块管理", "销毁资源发生错误：" + ex.Message + "\r\n" + ex.StackTrace, LogScope.Exception);
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.emLabelControl1 = new System.Windows.Forms.Label();
            this.btnOK = new WellaNia.XtraEditors.EMSimpleButton();
            this.btnCancel = new WellaNia.XtraEditors.EMSimpleButton();
            this.lblTip = new System.Windows.Forms.Label();
            this.emTextEditNm = new TextBoxByteLimit();
            this.SuspendLayout();
            // 
            this.radioButton1 = new System.Windows.Forms.RadioButton();
            this.radioButton2 = new System.Windows.Forms.RadioButton();
            this.radioButton3 = new System.Windows.Forms.RadioButton();
            this.radioButton4 = new System.Windows.Forms.RadioButton();
            this.radioButton5 = new System.Windows.Forms.RadioButton();
            this.radioButton6 = new System.Windows.Forms.RadioButton();
            this.radioButton7 = new System.Windows.Forms.RadioButton();
            this.radioButton8 = new System.Windows.Forms.RadioButton();
            this.radioButton9 = new System.Windows.Forms.RadioButton();
            this.radioButton10 = new System.Windows.Forms.RadioButton();
            // 
            // emLabelControl1
            this.emLabelControl1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.emLabelControl1.Location = new System.Drawing.Point(12, 12);
            this.emLabelControl1.Name = "emLabelControl1";
            this.emLabelControl1.Size = new System.Drawing.Size(319, 14);
            this.emLabelControl1.TabIndex = 0;
            this.emLabelControl1.Text = "请输入板块名称(板块名称最多36位，中文一个字算2位);";
            // 
            // btnOK
            // 
            this.btnOK.EMName = null;
            this.btnOK.Location = new System.Drawing.Point(255, 256);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 10;
            this.btnOK.Text = "确定";
            // 
            // btnCancel
            // 
            this.btnCancel.EMName = null;
            this.btnCancel.Location = new System.Drawing.Point(336, 256);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 11;
            this.btnCancel.Text = "取消";


            //定义标签
            lblTip.AutoSize = true;
            lblTip.BackColor = System.Drawing.Color.Transparent;
            lblTip.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lblTip.ForeColor = System.Drawing.Color.Red;
            lblTip.Location = new System.Drawing.Point(21, 85);
            lblTip.Name = "lblTip";
            lblTip.Size = new System.Drawing.Size(215, 12);
            lblTip.TabIndex = 1;
            lblTip.Text = "请选择板块品种,不同类型显示不同指标";
            radioButton1.Text = "股票";
            radioButton1.Checked =true;
            radioButton1.Location = new System.Drawing.Point(20, 120);
            radioButton2.Text = "指数";
            radioButton2.Location = new System.Drawing.Point(20, 155);
            radioButton3.Text = "期货";
            radioButton3.Location = new System.Drawing.Point(20, 225);
            radioButton4.Text = "债券";
            radioButton4.Location = new System.Drawing.Point(170, 120);
            radioButton5.Text = "利率";
            radioButton5.Location = new System.Drawing.Point(170, 155);
            radioButton6.Text = "场内基金";
            radioButton6.Location = new System.Drawing.Point(20, 190);
            radioButton7.Text = "可转债";
            radioButton7.Location = new System.Drawing.Point(320, 120);
            radioButton8.Text = "外汇";
            radioButton8.Location = new System.Drawing.Point(320, 155);
            radioButton9.Text = "非货币型基金";
            radioButton9.Location = new System.Drawing.Point(320, 190);
            radioButton10.Text = "货币型基金";
            radioButton10.Location = new System.Drawing.Point(170, 190);

            //文本框
            emTextEditNm.Location = new System.Drawing.Point(12, 32);
            emTextEditNm.MaxByteLength = 36;
            emTextEditNm.MaxLength = 36;
            emTextEditNm.Name = "emTextEditNm";
            this.emTextEditNm.Size = new System.Drawing.Size(425, 21);
            this.emTextEditNm.TabIndex = 0;
            // 
            // AddBlockForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ClientSize = new System.Drawing.Size(450, 300);
            this.Controls.Add(this.lblTip);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.emTextEditNm);
            this.Controls.Add(this.emLabelControl1);
            this.Controls.Add(radioButton1);
            this.Controls.Add(radioButton2);
            this.Controls.Add(radioButton3);
            this.Controls.Add(radioButton4);
            this.Controls.Add(radioButton5);
            this.Controls.Add(radioButton6);
            this.Controls.Add(radioButton7);
            this.Controls.Add(radioButton8);
            this.Controls.Add(radioButton9);
            this.Controls.Add(radioButton10);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddBlockForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "创建自定义板块";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
