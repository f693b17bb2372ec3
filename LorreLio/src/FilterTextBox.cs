/*
 * A DevExpress text box that drives a pop-up TreeListFilterForm. While the box has focus, each
 * text change asks OnTreeListDataSearched for fresh data and filters the form by the text. The
 * form appears just above the box, or below it when there is too little room above. Entering and
 * leaving the box switch _isShowFilterForm, which gates all searching, and swap a placeholder in
 * and out. focusIsHandle marks a form this box opened, so losing focus only tries to hide that
 * form. Navigation keys and the mouse wheel go to the form, and a selection there is re-raised as
 * OnFilterItemSelected before the form is cleared and closed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using TorroVan.BlockTreeList;
using LanraVel;
using static TorroVan.Event.TreeListCustomEvent;

namespace LorreLio
{
    /// <summary>
    /// 可筛选下拉框
    /// </summary>
    public class FilterTextBox : TextEdit
    {
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Set when this box shows the form and cleared when the form becomes hidden. It gates the
        /// hide check in textEdit1_LostFocus.
        /// </summary>
        private bool focusIsHandle = false;//焦点是否处理 
 
        /// <summary>
        /// 筛选窗体
        /// </summary>
        private TorroVan.BlockTreeList.TreeListFilterForm _treeFilterForm;
        /// <summary>
        /// True from Enter to Leave, and textEdit1_TextChanged does nothing while it is false.
        /// </summary>
        private bool _isShowFilterForm = false;//筛选窗体显示与否
        private bool _isHideFilterForm = false;//筛选窗体最近是否因虚焦点而隐藏
        private System.Windows.Forms.Timer _timer;
        
        /// <summary>
        /// 默认文字。
        /// </summary>
        private string defaultNullText;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }

        public FilterTextBox()
        {
            InitializeComponent();
            // Typed text is upper-cased before it reaches the filter.
            this.Properties.CharacterCasing = CharacterCasing.Upper;

            //筛选窗口
            _treeFilterForm = new TreeListFilterForm();
            _treeFilterForm.Visible = false;
            _treeFilterForm.VisibleChanged += new EventHandler(_filterForm_VisibleChanged);
            _treeFilterForm.OnFilterItemSelected += new TreeListFilterSelectItemEventHandle(_treeFilterForm_FilterItemSelected);

            // Runs after the field initializer has created controls. It records only the
            // descendants this box has at construction, so controls added later are not checked by
            // Hide.
            GatherSub(this, controls);

            this.KeyDown += new KeyEventHandler(textEdit1_KeyDown);
            this.TextChanged += new EventHandler(textEdit1_TextChanged);
            this.Enter += new EventHandler(TextEdit1Enter);
            this.Leave += new EventHandler(TextEdit1Leave);
            this.LostFocus += new EventHandler(textEdit1_LostFocus);
        }
        #region 自定義

        /// <summary>
        /// A handler on OnTreeListDataSearched replaces this data on the next text change.
        /// </summary>
        public void SetTreeListBindData(List<TreeListBindData> _lstBindingType)
        {
            _treeFilterForm.LstBindingType = _lstBindingType;
        }

        public TreeListFilterForm TreeFilterForm
        {
            get { return _treeFilterForm; }
            set { _treeFilterForm = value; }
        }

        public bool IsHideFilterForm
        {
            get { return _isHideFilterForm; }
            set { _isHideFilterForm = value; }
        }

        //默认文字。
        public string DefaultNullText
        {
            get { return defaultNullText; }
            set
            {
                // Setting the placeholder also shows it at once. Enter clears it, and Leave
                // restores it when the text is blank.
                defaultNullText = value;
                this.Text = value;
            }
        }

        //绑定的所有的控件
        List<Control> controls = new List<Control>();
        
        #region Event
        public event TreeListGetBindDataEventHandle OnTreeListDataSearched;
        public event TreeListFilterSelectItemEventHandle OnFilterItemSelected;
        #endregion Event
        #endregion 自定義

        #region 事件
        /// <summary>
        ///    获取自身控件包括所有子控件
        /// </summary>
        /// <param name="subC"></param>
        /// <param name="controls"></param>
        private void GatherSub(Control subC,List<Control> controls)
        {
            if (subC.Controls != null && subC.Controls.Count > 0)
            {
                foreach (Control childC in subC.Controls)
                {
                    controls.Add(childC);
                    GatherSub(childC, controls);
                }
            }
        }

        /// <summary>
        /// 隐藏筛选窗体，期间判定是否合法隐藏。
        /// </summary>
        private void Hide()
        {
            // The form stays open if a recorded descendant of this box or the form itself has
            // focus, or if the cursor is inside its DesktopBounds, so clicking into the form does
            // not close it. Any exception is ignored and the form is left as it was.
            try
            {
                if (_treeFilterForm != null && _treeFilterForm.Visible)
                {
                    //当筛选窗体的任何一个子控件获取了焦点，则不隐藏筛选窗体
                    foreach (Control control in controls)
                    {
                        if (control.Focused == true)
                        {
                            return;
                        }
                    }

                    //自身获取焦点，则不隐藏筛选窗体
                    if (_treeFilterForm.Focused)
                    {
                        return;
                    }

                    //鼠标的当前位置在筛选窗体包括标题区的矩形框内，则不隐藏筛选窗体
                    Point point = Control.MousePosition;
                    if (_treeFilterForm.DesktopBounds.Contains(point))
                    {
                        return;
                    }

                    _treeFilterForm.Hide();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 当筛选窗体的VisibleChanged事件触发时执行以下语句
        /// </summary>
        private void FilterForm_VisibleChanged(object sender, EventArgs e)
        {
            _timer.Enabled = Visible;
        }

        #region Event
        private void _treeFilterForm_FilterItemSelected(object sender, string id)
        {
            // The finally block runs whether or not a handler is attached or throws, so a
            // selection always clears the filter and closes the form.
            try
            {
                if (OnFilterItemSelected != null)
                {
                    OnFilterItemSelected(sender, id);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                _treeFilterForm.ClearFiler();
                _treeFilterForm.Close();
            }
        }
        #endregion Event

        private void _filterForm_VisibleChanged(object sender, EventArgs e)
        {
            if (_treeFilterForm.Visible == false)
            {
                // Clearing the flag stops textEdit1_LostFocus from trying to hide a form that is
                // already hidden.
                focusIsHandle = false;
            }
        }
        /// <summary>
        /// 鼠标选中输入框事件
        /// </summary>
        private void TextEdit1Enter(object sender, EventArgs e)
        {
            // If the placeholder is showing on entry, the box is emptied so typing starts clean.
            if (this.Text == defaultNullText)
            {
                this.Text = "";
            }
            //鼠标放在输入框中
            this.ForeColor = System.Drawing.Color.Black;
            _isShowFilterForm = true;
            // Searching is now enabled, so reassigning the text raises TextChanged twice: the
            // empty value closes the form, then the original value searches again. For example,
            // re-entering a box holding AB reopens the list filtered by AB.
            if (!string.IsNullOrEmpty(this.Text))
            {
                string tmpt = this.Text;
                this.Text = "";
                this.Text = tmpt;
            }
        }
        /// <summary>
        /// 鼠标离开输入框事件
        /// </summary>
        private void TextEdit1Leave(object sender, EventArgs e)
        {
            // Leaving clears the form's search data, greys the text and disables searching until
            // the next Enter. Blank text reverts to the placeholder.
            _treeFilterForm.ClearFilerSearchData();
            this.ForeColor = System.Drawing.Color.Silver;
            _isShowFilterForm = false;
            if (this.Text.Trim() == "")
            {
                this.Text = defaultNullText;
            }
        }
        //搜索数据 
        private void textEdit1_TextChanged(object sender, EventArgs e)
        {

            // Text equal to the placeholder never triggers a search.
            if (this.Text == defaultNullText)
                return;
            //股票搜索，筛选窗体没有激活，则返回
            if (_isShowFilterForm == false)
                return;

            // Clearing the text closes the form but leaves searching enabled, so the next
            // character reopens it.
            if (this.Text.Equals(""))
            {
                _treeFilterForm.Close();
                _isShowFilterForm = true;
                _isHideFilterForm = false;
                return;
            }
            

            if (_isShowFilterForm && _treeFilterForm != null)
            {
                if (OnTreeListDataSearched != null)
                {
                    // With a handler attached, data is pulled again on every text change; without
                    // one, the last data set stays.
                    _treeFilterForm.LstBindingType = OnTreeListDataSearched();
                }

                _treeFilterForm.FormWidth = this.Width;//窗体大小随 输入框大小变化
                _treeFilterForm.SetFilterString(this.Text);
                // The form's width follows the box's width, and its height is unchanged.
                _treeFilterForm.Size = new Size(_treeFilterForm.FormWidth, _treeFilterForm.Height);//设置Form大小

                if (_treeFilterForm.Visible == false)
                {
                    _isHideFilterForm = false;
                    _treeFilterForm.HideCodeTextBox();//隐藏筛选窗口中的TEXTBOX

                    Point xy = this.Parent.PointToScreen(this.Location);
                    Rectangle workingArea = Screen.GetWorkingArea(this);
                    // By default the form's bottom edge sits one pixel above the box. For example,
                    // with the box at screen Y 300 and a form height of 200, posY is 99; if xyl.Y
                    // is 80, then 99 is below 130, so the form moves to 300 plus the box height
                    // plus 1.
                    int posY = xy.Y - _treeFilterForm.Height - 1;//筛选窗体弹出的坐标。
                    int posX = xy.X;

                    Point xyl = this.Parent.PointToScreen(this.Parent.Location);
                    if (posY < xyl.Y + 50)
                    {
                        posY = xy.Y + this.Height + 1;
                    }
                    _treeFilterForm.Location = new Point(posX, posY);
                    _treeFilterForm.TxtBox = this;
                    // The owner is three levels up; a box placed directly on its form uses that
                    // form instead.
                    _treeFilterForm.Show(this.Parent.Parent != null ? this.Parent.Parent.Parent : this.FindForm());

                    // Focus goes back to the box if showing the form took it, so typing continues
                    // in the box.
                    if (!this.Focused)
                    {
                        this.Focus();//保持焦点在本控件
                    }
                    focusIsHandle = true;
                }

                // The caret moves to the end with nothing selected, so the next keystroke appends
                // rather than replacing text.
                this.SelectionLength = 0;
                this.SelectionStart = this.Text.Length;
            }
        }

        /// <summary>
        /// 失去焦点后，判定是否隐藏股票搜索下拉列表
        /// </summary>
        private void textEdit1_LostFocus(object sender, EventArgs e)
        {
            if (focusIsHandle)
            {
                // Hide still keeps the form open if focus or the cursor is on it.
                this.Hide();
            }
        }
        //搜索框中键处理 
        private void textEdit1_KeyDown(object sender, KeyEventArgs e)
        {
            //搜索框如果key为Esc或者Enter则将窗体隐藏
            if (e.KeyCode == Keys.Escape)
            {
                // This runs even when the box is empty. It clears the text and hides the form, and
                // searching stays enabled for the next keystroke.
                this.Text = "";
                _treeFilterForm.Visible = false;
                _isShowFilterForm = true;
                return;
            }

            //如果搜索框中没有文本，则不进行下面的操作
            if (this.Text == null || this.Text.Length == 0)
            {
                // With no text, navigation keys are not forwarded to the form.
                return;
            }

            switch (e.KeyCode)
            {

                case Keys.Up:
                    // Up and Down move the form's selected row and are marked handled, so the
                    // caret in the box does not move.
                    _treeFilterForm.SelectFrontRow();
                    e.Handled = true;
                    break;
                case Keys.Down:
                    _treeFilterForm.SelectNextRow();
                    e.Handled = true;
                    break;
                case Keys.Escape:
                    _treeFilterForm.Visible = false;
                    break;
                case Keys.Enter://如果按下回车键，生成当前选中的股票
                case Keys.End://重新搜索
                case Keys.Home:
                    // Enter, End and Home are passed to the form's list and marked handled, so the
                    // box does not act on them.
                    _treeFilterForm.treeListFilterControl1_KeyDown(null, e);
                    e.Handled = true;
                    break;
                default:
                    // Other keys are forwarded too but are not marked handled, so the box still
                    // receives them.
                    _treeFilterForm.treeListFilterControl1_KeyDown(null, e);
                    break;
            }

        }
        //鼠标滚轮，交给筛选列表处理 
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            // base.OnMouseWheel is not called, so wheel input scrolls the filter list rather than
            // the box.
            _treeFilterForm.treeListFilterControl.TrackMouseWheel(e);
        }

        #endregion 事件
    }
}
