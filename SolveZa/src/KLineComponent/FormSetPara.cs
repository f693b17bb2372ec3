/*
 * A dialog that edits the parameters of one indicator, keeping a separate value for each K-line
 * period. The constructor picks the first indicator that has parameters and builds the designer
 * controls. It then selects the combo entry that matches the container's IndexCycle. On Load it
 * sizes and centres the form and adds one spinner and one label per parameter, plus two buttons. A
 * spinner change writes every spinner's value into uservalue at the selected period's index and
 * raises IndexParaChanged. Switching the period reloads the spinners from that period's stored
 * values.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Drawing;
using LorreNor;
using DalsaVexInd;


namespace SolveZa.KLineComponent
{
    /// <summary>
    /// 公式参数更改窗口
    /// </summary>
    public partial class FormSetPara : CyriTo.EMDialogForm
    {
        #region 变量属性
        private List<Indicator> _indicatorList;
        public List<Indicator> IndicatorList
        {
            get { return _indicatorList; }
            set { _indicatorList = value; }
        }

        private int _indicatorIndex;
        public int IndicatorIndex
        {
            get { return _indicatorIndex; }
            set { _indicatorIndex = value; }
        } 
        #endregion
        #region 事件

        /// <summary>
        /// The handler receives IndicatorIndex, the position of the edited indicator in
        /// IndicatorList.
        /// </summary>
        public delegate void IndexParaChangedHandle(int index);

        /// <summary>
        /// 如果公式指标有选参数，发生改变时，触发上面的方法
        /// </summary>
        public event IndexParaChangedHandle IndexParaChanged;

        KLineContainer _parentControl;
        public KLineContainer ParentControl
        {
            get { return _parentControl; }
            set { _parentControl = value; }
        }
        /// <summary>
        /// 恢复默认--触发的事件
        /// </summary>
        public event EventHandler ButRestoreDefaultClick;
        /// <summary>
        /// 确认--触发的事件
        /// </summary>
        public event EventHandler ButConfirmClick;
        
        #endregion

        /// <summary>
        /// 公式参数更改主窗体
        /// </summary>
        public FormSetPara(List<Indicator> data,KLineContainer tempContainer)
        {
            ParentControl = tempContainer;
            IndicatorList = data;
            // This has to run before Load, which reads IndicatorIndex.
            ChooseIndicator();
            InitializeComponent();
       
            // Setting SelectedIndex here fires comboBox_Cycle_SelectedIndexChanged, which does
            // nothing yet because _numericUpDownList is only created in Load. If no period
            // matches, the combo keeps no selection.
            for (int i = 0; i < ioList.Length; i++)
            {
                if (ioList[i].Value == ParentControl.IndexCycle)
                {
                    this.comboBox_Cycle.SelectedIndex = i;
                    break;
                }
            }
        }

        /// <summary>
        /// 找出IndicatorList第一个有参数的，设为当前指标
        /// </summary>
        private void ChooseIndicator()
        {
            // -1 means no indicator qualifies, and Load then only sets the title.
            IndicatorIndex = -1;
            if (IndicatorList == null || IndicatorList.Count == 0)
            {
                return;
            }
            for(int i=0;i<IndicatorList.Count;i++)
            {
                // An indicator qualifies only when it has both a non-null ParaData and a nonzero
                // ParaCount.
                if (IndicatorList[i].ParaData != null && IndicatorList[i].ParaCount != 0)
                {
                    IndicatorIndex = i;
                    return;
                }
            }
           
        }

        /// <summary>
        /// 创建容器
        /// </summary>
        private void FormSetPara_Load(object sender, EventArgs e)
        {
            this.Text = "公式参数更改";
            if (IndicatorIndex == -1)
            {
                return;
            }
           
            this.Text += "--" + IndicatorList[IndicatorIndex].IndicatorName;

            //重定义窗体的高度
            int height = IndicatorList[IndicatorIndex].ParaCount * 25 + 82;
            this.ClientSize = new Size(264, height);

            //定义窗口的开始坐标
            int width = System.Windows.Forms.SystemInformation.PrimaryMonitorSize.Width;
            int t_height = System.Windows.Forms.SystemInformation.PrimaryMonitorSize.Height;
            // Centres the form on the primary monitor. This Location takes effect because the
            // designer sets StartPosition to Manual.
            int x = (width - 264) / 2;
            int y = (t_height - height) / 2;
            this.Location = new Point(x, y);

            //定义参数列表
            this._numericUpDownList = new List<NumericUpDown>();
            //获取参数名
            string[] temp = getContext();

            ItemObject item = comboBox_Cycle.SelectedItem as ItemObject;
            for (int i = 0; i < IndicatorList[IndicatorIndex].ParaCount; i++)
            {
                NumericUpDown tempNumericUpDown = new NumericUpDown();
                ((System.ComponentModel.ISupportInitialize)(tempNumericUpDown)).BeginInit();

                // The (i - 1) offset puts the first spinner at y 41 and the second at 66. Each
                // label sits 4 pixels lower so its text lines up.
                tempNumericUpDown.Location = new System.Drawing.Point(38, 66 + (i - 1) * 25);
                tempNumericUpDown.Size = new System.Drawing.Size(70, 21);
                // The full decimal range is set before Value, so assigning a stored value can
                // never fall outside Minimum or Maximum.
                tempNumericUpDown.Minimum = Decimal.MinValue;
                tempNumericUpDown.Maximum = Decimal.MaxValue;

                // Each parameter keeps one value per period, indexed by the period value converted
                // to int. Value is assigned before ValueChanged is attached, so loading neither
                // writes back nor raises IndexParaChanged.
                tempNumericUpDown.Value = Convert.ToDecimal(IndicatorList[IndicatorIndex].ParaData[i].uservalue[Convert.ToInt32(item.Value)]);
                tempNumericUpDown.ValueChanged += new EventHandler(numericUpDown_ValueChanged);
                this.Controls.Add(tempNumericUpDown);
                ((System.ComponentModel.ISupportInitialize)(tempNumericUpDown)).EndInit();
                this._numericUpDownList.Add(tempNumericUpDown);

                Label tempLabel = new Label();
                tempLabel.AutoSize = true;
                tempLabel.Location = new System.Drawing.Point(110, 70 + (i - 1) * 25);
                tempLabel.Size = new System.Drawing.Size(77, 12);
                tempLabel.Text = temp[i];
                this.Controls.Add(tempLabel);
            }

            Button button1 = new Button();
            button1.Text = "恢复默认";
            // The buttons sit below the last parameter row. Example: 3 parameters put them at y
            // 115 on a 157-pixel form.
            button1.Location = new System.Drawing.Point(110, IndicatorList[IndicatorIndex].ParaCount * 25 + 40);
            button1.Size = new System.Drawing.Size(70, 23);
            // This attaches the handlers that ButRestoreDefaultClick holds at load time. Handlers
            // subscribed to that event after Load are not attached to the button.
            button1.Click += this.ButRestoreDefaultClick;
            this.Controls.Add(button1);

            Button button2 = new Button();
            button2.Text = "确认";
            button2.Location = new System.Drawing.Point(180, IndicatorList[IndicatorIndex].ParaCount * 25 + 40);
            button2.Size = new System.Drawing.Size(70, 23);
            button2.Click += this.ButConfirmClick;
            this.Controls.Add(button2);
        }

        private void comboBox_Cycle_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this._numericUpDownList != null)
            {
                ItemObject item = comboBox_Cycle.SelectedItem as ItemObject;
                if (item != null)
                {
                    for (int i = 0; i < IndicatorList[IndicatorIndex].ParaCount; i++)
                    {
                        if (i < this._numericUpDownList.Count)
                        {
                            // Detaching ValueChanged around the assignment stops the reload from
                            // writing values back and raising IndexParaChanged once per spinner.
                            this._numericUpDownList[i].ValueChanged -= numericUpDown_ValueChanged;
                            this._numericUpDownList[i].Value = Convert.ToDecimal(IndicatorList[IndicatorIndex].ParaData[i].uservalue[Convert.ToInt32(item.Value)]);
                            this._numericUpDownList[i].ValueChanged += numericUpDown_ValueChanged;
                        }
                    }
                }
            }
        }

        private string[] getContext()
        {
            string[] s = null;
            s = new string[IndicatorList[IndicatorIndex].ParaCount];
            for (int i = 0; i < IndicatorList[IndicatorIndex].ParaCount; i++)
            {
                // A null ParaTipName leaves every label empty.
                if (IndicatorList[IndicatorIndex].ParaTipName == null)
                {
                    s[i] = "";
                }
                else
                {
                    s[i] = IndicatorList[IndicatorIndex].ParaTipName[i];
                }
            }
            return s;
        }

        private void numericUpDown_ValueChanged(object sender, EventArgs e)
        {
            ItemObject item = comboBox_Cycle.SelectedItem as ItemObject;
            // Every spinner is written, not only the one that changed. Convert.ToInt32 rounds any
            // fractional value to the nearest integer.
            for (int i = 0; i < this._numericUpDownList.Count; i++)
            {
                IndicatorList[IndicatorIndex].ParaData[i].uservalue[Convert.ToInt32(item.Value)] = Convert.ToInt32(this._numericUpDownList[i].Value);
            }
            // The event is raised only when it has a subscriber.
            if (IndexParaChanged != null)
            {
                this.IndexParaChanged(IndicatorIndex);
            }
        }
    }
}
