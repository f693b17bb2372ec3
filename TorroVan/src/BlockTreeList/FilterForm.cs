/*
 * A search box that opens a drop-down tree list of matches as the user types and raises an event
 * when an entry is picked. The text box shows a grey hint while idle and is cleared when entered.
 * Each edit asks subscribers for data, hands it and the typed text to a TreeListFilterForm, and on
 * first showing places that popup above or below the box. While the popup is open, a mouse message
 * filter and a LostFocus handler are attached, and a 20 ms timer pulls focus back to the box. All
 * of these are detached again when the popup hides.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using LanraVel;
using System.Drawing;
using TorroVan.Event;
using System.Runtime.CompilerServices;

namespace TorroVan.BlockTreeList
{
    public class FilterForm : UserControl
    {
        private System.ComponentModel.IContainer components;
        public FiterEdit textEdit1;
        /// <summary>
        /// Registered as an application message filter only while the popup is open: added when it
        /// is first shown, removed in _filterForm_VisibleChanged.
        /// </summary>
        private GlobalMouseHandler globalMouseClick;
        private TreeListFilterForm _treeFilterForm;
        /// <summary>
        /// True once the hint has been cleared on Enter; while false, textEdit1_TextChanged ignores
        /// edits, so writing the hint text never opens the popup.
        /// </summary>
        private bool _isShowFilterForm;
        /// <summary>
        /// When true and the popup is visible, the next timer tick empties the box and closes the
        /// popup.
        /// </summary>
        private bool _isHideFilterForm;
        private Timer _timer;
        private string _filterText;

        /// <summary>
        /// All descendants of the popup, gathered once in the constructor; Hide checks them to see
        /// whether focus has moved into the popup.
        /// </summary>
        List<Control> controls = new List<Control>();

        public FilterForm()
        {
            InitializeComponent();

            _treeFilterForm = new TreeListFilterForm();
            _treeFilterForm.Visible = false;
            _treeFilterForm.VisibleChanged += new EventHandler(_filterForm_VisibleChanged);
            _treeFilterForm.OnFilterItemSelected += new TreeListCustomEvent.TreeListFilterSelectItemEventHandle(_treeFilterForm_FilterItemSelected);

            globalMouseClick = new GlobalMouseHandler(this);

            _timer = new Timer();
            _timer.Tick += new EventHandler(timer_Tick);
            // InitializeComponent has already set Visible to false, so the timer starts off;
            // FilterForm_VisibleChanged keeps it running only while this control is visible.
            _timer.Enabled = this.Visible;
            _timer.Interval = 20;

            // A snapshot taken at construction: controls added to the popup later are not in the
            // list.
            GatherSub(_treeFilterForm, controls);
        }

        protected override void Dispose(bool disposing)
        {
            try
            {
                // A failure in any of these steps is logged, and the container and base disposal
                // below still run.
                ReleaseEvents();

                if (textEdit1 != null)
                {
                    textEdit1.Dispose();
                    textEdit1 = null;
                }

                if (controls != null)
                {
                    controls.Clear();
                    controls = null;
                }

                if (_treeFilterForm != null)
                {
                    _treeFilterForm.Dispose();
                    _treeFilterForm = null;
                }

            }
            catch (Exception ex)
            {
                LogWriter.Write("板块管理", "销毁资源发生错误：" + ex.Message
                    + "\r\n" + ex.StackTrace, LogScope.LOGGLOB_LEVEL_PROMPT);
            }

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.textEdit1 = new FiterEdit();
            this.SuspendLayout();
            // 
            // textEdit1
            // 
            this.textEdit1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.textEdit1.BorderStyle = BorderStyle.FixedSingle;
            this.textEdit1.CharacterCasing = CharacterCasing.Upper;
            this.textEdit1.ForeColor = Color.Silver;
            this.textEdit1.Location = new Point(0, 0);
            this.textEdit1.Margin = new Padding(0);
            this.textEdit1.MaxLength = 30;
            this.textEdit1.Name = "textEdit1";
            this.textEdit1.Size = new Size(277, 21);
            this.textEdit1.TabIndex = 2;
            this.textEdit1.TextChanged += new EventHandler(this.textEdit1_TextChanged);
            this.textEdit1.KeyDown += new KeyEventHandler(this.textEdit1_KeyDown);
            this.textEdit1.Leave += new EventHandler(this.TextEdit1Leave);
            this.textEdit1.Enter += new EventHandler(this.TextEdit1Enter);
            // 
            // FilterForm
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.Controls.Add(this.textEdit1);
            this.DoubleBuffered = true;
            this.Visible = false;
            this.Margin = new Padding(0);
            this.Name = "FilterForm";
            this.Size = new Size(277, 22);
            this.VisibleChanged += new EventHandler(this.FilterForm_VisibleChanged);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #region Private Method
        private void ReleaseEvents()
        {
            try
            {
                // Removing with a newly built delegate works because delegates are equal when
                // target and method match.
                _treeFilterForm.VisibleChanged -= new EventHandler(_filterForm_VisibleChanged);
                _treeFilterForm.OnFilterItemSelected -= new TreeListCustomEvent.TreeListFilterSelectItemEventHandle(_treeFilterForm_FilterItemSelected);

                _timer.Tick -= new EventHandler(timer_Tick);

                textEdit1.TextChanged -= new EventHandler(textEdit1_TextChanged);
                textEdit1.KeyDown -= new KeyEventHandler(textEdit1_KeyDown);

                textEdit1.Leave -= new EventHandler(TextEdit1Leave);
                textEdit1.Enter -= new EventHandler(TextEdit1Enter);

                this.VisibleChanged -= new EventHandler(FilterForm_VisibleChanged);
            }
            catch (Exception)
            {
            }
            
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            try
            {
                if (_treeFilterForm != null && textEdit1 != null)
                {
                    // Keeps keystrokes going to the box while the popup is open, even after a
                    // click inside the popup.
                    if (_treeFilterForm.Visible && textEdit1.Focused == false)
                    {
                        textEdit1.Focus();
                    }
                    if (_treeFilterForm != null && _treeFilterForm.Visible)
                    {
                        if (_isHideFilterForm)
                        {
                            textEdit1.Text = "";
                            _treeFilterForm.Close();
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        private void GatherSub(Control subC, List<Control> controls)
        {
            if (subC.Controls != null && subC.Controls.Count > 0)
            {
                // Depth first: each child is added before its own descendants.
                foreach (Control item in subC.Controls)
                {
                    controls.Add(item);
                    GatherSub(item, controls);
                }
            }
        }

        private void Hide()
        {
            try
            {
                // The popup stays open if any of its controls or the popup itself has focus, or if
                // the mouse is over its screen bounds (for example, during a click in it).
                if (_treeFilterForm != null && _treeFilterForm.Visible)
                {
                    foreach (var item in controls)
                    {
                        if (item.Focused)
                        {
                            return;
                        }
                    }
                    if (_treeFilterForm.Focused)
                    {
                        return;
                    }
                    Point point = Control.MousePosition;
                    if (_treeFilterForm.DesktopBounds.Contains(point))
                    {
                        return;
                    }
                    _treeFilterForm.Hide();
                }
            }
            catch (Exception ex)
            {
                LogWriter.Write("板块管理", ex.Message, LogScope.LOGGLOB_LEVEL_SYS);
                LogWriter.Write("板块管理", ex.StackTrace, LogScope.LOGGLOB_LEVEL_SYS);
            }
        }
        #endregion
        #region Event
        private void FilterForm_VisibleChanged(object sender, EventArgs e)
        {
            // Ties the focus and close polling to this control's visibility.
            _timer.Enabled = this.Visible;
        }
        #endregion

        #region Event
        void _treeFilterForm_FilterItemSelected(object sender, string id)
        {
            try
            {
                if(OnFilterItemSelected != null)
                {
                    OnFilterItemSelected(sender,id);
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

        void TextEdit1Enter(object sender, EventArgs e)
        {
            // Only the hint is cleared; the colour switches from hint grey to input black.
            if (textEdit1.Text == FilterText)
            {
                textEdit1.Text = "";
                textEdit1.ForeColor = Color.Black;
                _isShowFilterForm = true;
            }
        }

        void TextEdit1Leave(object sender, EventArgs e)
        {
            _treeFilterForm.ClearFilerSearchData();
            textEdit1.ForeColor = Color.Silver;
            // The flag is reset before the hint is written back, so the TextChanged this raises
            // returns early and opens nothing.
            _isShowFilterForm = false;
            textEdit1.Text = FilterText;
        }
        private void textEdit1_TextChanged(object sender, EventArgs e)
        {
            if (_isShowFilterForm == false)
            {
                return;
            }

            // Emptying the box closes the popup but leaves the show flag on, so the next keystroke
            // reopens it; the hide flag is also cleared.
            if (textEdit1.Text.Equals(""))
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
                    // Fresh data is requested on every non-empty edit; with no subscriber, the
                    // popup keeps what it had.
                    _treeFilterForm.LstBindingType = OnTreeListDataSearched.Invoke();
                }

                _treeFilterForm.FormWidth = this.Width;
                _treeFilterForm.SetFilterString(textEdit1.Text);
                _treeFilterForm.Size = new Size(_treeFilterForm.FormWidth, _treeFilterForm.Height);
                // Position, message filter and focus hook are set up only when the popup goes from
                // hidden to shown, not on every keystroke.
                if (!_treeFilterForm.Visible)
                {
                    _isHideFilterForm = false;
                    Application.AddMessageFilter(globalMouseClick);
                    _treeFilterForm.HideCodeTextBox();
                    Point pointTop = this.Parent.PointToScreen(this.Location);

                    Rectangle rect = Screen.GetWorkingArea(this);
                    // Prefer above the box: with the box at screen Y 500 and a popup 200 high, top
                    // is 299. If that is less than 50 below the parent point, say 299 < 400 + 50,
                    // the popup moves below to 500 + 22 + 1 = 523.
                    int top = pointTop.Y - _treeFilterForm.Height - 1;
                    int left = pointTop.X;

                    Point parentPoint = Parent.PointToScreen(Parent.Location);
                    if ((top) < (parentPoint.Y + 50))
                    {
                        top = pointTop.Y + this.Height + 1;
                    }

                    // If below would pass the working-area height (523 + 200 > 700), it goes back
                    // above.
                    if (top + _treeFilterForm.Height > rect.Height)
                    {
                        top = pointTop.Y - _treeFilterForm.Height - 1;
                    }

                    _treeFilterForm.Location = new Point(left, top);
                    _treeFilterForm.TxtBox = textEdit1;
                    _treeFilterForm.Show(this.Parent);
                    if (!(textEdit1.Focused))
                        this.textEdit1.Focus();
                    // Attached once per opening and detached in _filterForm_VisibleChanged when
                    // the popup hides.
                    this.textEdit1.LostFocus += new EventHandler(textEdit1_LostFocus);
                }
                // Puts the caret after the last character with nothing selected.
                textEdit1.SelectionLength = 0;
                textEdit1.SelectionStart = textEdit1.Text.Length;
            }
        }

        private void textEdit1_LostFocus(object sender, EventArgs e)
        {
            Hide();
        }

        private void _filterForm_VisibleChanged(object sender, EventArgs e)
        {
            // Runs for every way the popup can hide (Close, Hide, Visible = false), so the filter
            // and LostFocus hook never outlive it.
            if (_treeFilterForm.Visible == false)
            {
                textEdit1.LostFocus -= new EventHandler(textEdit1_LostFocus);
                Application.RemoveMessageFilter(globalMouseClick);
            }
        }


        private void textEdit1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                // Emptying the text while the show flag is on raises TextChanged, which closes the
                // popup; the box stays ready for new input.
                textEdit1.Text = "";
                _treeFilterForm.Visible = false;
                _isShowFilterForm = true;
            }
            else
            {
                // Navigation and forwarding only happen while there is text to filter on.
                if (textEdit1.Text == null || textEdit1.Text.Length == 0)
                {
                    return;
                }
                switch (e.KeyCode)
                {
                    case Keys.Up:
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
                    case Keys.Return:
                    case Keys.End:
                    case Keys.Home:
                        // These keys are handled by the popup's list and marked handled, so the
                        // text box does not act on them; other keys are forwarded but still reach
                        // the box.
                        _treeFilterForm.treeListFilterControl1_KeyDown(null, e);
                        e.Handled = true;
                        break;
                    default:
                        _treeFilterForm.treeListFilterControl1_KeyDown(null, e);
                        break;
                }
            }
        }
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            // Wheel turns over the box scroll the popup's list; the base handler is not called.
            _treeFilterForm.treeListFilterControl.TrackMouseWheel(e);
        }
        #endregion

        #region Propertity

        public TreeListFilterForm TreeFilterForm
        {
            get { return _treeFilterForm; }
            set { _treeFilterForm = value; }
        }

        /// <summary>
        /// 是否允许隐藏插入框下的树骨架
        /// </summary>
        public bool IsHideFilterForm
        {
            get { return _isHideFilterForm; }
            set { _isHideFilterForm = value; }
        }

        /// <summary>
        /// 是否允许输入中文字符
        /// </summary>
        public bool IsAllowInputChineseCharacter
        {
            // Any assignment sets the box's ImeMode to NoControl, whatever value is given.
            set { textEdit1.ImeMode = ImeMode.NoControl; }
        }

        /// <summary>
        /// 露白默认值
        /// </summary>
        public string DefaultNullText
        {
            // Reads and writes the box's current text directly, whether that is the hint or user
            // input.
            get { return textEdit1.Text; }
            set
            {
                textEdit1.Text = value;
            }
        }

        /// <summary>
        /// 过滤器的提示文字
        /// </summary>
        public string FilterText
        {
            // Shown in grey whenever the box loses focus; TextEdit1Enter clears the box only if
            // its text equals this value.
            get { return _filterText; }
            set { _filterText = value; }
        }
        #endregion
        #region Event declaration
        /// <summary>
        /// Raised on each non-empty edit; its return value becomes the popup's LstBindingType.
        /// </summary>
        public event TreeListCustomEvent.TreeListGetBindDataEventHandle OnTreeListDataSearched;
        /// <summary>
        /// Re-raised with the popup's sender and selected id when an entry is picked in the popup.
        /// </summary>
        public event TreeListCustomEvent.TreeListFilterSelectItemEventHandle OnFilterItemSelected;
        #endregion

    }
}
