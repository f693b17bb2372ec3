/*
 * Lets the user choose, for each parameter of an indicator, whether it stays a new parameter, is
 * merged into another parameter of the same type, or is fixed as a constant. The caller assigns
 * GridDataSource, whose setter moves parameters without an editor form, or marked hidden, into
 * _hideParameters and binds the rest to the grid. Combo box handlers then rewrite the focused
 * row's display fields and the merge dropdown items, and btnAutoMergeParameter_Click can redo
 * every row at once. On OK, constants of type "119" are date-checked, then the shown and hidden
 * rows are packed into a DefineIndicator held in a static property, and HavedEditParam is set. The
 * caller reads both statics after the dialog closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using CyriTo;
using QuateMex.Entity;
using QuateMex.Domain;
using LordeRex;
using LanraVel;
using QuateMex;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors;
using LordeRex.ParameterForm;
using LordeRex.CommData;
namespace QuateMex.Window
{
    /// <summary>
    /// The rows being edited live only in the grid control's data source; the form keeps no list of
    /// its own besides _hideParameters.
    /// </summary>
    public class WinParameterSetUp : EMDialogForm
    {
        /// <summary>
        /// This dictionary is never read or written in the shown code.
        /// </summary>
        private readonly Dictionary<GridParameterObj, object> _listGridRecordWindow = new Dictionary<GridParameterObj, object>();
        /// <summary>
        /// Holds the rows the GridDataSource setter filtered out. It is rebuilt on every assignment
        /// and appended both to the auto-merge result and to the saved definition.
        /// </summary>
        private List<GridParameterObj> _hideParameters = new List<GridParameterObj>();
        
        /// <summary>
        /// InitializeComponent must run first, because InitControlData and BandingEvent use the
        /// repository items and grid view it creates.
        /// </summary>
        public WinParameterSetUp()
        {
            InitializeComponent();
            InitControlData();
            this.BandingEvent();
        }
        /// <summary>
        /// These three handlers are attached here, while the Leave and button Click handlers are
        /// attached inside InitializeComponent.
        /// </summary>
        void BandingEvent()
        {
            this.rileParameter.EditValueChanged += new EventHandler(rileParameter_EditValueChanged);
            this.ricbMarginNewIndParameter.EditValueChanged += new EventHandler(ricbMarginNewIndParameter_EditValueChanged);
            this.gvIndexParameter.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(gvIndexParameter_FocusedRowChanged);
        }

        /// <summary>
        /// The candidate merge targets are rows of the given type currently set as new parameters.
        /// An item that is not a GridParameterObj is parsed from its ToString as JSON.
        /// </summary>
        private List<GridParameterObj> GetParanameNew(string paratype)
        {
            // Rows come back in data source order, and that order decides which target
            // rileParameter_EditValueChanged picks by default.
            List<GridParameterObj> ListParam = new List<GridParameterObj>();
            // GridDataSource yields only the rows bound to the grid, so hidden parameters can
            // never be offered as merge targets.
            foreach (var temp in this.GridDataSource)
            {
                GridParameterObj tempParam = temp as GridParameterObj;
                if (tempParam == null)
                {
                    tempParam = JSONHelper.DeserializeObject<GridParameterObj>(temp.ToString());     
                }
                // Both tests are exact string matches, so the literal here must equal the label
                // added in InitControlData.
                if (tempParam != null && tempParam.SqlParameter.Type.Equals(paratype)
                    && tempParam.ShowParameterSet == "设置为新指标参数")
                {
                    ListParam.Add(tempParam);
                }
            }
            return ListParam;
        }

        /// <summary>
        /// This mirrors GetParanameNew but selects rows of the type that are already merged.
        /// </summary>
        private List<GridParameterObj> GetParanameMerged(string paratype)
        {
            List<GridParameterObj> ListParam = new List<GridParameterObj>();
            // Only the constant branch of rileParameter_EditValueChanged calls this, to find the
            // rows that may point at a row being turned into a constant.
            foreach (var temp in this.GridDataSource)
            {
                GridParameterObj tempParam = temp as GridParameterObj;
                if (tempParam == null)
                {
                    tempParam = JSONHelper.DeserializeObject<GridParameterObj>(temp.ToString());
                }
                if (tempParam != null && tempParam.SqlParameter.Type.Equals(paratype)
                    && tempParam.ShowParameterSet == "合并至新指标参数")
                {
                    ListParam.Add(tempParam);
                }
            }
            return ListParam;
        }

        

        /// <summary>
        /// Rebuilds the merge dropdown for the focused row's type without looking at the row's
        /// current setting. Each item carries the display name as Text and the CategoryAndIndName
        /// key as Value, which ricbMarginNewIndParameter_EditValueChanged reads back.
        /// </summary>
        private void ricbMarginNewIndParameter_Click(object sender, EventArgs e)
        {
            GridParameterObj parameter = (GridParameterObj)gvIndexParameter.GetRow(gvIndexParameter.FocusedRowHandle);
            List<GridParameterObj> ListParam = GetParanameNew(parameter.SqlParameter.Type);
            // Clearing first drops items built for a row of another type.
            ricbMarginNewIndParameter.Items.Clear();
            foreach (var temp in ListParam)
            {
                // The row itself is left out, so a parameter can never be merged into itself.
                if (temp != parameter)
                {
                    ComboBoxItem item = new ComboBoxItem();
                    item.Text = temp.ShowNewParameterName;
                    item.Value = temp.CategoryAndIndName;
                    ricbMarginNewIndParameter.Items.Add(item);
                }
            }
        }

        /// <summary>
        /// The merge-target list is rebuilt only when the newly focused row is a merged one, so the
        /// dropdown offers only that row's type. GetRow returns null when no row is focused, and
        /// the handler then does nothing.
        /// </summary>
        private void gvIndexParameter_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            GridParameterObj parameter = gvIndexParameter.GetRow(gvIndexParameter.FocusedRowHandle) as GridParameterObj;
            if (parameter == null)
            {
                return;
            }
            // When the focused row is not a merged one, the dropdown keeps the items and ReadOnly
            // state it already had.
            List<GridParameterObj> ListParam = GetParanameNew(parameter.SqlParameter.Type);
            if (parameter.ShowParameterSet == "合并至新指标参数")
            {
                // ReadOnly is set on the repository item, which is the editor for the whole merge
                // column, not only this row.
                ricbMarginNewIndParameter.ReadOnly = false;
                ricbMarginNewIndParameter.Items.Clear();
                foreach (var temp in ListParam)
                {
                    if (temp != parameter)
                    {
                        ComboBoxItem item = new ComboBoxItem();
                        item.Text = temp.ShowNewParameterName;
                        item.Value = temp.CategoryAndIndName;
                        ricbMarginNewIndParameter.Items.Add(item);
                    }
                }
            }
        }

        /// <summary>
        /// A choice of action reshapes the focused row. A new parameter clears its merge target and
        /// constant. A merge needs another same-type new parameter and points at the first one
        /// found. A constant clears the name and merge target and opens the value editor.
        /// Exceptions are swallowed, so a failure leaves the row partly updated.
        /// </summary>
        private void rileParameter_EditValueChanged(object sender, EventArgs e)
        {
            try
            {
                // The sender is the in-place editor, so EditValue already holds the new choice
                // while parameter.ShowParameterSet still holds the old one until after the
                // branches.
                GridParameterObj parameter = (GridParameterObj)gvIndexParameter.GetRow(gvIndexParameter.FocusedRowHandle);
                DevExpress.XtraEditors.ComboBoxEdit cbEdit = (DevExpress.XtraEditors.ComboBoxEdit)sender;

                if (System.Convert.ToString(cbEdit.EditValue) == "设置为新指标参数")
                {
                    // The new name starts as the SqlParameter description, giving the user text to
                    // edit in the name column.
                    parameter.ShowNewParameterName = parameter.SqlParameter.Description;
                    parameter.ShowMarginParameter = string.Empty;
                    parameter.ShowDefaultValue = string.Empty;
                    ricbMarginNewIndParameter.ReadOnly = true;
                    ribeDefaultVaule.ReadOnly = true;
                }
                else if (System.Convert.ToString(cbEdit.EditValue) == "合并至新指标参数")
                {
                    ricbMarginNewIndParameter.ReadOnly = false;

                    // The focused row is not yet updated, so if it was a new parameter it is in
                    // this list too and is skipped below. Example: new rows of type T are P, Q, R
                    // and P is switched to merge: the items become Q and R, and P points at Q.
                    List<GridParameterObj> ListParam = GetParanameNew(parameter.SqlParameter.Type);
                    string firstparaname = string.Empty;
                    string firstparanamekey = string.Empty;
                    bool haveget = false;
                    ricbMarginNewIndParameter.Items.Clear();

                    bool flag = true;

                    foreach (var temp in ListParam)
                    {
                        if (temp != parameter)
                        {
                            if (!haveget)
                            {
                                firstparaname = temp.ShowNewParameterName;
                                firstparanamekey = temp.CategoryAndIndName;
                                haveget = true;
                            }
                            ComboBoxItem item = new ComboBoxItem();
                            item.Text = temp.ShowNewParameterName;
                            item.Value = temp.CategoryAndIndName;
                            ricbMarginNewIndParameter.Items.Add(item);
                            flag = false;
                        }
                    }
                    // No other same-type new parameter exists. The method returns before
                    // ShowParameterSet is written, so the row keeps its previous choice.
                    if (flag)
                    {
                        var app = ServiceHelper.GetService<IApp>();
                        app.ShowMessageBox("输入验证", "必须至少有另外一个同类型参数设置为\"新指标参数\"", MessageBoxButtonType.OK,
                                           MessageBoxFormType.Information);
                        return;
                    }
                    if (haveget)
                    {
                        // The first other candidate becomes the default target; picking another
                        // item later goes through ricbMarginNewIndParameter_EditValueChanged.
                        parameter.ShowMarginParameter = firstparaname;
                        parameter.MergedRefParam = firstparanamekey;
                    }
                    else
                    {
                        parameter.ShowMarginParameter = parameter.ShowNewParameterName;
                        parameter.MergedRefParam = parameter.CategoryAndIndName;
                    }
                    // A merged row has no name of its own and no constant, so both are cleared.
                    parameter.ShowNewParameterName = string.Empty;
                    parameter.ShowDefaultValue = string.Empty;
                    ribeDefaultVaule.ReadOnly = true;
                }
                else if (System.Convert.ToString(cbEdit.EditValue) == "设置为常量")
                {
                    
                    // A new parameter turned into a constant would strand the rows merged into it.
                    // Those merged same-type rows are changed back into new parameters.
                    if (parameter.ShowParameterSet == "设置为新指标参数")
                    {

                        List<GridParameterObj> listmergertargetparam = GetParanameMerged(parameter.SqlParameter.Type);
                        foreach (var temp in listmergertargetparam)
                        {
                            if (temp != parameter)
                            {
                                if (temp.ShowParameterSet == "合并至新指标参数")
                                {
                                    // Each such row gets back a name taken from its description,
                                    // as in the new-parameter branch.
                                    temp.ShowNewParameterName = temp.SqlParameter.Description;
                                    temp.ShowMarginParameter = string.Empty;
                                    temp.ShowParameterSet = "设置为新指标参数";
                                    ricbMarginNewIndParameter.ReadOnly = true;
                                }
                            }
                        }    
                    }

                    // A constant row has no name and no merge target, and its old value is cleared
                    // so the user types a fresh one.
                    parameter.ShowMarginParameter = string.Empty;
                    parameter.ShowNewParameterName = string.Empty;
                    parameter.ShowDefaultValue = string.Empty;
                    ribeDefaultVaule.ReadOnly = false;
                    // Reassigning the focused row handle along with the focused column moves
                    // editing to the constant value cell.
                    this.gvIndexParameter.FocusedRowHandle = this.gvIndexParameter.FocusedRowHandle;
                    gvIndexParameter.FocusedColumn = colSetDefaultValue;
                }
                // The setting is written after the branches, because the constant branch checked
                // the old ShowParameterSet value.
                parameter.ShowParameterSet = cbEdit.Text;
                // The combo items are plain strings, so Text and EditValue carry the same label
                // here.
                parameter.ParameterSet = System.Convert.ToString(cbEdit.EditValue);
                // The empty BeginUpdate and EndUpdate pair makes the grid repaint so the edited
                // row values show up.
                this.gvIndexParameter.BeginUpdate();
                this.gvIndexParameter.EndUpdate();
            }
            catch (Exception)
            {
                
            }
        }

        /// <summary>
        /// Attached to the constant editor in InitializeComponent. A failed check only shows a
        /// message; the typed value stays in the row.
        /// </summary>
        private void ribeDefaultVaule_Leave(object sender, EventArgs e)
        {
            GridParameterObj parameter = gvIndexParameter.GetRow(gvIndexParameter.FocusedRowHandle) as GridParameterObj;
            if (parameter != null &&
                           parameter.ShowParameterSet.Equals("设置为常量"))
            {
                // Only type "119" parameters set to a constant are checked for a date when the
                // editor loses focus. Other types accept any text here, and btnOK_Click repeats
                // the same check.
                if (parameter.SqlParameter.Type.Equals("119"))
                {
                    // EditValue is converted with Convert.ToString, so an editor that has no
                    // value is checked as empty text.
                    var temp = ((DevExpress.XtraEditors.BaseEdit)(sender)).EditValue;
                    string val = System.Convert.ToString(temp);
                    ValidateDateTimeAndShowMessage(val);
                }
            }
        }

        /// <summary>
        /// Same acceptance rule as ValidateDateTime, but it shows a message instead of returning a
        /// result. Both format lists and the message text must be kept in step when a pattern is
        /// added.
        /// </summary>
        private void ValidateDateTimeAndShowMessage(string val)
        {
            DateTime dt;
            // DateTime.TryParse runs first with the current culture, so any culture-valid date is
            // accepted before the fixed formats are tried. Example: "2015-3-9" passes here, while
            // "201503" only passes through the "yyyyMM" pattern below.
            if (DateTime.TryParse(val, out dt))
            {
                return;
            }
            // The exact patterns cover compact and separated year-first forms that the culture
            // parse rejects. Example: "2015" matches "yyyy" and parses to 1 January 2015, and
            // "20150309" matches "yyyyMMdd". The null provider means the current culture is used.
            if (DateTime.TryParseExact(val, new string[] { "yyyy", "yyyyM", "yyyyMM", "yyyyMMdd"
                , "yyyy-MM-dd", "yyyy-M-d", "yyyy/MM/dd", "yyyy/M/d" },
                                       null,
                                       System.Globalization.DateTimeStyles.None, out dt))
            {
                return;
            }
            var app = ServiceHelper.GetService<IApp>();
            app.ShowMessageBox("输入验证", "您输入的日期格式有误，正确格式为\n yyyy\n yyyyM\n yyyyMM\n yyyyMMdd\n yyyy-MM-dd\n yyyy-M-d\n yyyy/MM/dd\n yyyy/M/d",
                               MessageBoxButtonType.OK,
                               MessageBoxFormType.Information);
        }

        /// <summary>
        /// Returns the same verdict that ValidateDateTimeAndShowMessage reports, without any UI.
        /// Example: an empty string fails both parses and returns false, so a blank constant of
        /// type "119" blocks OK.
        /// </summary>
        private bool ValidateDateTime(string val)
        {
            DateTime dt;
            if (DateTime.TryParse(val, out dt))
            {
                return true;
            }
            if (DateTime.TryParseExact(val, new string[] { "yyyy", "yyyyM", "yyyyMM", "yyyyMMdd"
                , "yyyy-MM-dd", "yyyy-M-d", "yyyy/MM/dd", "yyyy/M/d" },
                                       null, System.Globalization.DateTimeStyles.None, out dt))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The merge target's key goes into MergedRefParam and its display name into
        /// ShowMarginParameter. The cast assumes EditValue is a ComboBoxItem from the list built
        /// elsewhere.
        /// </summary>
        void ricbMarginNewIndParameter_EditValueChanged(object sender, EventArgs e)
        {
            GridParameterObj parameter = (GridParameterObj)gvIndexParameter.GetRow(gvIndexParameter.FocusedRowHandle);
            DevExpress.XtraEditors.ComboBoxEdit cbEdit = (DevExpress.XtraEditors.ComboBoxEdit)sender;
            // Value and Text are the CategoryAndIndName and ShowNewParameterName that were set
            // when the item was built.
            parameter.MergedRefParam = ((ComboBoxItem)cbEdit.EditValue).Value.ToString();
            parameter.ShowMarginParameter = ((ComboBoxItem)cbEdit.EditValue).Text.ToString();
            this.gvIndexParameter.BeginUpdate();
            this.gvIndexParameter.EndUpdate();
        }

        /// <summary>
        /// These three labels are the only values rileParameter offers, since its TextEditStyle
        /// disables typing. Every comparison in the class uses the same literals, so a changed
        /// label must be changed everywhere.
        /// </summary>
        private void InitControlData()
        {
            List<string> paraSetList = new List<string>();
            paraSetList.AddRange(new string[] { "设置为新指标参数", 
                "合并至新指标参数", 
                "设置为常量" });
            this.rileParameter.Items.AddRange(paraSetList);
        }
        public GridParameterObjs GridDataSource
        {
            get
            {
                // The as cast yields null when no data source is set or it is of another type.
                return gcIndexParameter.DataSource as GridParameterObjs;
            }
            // The setter filters the incoming rows. A parameter is hidden when its SqlParameter is
            // marked IsHide, or when ParameterFormSize returns no form for it. Hidden rows are
            // kept in _hideParameters so they still reach SetIndicaterParamForUpdated.
            set
            {
                // The hidden list is cleared first because this setter runs again after
                // auto-merge. Otherwise hidden parameters would be added twice.
                _hideParameters.Clear();
                // A new collection is bound, so the caller's collection is not altered by the
                // filtering.
                GridParameterObjs grideparam = new GridParameterObjs();
                foreach (GridParameterObj temp in value)
                {
                    bool flag = true;

                    if (temp.SqlParameter.Equals(null) || temp.SqlParameter.IsHide)
                    {
                        flag = false;
                    }
                    else if (!temp.SqlParameter.Equals(null))
                    {
                        

                        // Only whether a form comes back matters here; the form itself is not
                        // kept. Sign must name a SignType member, or Enum.Parse throws and the
                        // setter stops partway.
                        BaseUserControl _item = ParameterFormSize.GetFrmWithSize(new ObjectParamter()
                                                                            {
                                                                                DataType = temp.SqlParameter.Type,
                                                                                DefaultValue =
                                                                                    temp.SqlParameter.DefaultValue,
                                                                                Description =
                                                                                    temp.SqlParameter.Description,
                                                                                IsHide = temp.SqlParameter.IsHide,
                                                                                Name = temp.SqlParameter.Name,
                                                                                ParaType = temp.SqlParameter.ParaType,
                                                                                Sign = (SignType)Enum.Parse(typeof(SignType), temp.SqlParameter.Sign),
                                                                                Type = temp.SqlParameter.Type
                                                                            });
                        if (_item == null)
                        {
                            flag = false;
                        }
                    }

                    if (flag)
                    {
                        grideparam.Add(temp);
                    }
                    else
                    {
                        this._hideParameters.Add(temp);
                    }
                }
                // RefreshData makes the view show the newly bound rows.
                gcIndexParameter.DataSource = grideparam;
                this.gvIndexParameter.RefreshData();
            }
        }

        /// <summary>
        /// The result is static so the caller can collect it after the dialog is disposed. Each
        /// successful OK replaces it.
        /// </summary>
        private static DefineIndicator _DefindIndicaterParamForUpdated;

        /// <summary>
        /// Written only by SetIndicaterParamForUpdated in this class.
        /// </summary>
        public static DefineIndicator DefindIndicaterParamForUpdated
        {
            get { return _DefindIndicaterParamForUpdated; }
            set { _DefindIndicaterParamForUpdated = value; }
        }

        /// <summary>
        /// Confirmation is blocked while any constant of type "119" fails date validation. The loop
        /// stops at the first bad row, and the dialog stays open after one message.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            bool flag = true;
            // Only the rows bound to the grid are checked; hidden parameters are never validated.
            GridParameterObjs data = (GridParameterObjs)gvIndexParameter.DataSource;
            foreach (GridParameterObj temp in data)
            {
                if (temp != null &&
                      temp.ShowParameterSet.Equals("设置为常量"))
                {
                    if (temp.SqlParameter.Type.Equals("119"))
                    {
                        // The check uses ShowDefaultValue, the text typed into the constant
                        // column.
                        string val = temp.ShowDefaultValue;
                        if (!ValidateDateTime(val))
                        {
                            flag = false;
                            break;
                        }
                    }
                }
            }
            if (!flag)
            {
                var app = ServiceHelper.GetService<IApp>();
                app.ShowMessageBox("输入验证", "您输入的日期格式有误，正确格式为\n yyyy\n yyyyM\n yyyyMM\n yyyyMMdd\n yyyy-MM-dd\n yyyy-M-d\n yyyy/MM/dd\n yyyy/M/d",
                                   MessageBoxButtonType.OK,
                                   MessageBoxFormType.Information);
                return;
            }
            // These statics are set before DialogResult so the caller can read them once the
            // dialog closes. They are shared by every instance of the form.
            HavedEditParam = true;
            SetIndicaterParamForUpdated();
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Only btnOK_Click writes this in the class, and it only ever sets true, so clearing it is
        /// left to the caller.
        /// </summary>
        private static bool havedEditParam = false;
        public static bool HavedEditParam
        {
            get { return WinParameterSetUp.havedEditParam; }
            set { WinParameterSetUp.havedEditParam = value; }
        }
        /// <summary>
        /// Starts true and is only read and written through the property below in this class.
        /// </summary>
        private static bool newCreateIndexSaved = true;

        public static bool NewCreateIndexSaved
        {
            get { return WinParameterSetUp.newCreateIndexSaved; }
            set { WinParameterSetUp.newCreateIndexSaved = value; }
        }

        /// <summary>
        /// Cancel leaves both statics untouched, so DefindIndicaterParamForUpdated still holds any
        /// result from an earlier OK.
        /// </summary>
        private void btnQx_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
        /// <summary>
        /// The rows shown in the grid come first, then the parameters hidden by the GridDataSource
        /// setter. Without the hidden ones, parameters the grid never displayed would drop out of
        /// the saved definition.
        /// </summary>
        private void SetIndicaterParamForUpdated()
        {
            // A fresh DefineIndicator is built each time, carrying only GridParameterList.
            DefineIndicator definewin = new DefineIndicator();
            GridParameterObjs paramlist = new GridParameterObjs();
            // Rows are read by view index from 0 to DataRowCount minus 1. Sorting is disabled in
            // InitializeComponent, so this follows data source order.
            for (int i = 0; i < gvIndexParameter.DataRowCount; i++)
            {
                GridParameterObj paramobj = (GridParameterObj)gvIndexParameter.GetRow(i);
                paramlist.Add(paramobj);
            }
            foreach (var temp in this._hideParameters)
            {
                paramlist.Add(temp);
            }
            definewin.GridParameterList = paramlist;

            DefindIndicaterParamForUpdated = definewin;
        }

        /// <summary>
        /// Auto-merge first resets every row to a new parameter named after its description. Then,
        /// in grid order, the first row of each type stays new, and every later row of that type is
        /// merged into it. Example: types A, B, A, A give new, new, merge into row 1, merge into
        /// row 1.
        /// </summary>
        private void btnAutoMergeParameter_Click(object sender, EventArgs e)
        {
            // The local copies the property once; the name shadows the property until the final
            // assignment.
            var GridDataSource = this.GridDataSource;
            var GridMergedDataSource = new GridParameterObjs();
            // Maps each type to the first row of that type, which becomes the merge target for
            // later rows.
            Dictionary<string, GridParameterObj> dictypeParam = new Dictionary<string, GridParameterObj>();
            foreach (GridParameterObj temp in GridDataSource)
            {
                // The reset must finish before the merge pass, because the merge pass reads
                // ShowNewParameterName from the first row of each type.
                temp.ShowParameterSet = "设置为新指标参数";
                temp.ShowNewParameterName = temp.SqlParameter.Description;
                temp.ShowMarginParameter = string.Empty;
                temp.ShowDefaultValue = string.Empty;
                // The repository item is shared by the column, so setting it inside the loop has
                // the same effect as setting it once.
                ricbMarginNewIndParameter.ReadOnly = true;
            }
            foreach (GridParameterObj temp in GridDataSource)
            {
                if (dictypeParam.ContainsKey(temp.SqlParameter.Type))
                {
                    temp.ShowParameterSet = "合并至新指标参数";
                    temp.ShowNewParameterName = string.Empty;
                    temp.ShowMarginParameter = dictypeParam[temp.SqlParameter.Type].ShowNewParameterName;
                    temp.MergedRefParam = dictypeParam[temp.SqlParameter.Type].CategoryAndIndName;

                    // Every visible row goes into the new list in its original order, merged or
                    // not.
                    GridMergedDataSource.Add(temp);
                }
                else
                {
                    dictypeParam.Add(temp.SqlParameter.Type,temp);
                    GridMergedDataSource.Add(temp);
                }
            }
            // Hidden rows are appended so the setter can classify them again and keep them out of
            // the grid.
            foreach (var temp in this._hideParameters)
            {
                GridMergedDataSource.Add(temp);
            }
            // Reassigning goes back through the setter, which filters the rows again and rebuilds
            // _hideParameters.
            this.GridDataSource = GridMergedDataSource;
        }

        /// <summary>
        /// Container for designer components, released in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes the components container only when called with disposing true, then lets the
        /// base form release the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: a four-row table with the auto-merge bar, the parameter grid, the
        /// help group box and the OK button. Grid columns bind by FieldName to GridParameterObj
        /// properties, and the three repository items become the editors for the setting, merge and
        /// constant columns. Both combos disable typing, so their values come only from their item
        /// lists. Adding, deleting, sorting, filtering and column moving are turned off in the
        /// view.
        /// </summary>
        private void InitializeComponent()
        {
            this.ricbMarginNewIndParameter = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.gcIndexParameter = new DevExpress.XtraGrid.GridControl();
            this.gvIndexParameter = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colNo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colIndexParameter = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colSetParameter = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rileParameter = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.colNewIndexName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.riteIndexName = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.colMarginIndexParameter = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colSetDefaultValue = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colOriginalDefaultValue = new DevExpress.XtraGrid.Columns.GridColumn();
            this.ribeDefaultVaule = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.colMergedRefParam = new DevExpress.XtraGrid.Columns.GridColumn();
            this.btnOK = new DevExpress.XtraEditors.SimpleButton();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label7 = new System.Windows.Forms.Label();
            this.btnAutoMergeParameter = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.ricbMarginNewIndParameter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcIndexParameter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvIndexParameter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rileParameter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riteIndexName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ribeDefaultVaule)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // ricbMarginNewIndParameter
            // 
            this.ricbMarginNewIndParameter.AutoHeight = false;
            this.ricbMarginNewIndParameter.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.ricbMarginNewIndParameter.Name = "ricbMarginNewIndParameter";
            this.ricbMarginNewIndParameter.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // gcIndexParameter
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.gcIndexParameter, 3);
            this.gcIndexParameter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gcIndexParameter.Location = new System.Drawing.Point(3, 33);
            this.gcIndexParameter.MainView = this.gvIndexParameter;
            this.gcIndexParameter.Name = "gcIndexParameter";
            this.gcIndexParameter.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
                this.ricbMarginNewIndParameter,
                this.rileParameter,
                this.ribeDefaultVaule});
            this.gcIndexParameter.Size = new System.Drawing.Size(633, 175);
            this.gcIndexParameter.TabIndex = 0;
            this.gcIndexParameter.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
                this.gvIndexParameter});
            // 
            // gvIndexParameter
            // 
            this.gvIndexParameter.Appearance.FocusedCell.BackColor = System.Drawing.Color.FromArgb(249, 107, 39);
            this.gvIndexParameter.Appearance.FocusedCell.ForeColor = System.Drawing.Color.White;
            this.gvIndexParameter.Appearance.FocusedCell.Options.UseBackColor = true;
            this.gvIndexParameter.Appearance.FocusedCell.Options.UseForeColor = true;
            this.gvIndexParameter.Appearance.FocusedRow.BackColor = System.Drawing.Color.FromArgb(249, 107, 39);
            this.gvIndexParameter.Appearance.FocusedRow.ForeColor = System.Drawing.Color.White;
            this.gvIndexParameter.Appearance.FocusedRow.Options.UseBackColor = true;
            this.gvIndexParameter.Appearance.FocusedRow.Options.UseForeColor = true;
            this.gvIndexParameter.Appearance.HideSelectionRow.BackColor = System.Drawing.Color.FromArgb(218, 219, 221);
            this.gvIndexParameter.Appearance.HideSelectionRow.ForeColor = System.Drawing.Color.White;
            this.gvIndexParameter.Appearance.HideSelectionRow.Options.UseBackColor = true;
            this.gvIndexParameter.Appearance.HideSelectionRow.Options.UseForeColor = true;
            this.gvIndexParameter.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
                this.colNo,
                this.colIndexParameter,
                this.colSetParameter,
                this.colNewIndexName,
                this.colMarginIndexParameter,
                this.colSetDefaultValue,
                this.colMergedRefParam});
            this.gvIndexParameter.GridControl = this.gcIndexParameter;
            this.gvIndexParameter.Name = "gvIndexParameter";
            this.gvIndexParameter.OptionsMenu.EnableColumnMenu = false;
            this.gvIndexParameter.OptionsMenu.EnableFooterMenu = false;
            this.gvIndexParameter.OptionsMenu.EnableGroupPanelMenu = false;
            this.gvIndexParameter.OptionsView.EnableAppearanceEvenRow = true;
            this.gvIndexParameter.OptionsView.EnableAppearanceOddRow = true;
            this.gvIndexParameter.OptionsView.ShowGroupPanel = false;
            this.gvIndexParameter.OptionsView.ShowIndicator = false;
            this.gvIndexParameter.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            this.gvIndexParameter.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            this.gvIndexParameter.OptionsBehavior.AllowFixedGroups = DevExpress.Utils.DefaultBoolean.False;
            this.gvIndexParameter.OptionsCustomization.AllowColumnMoving = false;
            this.gvIndexParameter.OptionsCustomization.AllowFilter = false;
            this.gvIndexParameter.OptionsCustomization.AllowSort = false;
            this.gcIndexParameter.AllowDrop = false;
            // 
            // colNo
            // 
            this.colNo.Caption = "序号";
            this.colNo.FieldName = "No";
            this.colNo.Name = "colNo";
            this.colNo.Width = 46;
            // 
            // colIndexParameter
            // 
            this.colIndexParameter.Caption = "原指标参数";
            this.colIndexParameter.FieldName = "CategoryAndIndName";
            this.colIndexParameter.Name = "colIndexParameter";
            this.colIndexParameter.Visible = true;
            this.colIndexParameter.VisibleIndex = 0;
            this.colIndexParameter.Width = 120;
            // 
            // colSetParameter
            // 
            this.colSetParameter.Caption = "参数处理方法";
            this.colSetParameter.ColumnEdit = this.rileParameter;
            this.colSetParameter.FieldName = "ShowParameterSet";
            this.colSetParameter.Name = "colSetParameter";
            this.colSetParameter.Visible = true;
            this.colSetParameter.VisibleIndex = 1;
            this.colSetParameter.Width = 116;
            // 
            // rileParameter
            // 
            this.rileParameter.AutoHeight = false;
            this.rileParameter.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.rileParameter.Name = "rileParameter";
            this.rileParameter.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // colNewIndexName
            // 
            this.colNewIndexName.Caption = "新参数名称";
            this.colNewIndexName.ColumnEdit = this.riteIndexName;
            this.colNewIndexName.FieldName = "ShowNewParameterName";
            this.colNewIndexName.Name = "colNewIndexName";
            this.colNewIndexName.Visible = true;
            this.colNewIndexName.VisibleIndex = 2;
            this.colNewIndexName.Width = 136;
            // 
            // riteIndexName
            // 
            this.riteIndexName.AutoHeight = false;
            this.riteIndexName.Name = "riteIndexName";
            // 
            // colMarginIndexParameter
            // 
            this.colMarginIndexParameter.Caption = "合并至新指标参数";
            this.colMarginIndexParameter.ColumnEdit = this.ricbMarginNewIndParameter;
            this.colMarginIndexParameter.FieldName = "ShowMarginParameter";
            this.colMarginIndexParameter.Name = "colMarginIndexParameter";
            this.colMarginIndexParameter.Visible = true;
            this.colMarginIndexParameter.VisibleIndex = 3;
            this.colMarginIndexParameter.Width = 108;
            // 
            // colSetDefaultValue
            // 
            this.colSetDefaultValue.Caption = "设置常量值";
            this.colSetDefaultValue.ColumnEdit = this.ribeDefaultVaule;
            this.colSetDefaultValue.FieldName = "ShowDefaultValue";
            this.colSetDefaultValue.Name = "colSetDefaultValue";
            this.colSetDefaultValue.Visible = true;
            this.colSetDefaultValue.VisibleIndex = 4;
            this.colSetDefaultValue.Width = 129;
            // 
            // colOriginalDefaultValue
            // 
            this.colOriginalDefaultValue.Caption = "原始默认值";
            this.colOriginalDefaultValue.FieldName = "ShowDefaultValue";
            this.colOriginalDefaultValue.Name = "colOriginalDefaultValue";
            this.colOriginalDefaultValue.Visible = false;
            this.colOriginalDefaultValue.VisibleIndex = 5;
            this.colOriginalDefaultValue.Width = 129;
            // 
            // ribeDefaultVaule
            // 
            this.ribeDefaultVaule.AutoHeight = false;
            this.ribeDefaultVaule.Name = "ribeDefaultVaule";
            this.ribeDefaultVaule.Leave += new System.EventHandler(this.ribeDefaultVaule_Leave);
            // 
            // colMergedRefParam
            // 
            this.colMergedRefParam.Caption = "合并到引用的指标";
            this.colMergedRefParam.FieldName = "MergedRefParam";
            this.colMergedRefParam.Name = "colMergedRefParam";
            this.colMergedRefParam.Width = 129;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnOK.Location = new System.Drawing.Point(542, 366);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(44, 20);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "确定";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.tableLayoutPanel1.Controls.Add(this.gcIndexParameter, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.groupBox1, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnOK, 1, 3);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 4;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 150F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(639, 391);
            this.tableLayoutPanel1.TabIndex = 1;
            // 
            // groupBox1
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.groupBox1, 3);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(3, 214);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(633, 144);
            this.groupBox1.TabIndex = 4;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "参数定义方法";
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(13, 107);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(604, 43);
            this.label6.TabIndex = 1;
            this.label6.Text = "注:在“常用值”的设置中，对于日期类型参数的常量值输入格式为“yyyy-mm-dd”，其中yyyy代表年，mm代表月，dd代表日；对于报告期类型参数的常量值输入格式为“yyyy.{n}\",yyyy代表年，n代表报告期，取值范围为{03-30,06-31,09-30,12-31}，分别对应第一季报、第二季报、第三季报和第四季报。";
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(9, 93);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(606, 17);
            this.label5.TabIndex = 0;
            this.label5.Text = "5.在进行操作之前，也可以通过点击“参数自动合并：按钮进行快速自动合并。";
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(9, 80);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(606, 17);
            this.label4.TabIndex = 0;
            this.label4.Text = "4.若原指标参数处理方法为“设置为常量”，则需要在“常量值”一栏中输入该指标的常量值。为新指标参数。";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(9, 53);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(606, 30);
            this.label3.TabIndex = 0;
            this.label3.Text = "3.若原指标参数处理的方法为“合并为新指标参数”（在选择此选项之前，必须保证至少有一个同类指标被设置为新指标参数。";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(9, 29);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(606, 30);
            this.label2.TabIndex = 0;
            this.label2.Text = "2.若原指标参数处理的方法为“设置为新指标参数”，则可以在“新指标参数名称”一栏中编辑自定义指标中显示的参数名称。";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(9, 17);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(329, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "1.从“参数处理方法”列表中选择对原指标参数的处理方法。";
            // 
            // panel1
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.panel1, 3);
            this.panel1.Controls.Add(this.label7);
            this.panel1.Controls.Add(this.btnAutoMergeParameter);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(3, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(633, 24);
            this.panel1.TabIndex = 5;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(106, 6);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(257, 12);
            this.label7.TabIndex = 3;
            this.label7.Text = "自动执行参数合并，您可以在此基础上再做修改";
            // 
            // btnAutoMergeParameter
            // 
            this.btnAutoMergeParameter.Location = new System.Drawing.Point(4, 0);
            this.btnAutoMergeParameter.Margin = new System.Windows.Forms.Padding(5, 3, 3, 3);
            this.btnAutoMergeParameter.Name = "btnAutoMergeParameter";
            this.btnAutoMergeParameter.Size = new System.Drawing.Size(96, 24);
            this.btnAutoMergeParameter.TabIndex = 2;
            this.btnAutoMergeParameter.Text = "参数自动合并";
            this.btnAutoMergeParameter.UseVisualStyleBackColor = true;
            this.btnAutoMergeParameter.Click += new System.EventHandler(this.btnAutoMergeParameter_Click);
            // 
            // WinParameterSetUp
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(639, 391);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "WinParameterSetUp";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "参数设置";
            ((System.ComponentModel.ISupportInitialize)(this.ricbMarginNewIndParameter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcIndexParameter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvIndexParameter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rileParameter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riteIndexName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ribeDefaultVaule)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// The repository items below are shared editors: every cell in a column uses the same
        /// instance, so their ReadOnly and Items settings apply to the whole column.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox ricbMarginNewIndParameter;
        private DevExpress.XtraGrid.GridControl gcIndexParameter;
        private DevExpress.XtraGrid.Views.Grid.GridView gvIndexParameter;
        private DevExpress.XtraGrid.Columns.GridColumn colNo;
        private DevExpress.XtraGrid.Columns.GridColumn colIndexParameter;
        private DevExpress.XtraGrid.Columns.GridColumn colSetParameter;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox rileParameter;
        private DevExpress.XtraGrid.Columns.GridColumn colNewIndexName;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit riteIndexName;
        private DevExpress.XtraGrid.Columns.GridColumn colMarginIndexParameter;
        private DevExpress.XtraGrid.Columns.GridColumn colSetDefaultValue;
        private DevExpress.XtraGrid.Columns.GridColumn colOriginalDefaultValue;
        private DevExpress.XtraGrid.Columns.GridColumn colMergedRefParam;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit ribeDefaultVaule;
        private DevExpress.XtraEditors.SimpleButton btnOK;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Button btnAutoMergeParameter;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label7;
    }
}
