using DevExpress.Utils;

namespace RenreLin.UI.Forms
{
    public class HistoryStockWizardForm : System.Windows.Forms.Form
    {

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
        }

        #endregion

        public HistoryStockWizardForm()
        {
        }

        #region 控件

        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Panel pnlSelectStock;
        private System.Windows.Forms.Button btn1Cancel;
        private System.Windows.Forms.Panel pnlSelectedIndex;
        private System.Windows.Forms.Button btn2Pre;
        private System.Windows.Forms.Button btn1Next;
        private System.Windows.Forms.Button btn2Cancel;
        private System.Windows.Forms.Button btn2Next;
        private TorroVan.BlockDetails.ImportByManualControl importControl;
        private System.Windows.Forms.GroupBox gpResult;
        private System.Windows.Forms.CheckBox ckZuiDiJ;
        private System.Windows.Forms.Panel pnlBond;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.CheckBox ckShouPanJ;
        private System.Windows.Forms.Panel pnlStock;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.CheckBox ckFuQuanBasePoint;
        private System.Windows.Forms.CheckBox ckChengJiaoL;
        private System.Windows.Forms.CheckBox ckZhangDieF;
        private System.Windows.Forms.CheckBox ckZuiGaoJ;
        private System.Windows.Forms.CheckBox ckChengjiaoE;
        private System.Windows.Forms.CheckBox ckZhangDie;
        private System.Windows.Forms.CheckBox ckKaiPanJ;
        private System.Windows.Forms.CheckBox ckJunJia;
        private System.Windows.Forms.CheckBox ckHuanShouL;
        private System.Windows.Forms.GroupBox groupSecurityIndex;
        private System.Windows.Forms.CheckBox ckFuQuanDWJZ;
        private System.Windows.Forms.CheckBox ckTieShui;
        private System.Windows.Forms.CheckBox ckLeiJiDWJZ;
        private System.Windows.Forms.CheckBox ckDanWeiJZ;
        private System.Windows.Forms.CheckBox ckTieShuiL;
        private System.Windows.Forms.GroupBox groupBondIndex;
        private System.Windows.Forms.CheckBox ckShengyuQX;
        private System.Windows.Forms.CheckBox ckXiuZhengJQ;
        private System.Windows.Forms.CheckBox ckDaoQiSYL;
        private System.Windows.Forms.CheckBox ckTuXing;
        private System.Windows.Forms.CheckBox ckMaishiJQ;
        private System.Windows.Forms.Panel pnlSelectTime;
        private System.Windows.Forms.Button btn3Cancel;
        private System.Windows.Forms.Button btn3Next;
        private System.Windows.Forms.Button btn3Pre;
        private System.Windows.Forms.GroupBox groupControl1;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Panel pnlSelectFormat;
        private System.Windows.Forms.GroupBox groupControl11;
        private System.Windows.Forms.GroupBox groupControl10;
        private System.Windows.Forms.GroupBox groupControl8;
        private System.Windows.Forms.GroupBox groupControl9;
        private System.Windows.Forms.GroupBox groupControl7;
        private System.Windows.Forms.GroupBox groupControl6;
        private System.Windows.Forms.Button btn4Cancel;
        private System.Windows.Forms.Button btn4Finish;
        private System.Windows.Forms.Button btn4Pre;
        private System.Windows.Forms.GroupBox groupControl2;
        private System.Windows.Forms.GroupBox gpQJ;
        private System.Windows.Forms.Label labelControl3;
        private System.Windows.Forms.Label labelControl2;
        private System.Windows.Forms.Label labelControl1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox ckQianShouPanJ;
        private System.Windows.Forms.Label lblDescription;
        private System.Windows.Forms.RadioButton rdbQianFuQuan;
        private System.Windows.Forms.RadioButton rdbBuFuQuan;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.RadioButton rdbHouFuQuan;
        private System.Windows.Forms.RadioButton rdbQuanJia;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.RadioButton rdbJingJia;
        private System.Windows.Forms.DateTimePicker baseFuQuanDate;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.RadioButton rdbRangeTime;
        private System.Windows.Forms.RadioButton rdbRecentDateTime;
        private System.Windows.Forms.RadioButton rdbRecentFixTime;
        private System.Windows.Forms.NumericUpDown seCount;
        private System.Windows.Forms.ComboBox cbeUnit;
        private System.Windows.Forms.DateTimePicker deDate;
        private System.Windows.Forms.DateTimePicker deEndDate;
        private System.Windows.Forms.DateTimePicker deStartDate;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.RadioButton rdbYear;
        private System.Windows.Forms.RadioButton rdbDay;
        private System.Windows.Forms.RadioButton rdbMonth;
        private System.Windows.Forms.RadioButton rdbWeek;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.RadioButton rdbCode;
        private System.Windows.Forms.RadioButton rdbCodeAndName;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.RadioButton rdbGroupByIndex;
        private System.Windows.Forms.RadioButton rdbGroupByStockCode;
        private System.Windows.Forms.Panel panel7;
        private System.Windows.Forms.RadioButton rdbYYYYMMDD;
        private System.Windows.Forms.RadioButton rdbYYYY_MM_DD;
        private System.Windows.Forms.Panel panel8;
        private System.Windows.Forms.RadioButton rdbContianIndex;
        private System.Windows.Forms.RadioButton rdbContianNoIndex;
        private System.Windows.Forms.Panel panel9;
        private System.Windows.Forms.RadioButton rdbTimeDesc;
        private System.Windows.Forms.RadioButton rdbTimeAsc;
        private System.Windows.Forms.Panel panel10;
        private System.Windows.Forms.RadioButton rdbNameDisplayByCol;
        private System.Windows.Forms.RadioButton rdbNameDisplayByRow;
        private System.Windows.Forms.DataGridView gridPreView;

        #endregion
    }
}
