using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using CyriTo;
using ZalroVo.Model.Constant;
using ZalroVo.Model.Entity;
using ZalroVo.Model.Enum;
using ZalroVo.Uctrol.CustomUserControl;

namespace ZalroVo.Uctrol.PopupWindow
{
    /// <summary>
    /// 指标查找窗口：输入关键字回车查找当前模块的指标（名称或指标ID），双击结果在指标树中定位并加入表格
    /// </summary>
    public class PopUpWindowForm : EMBaseForm
    {
        private readonly MacroDataType _treeType;
        private readonly TextBox txtSearch = new TextBox();
        private readonly ListBox lstResult = new ListBox();
        private List<DataRow> _rows = new List<DataRow>();

        /// <summary>
        /// 定位指标的界面
        /// </summary>
        public ILocateToWantedNode ILocate { get; set; }

        public PopUpWindowForm(MacroDataType treeType, Control owner)
        {
            _treeType = treeType;
            this.Text = "指标查找";
            this.ClientSize = new Size(420, 360);
            this.StartPosition = FormStartPosition.CenterParent;
            this.ShowInTaskbar = false;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            txtSearch.Dock = DockStyle.Top;
            txtSearch.KeyDown += (s, e) =>
            {
                if (e.KeyCode != Keys.Enter) return;
                e.SuppressKeyPress = true;
                ShowResult(SearchIndicatorTextBox.Search(MongoDBConstant.DictSearchType[_treeType], txtSearch.Text.Trim()));
            };
            lstResult.Dock = DockStyle.Fill;
            lstResult.DoubleClick += LstResultDoubleClick;
            this.Controls.Add(lstResult);
            this.Controls.Add(txtSearch);
        }

        private void ShowResult(List<DataRow> rows)
        {
            _rows = rows;
            lstResult.Items.Clear();
            foreach (DataRow row in rows)
            {
                lstResult.Items.Add(string.Format("{0}  [{1}]", row["STR_MACRONAME"], row["STR_MACROID"]));
            }
        }

        private void LstResultDoubleClick(object sender, EventArgs e)
        {
            int index = lstResult.SelectedIndex;
            if (index < 0 || ILocate == null) return;
            DataRow row = _rows[index];
            ILocate.LocateNodeGetIndicatorData((MacroDataType)(int)row["MACORTYPE"], row, false);
            this.Close();
        }

    }
}
