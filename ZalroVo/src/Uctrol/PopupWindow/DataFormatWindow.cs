/*
 * Shows a dialog for picking how numbers are displayed: plain number, percent or per-mille,
 * scientific notation, or ten-thousand/hundred-million units, with a number of decimal places and
 * an optional thousands separator. Picking a format in the list runs RefreshView, which shows or
 * hides the unit dropdown, refills it and refreshes the sample text. Changes to the spin edit,
 * checkbox and dropdown only refresh the sample, through ChangeTheDemoText and GetCustomFormat. On
 * confirm, the format string and a new FormatEntity are stored in public fields and DialogResult
 * is set to OK, and callers read those fields after the dialog closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using CyriTo;
using ZalroVo.Entity;

namespace ZalroVo.Uctrol.PopupWindow {
	public partial class DataFormatWindow : EMBaseForm {
		public string dataFormat;
		public byte decimalPoint;
		/// <summary>
		/// 是否使用千位作为分隔符
		/// </summary>
		public bool UseThousandSeparator {
			get { return chkUseThousandSeparator.Checked; }
			set { chkUseThousandSeparator.Checked = value; }
		}

		public DataFormatType DataFormatType {
			// The list index is cast straight to the enum, so the item order in
			// ConstValues.DataFormat has to match the enum's numeric values; with no selection the
			// index is -1.
			get { return (DataFormatType)(lstBoxDataFormatControl.SelectedIndex); }
		}
		/// <summary>
		/// 扩展列表索引
		/// </summary>
		public UnitExtention Extention {
			// For Percent the dropdown index maps directly to the enum; for Million 2 is added, so
			// dropdown index 0 gives the enum member whose value is 2. Other format types return
			// Percent, which GetCustomFormat reads only for Percent and Million.
			get {
				if (this.DataFormatType == DataFormatType.Percent) {
					return (UnitExtention)ddlUnit.SelectedIndex;
				} else if (this.DataFormatType == DataFormatType.Million) {
					return (UnitExtention)ddlUnit.SelectedIndex + 2;
				} else {
					return UnitExtention.Percent;
				}
			}
		}

		/// <summary>
		/// 保留小数位
		/// </summary>
		public int ReserveLength {
			get {
				// The spin edit uses the n0 mask with a maximum of 9, so this is a whole number of
				// decimal places between 0 and 9.
				return Convert.ToInt32(pointSpinEdit.Value);
			}
		}

		public FormatEntity FormatEntity;

		public DataFormatWindow() {
			InitializeComponent();
			// Must follow InitializeComponent because it fills the created controls; setting the
			// list index to 0 raises SelectedIndexChanged, which runs RefreshView.
			InitData();
		}
		/// <param name="enty"></param>
		public DataFormatWindow(FormatEntity enty)
			: this() {
			// Setting the list index raises RefreshView(), which resets the unit dropdown to 0, so
			// the call below to RefreshView(int) is needed afterwards to restore the saved unit
			// index.
			this.lstBoxDataFormatControl.SelectedIndex = (int)enty.SelectFormatType;
			this.pointSpinEdit.Value = enty.ReserveLength;
			this.chkUseThousandSeparator.Checked = enty.UsingSeparactor;
			this.RefreshView(enty.UnitDropDownIndex);
		}
		private void InitData() {
			lstBoxDataFormatControl.Items.AddRange(ConstValues.DataFormat);
			lstBoxDataFormatControl.SelectedIndex = 0;
			chkAllIndicatorEdit.Checked = false;
			chkUseThousandSeparator.Checked = true;
			txtDemo.ReadOnly = true;
			ddlUnit.DropDownStyle = ComboBoxStyle.DropDownList;
		}
		/// <summary>
		/// 确定
		/// </summary>
		private void btnConfirm_Click(object sender, EventArgs e) {
			// Everything is read from the controls at click time, so the stored string and the
			// entity reflect the final state of the dialog.
			dataFormat = GetCustomFormat(this.UseThousandSeparator, this.ReserveLength, this.DataFormatType, this.Extention);
			this.FormatEntity = new FormatEntity(dataFormat, Extention, ReserveLength, DataFormatType, UseThousandSeparator);
			this.DialogResult = DialogResult.OK;
		}
		/// <summary>
		/// 取消
		/// </summary>
		private void btnCancel_Click(object sender, EventArgs e) {
			this.DialogResult = DialogResult.Cancel;
		}

		/// <summary>
		/// Mirrors the checkbox through its handler; callers read it after the dialog closes.
		/// </summary>
		public bool isAllIndicator;

		/// <summary>
		/// 是否应用于所有指标
		/// </summary>
		private void chkAllIndicatorEdit_CheckedChanged(object sender, EventArgs e) {
			isAllIndicator = chkAllIndicatorEdit.Checked;
		}

		/// <summary>
		/// 刷新界面
		/// </summary>
		private void RefreshView() {
			switch (this.DataFormatType) {
				case DataFormatType.Number:
					lblDesc.Text = "说明：数值格式用于一般数字的表示";
					chkUseThousandSeparator.Visible = true;

					lblUnit.Visible = false;
					ddlUnit.Visible = false;
					ChangeTheDemoText();

					break;
				case DataFormatType.Percent:
					lblDesc.Text = "说明：将单元格内的数据用 %或‰ 来表示";
					chkUseThousandSeparator.Visible = true;
					lblUnit.Visible = true;
					lblUnit.Text = "百/千分比：";
					ddlUnit.Visible = true;
					ddlUnit.Items.Clear();
					ddlUnit.Items.AddRange(ConstValues.PercentList);
					ddlUnit.SelectedIndex = 0;
					ChangeTheDemoText();
					break;
				case DataFormatType.ScientificNotation:
					lblDesc.Text = "说明：科学记数将数据表示成 a×10的n次幂";
					chkUseThousandSeparator.Visible = false;
					lblUnit.Visible = false;
					ddlUnit.Visible = false;
					ChangeTheDemoText();

					break;
				case DataFormatType.Million:
					lblDesc.Text = "说明：将数值较大的数据表示成 n万/亿";
					chkUseThousandSeparator.Visible = true;
					lblUnit.Visible = true;
					lblUnit.Text = "万/亿：";
					ddlUnit.Visible = true;
					ddlUnit.Items.Clear();
					ddlUnit.Items.AddRange(ConstValues.MillionList);
					ddlUnit.SelectedIndex = 0;
					ChangeTheDemoText();
					break;
			}
		}/// <summary>
		 /// 刷新界面
		 /// </summary>
		 /// <param name="unitSelectIndex"></param>
		private void RefreshView(int unitSelectIndex) {
			switch (this.DataFormatType) {
				case DataFormatType.Number:
					lblDesc.Text = "说明：数值格式用于一般数字的表示";
					chkUseThousandSeparator.Visible = true;

					lblUnit.Visible = false;
					ddlUnit.Visible = false;
					ChangeTheDemoText();

					break;
				case DataFormatType.Percent:
					lblDesc.Text = "说明：将单元格内的数据用 %或‰ 来表示";
					chkUseThousandSeparator.Visible = true;
					lblUnit.Visible = true;
					lblUnit.Text = "百/千分比：";
					ddlUnit.Visible = true;
					ddlUnit.Items.Clear();
					ddlUnit.Items.AddRange(ConstValues.PercentList);
					ddlUnit.SelectedIndex = unitSelectIndex;
					ChangeTheDemoText();
					break;
				case DataFormatType.ScientificNotation:
					lblDesc.Text = "说明：科学记数将数据表示成 a×10的n次幂";
					chkUseThousandSeparator.Visible = false;
					lblUnit.Visible = false;
					ddlUnit.Visible = false;
					ChangeTheDemoText();

					break;
				case DataFormatType.Million:
					lblDesc.Text = "说明：将数值较大的数据表示成 n万/亿";
					chkUseThousandSeparator.Visible = true;
					lblUnit.Visible = true;
					lblUnit.Text = "万/亿：";
					ddlUnit.Visible = true;
					ddlUnit.Items.Clear();
					ddlUnit.Items.AddRange(ConstValues.MillionList);
					ddlUnit.SelectedIndex = unitSelectIndex;
					ChangeTheDemoText();
					break;
			}
		}
		/// <summary>
		/// 数据格式列表选中项改变
		/// </summary>
		private void lstBoxDataFormatControl_SelectedIndexChanged(object sender, EventArgs e) {
			RefreshView();
		}

		/// <summary>
		/// 获取自定义格式化字符串
		/// </summary>
		/// <param name="unit">扩展单位</param>
		private string GetCustomFormat(bool useThousandSeparator, int reserveLength, DataFormatType formatType, UnitExtention unit) {
			string format = string.Empty;

			// With the separator and 2 places, Number gives "##############,0.00", and 1234
			// renders as "1,234.00". With 0 places deci is empty, and the trailing "." adds no
			// decimal point.
			string defaultInteger = useThousandSeparator ? "##############,0" : "##############0";//默认整数部分
			string deci = new string('0', reserveLength);//小数部分
			string unitDefaultstr = string.Empty;

			// In .NET custom formats, "%" multiplies the value by 100 and "‰" by 1000, so Percent
			// with 2 places shows 1234 as "123,400.00%".
			if (formatType == DataFormatType.Percent || formatType == DataFormatType.Million) {
				switch (unit) {
					case UnitExtention.Percent:
						unitDefaultstr = "%";
						break;
					case UnitExtention.PerThousand:
						unitDefaultstr = "‰";
						break;
					case UnitExtention.TenThousand:
						unitDefaultstr = "万";
						break;
					case UnitExtention.HundredMillion:
						unitDefaultstr = "亿";
						break;
					default:
						break;
				}
			}

			switch (this.DataFormatType) {
				case DataFormatType.Number:
					format = string.Format("{0}.{1}{2}", defaultInteger, deci, unitDefaultstr);
					break;
				case DataFormatType.Percent:
					format = string.Format("{0}.{1}{2}", defaultInteger, deci, unitDefaultstr);
					break;
				case DataFormatType.ScientificNotation:
					// With 2 places this gives "0.00E+00", and 1234 renders as "1.23E+03".
					format = string.Format("0.{0}E+00", deci);
					break;
				case DataFormatType.Million:
					// Million uses standard formats: N2 groups digits ("1,234.00") and F2 does not
					// ("1234.00"). The unit word is appended by the caller, not placed in the
					// format.
					if (UseThousandSeparator) {
						format = string.Format("N{0}", ReserveLength);
					} else {
						format = string.Format("F{0}", ReserveLength);
					}
					break;
				default:
					break;
			}

			return format;
		}


		/// <summary>
		/// 提示显示格式
		/// </summary>
		private void ChangeTheDemoText() {

			string format = GetCustomFormat(UseThousandSeparator, ReserveLength, DataFormatType, Extention);


			switch (this.DataFormatType) {
				case DataFormatType.Number:
				case DataFormatType.Percent:
				case DataFormatType.ScientificNotation:
					// A fixed sample of 1234 shows the user the effect of the format.
					txtDemo.Text = (1234d).ToString(format);
					break;
				case DataFormatType.Million:
					// 12340000 / 10000.0 = 1234, shown with N2 as "1,234.00万"; 12340000 /
					// 100000000.0 = 0.1234, shown as "0.12亿".
					int value = 12340000;
					switch (Extention) {
						case UnitExtention.TenThousand:
							txtDemo.Text = (value / 10000.0).ToString(format) + "万";
							break;
						case UnitExtention.HundredMillion:
							txtDemo.Text = (value / 100000000.0).ToString(format) + "亿";
							break;
						default:
							break;
					}
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// 保留小数位数改变
		/// </summary>
		private void pointSpinEdit_EditValueChanged(object sender, EventArgs e) {
			ChangeTheDemoText();
		}
		/// <summary>
		/// 使用千位分隔符选择
		/// </summary>
		private void chkUseThousandSeparator_CheckedChanged(object sender, EventArgs e) {
			ChangeTheDemoText();
		}
		/// <summary>
		/// 万/亿/百/千分比变动
		/// </summary>
		private void ddlUnit_SelectedIndexChanged(object sender, EventArgs e) {
			ChangeTheDemoText();
		}
	}
}
