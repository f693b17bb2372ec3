/*
 * Wraps a single docked button as a filter item: TextInfo reads and writes the button's caption,
 * Parameters holds a caller-supplied dictionary, and resizing pins the button at a fixed spot and
 * height. GetFilterValues returns null, so the button adds no filter values.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using TalreRo.SpecialEntity;
using TalreRo.SpecialEntity.Entity;
using WellaNia;
using WellaNia.XtraEditors;

namespace TalreRo.BaseControls.Items
{
	public partial class SCButton : SCItemControl
	{
		#region Public Property

        /// <summary>
        /// 模糊搜索条件参数
        /// </summary>
        private Dictionary<String, object> _parameters;

		/// <summary>
		/// 模糊搜索条件参数
		/// </summary>
        public Dictionary<String, object> Parameters
		{
			get { return _parameters; }
			set
			{
				if (_parameters == null)
                    _parameters = new Dictionary<String, object>();
				_parameters = value;
			}
		}


		/// <summary>
		/// 文本内容
		/// </summary>
		public override string TextInfo
		{
			get { return this.btnOk.Text; }
			set
			{
				// Null is ignored and keeps the current caption; other text is trimmed, so "  OK "
				// becomes "OK".
				if (value != null)
				{
					this.btnOk.Text = (value).Trim();
				}
			}
		}
		#endregion

		#region 构造函数
		public SCButton()
		{
			InitializeComponent();
		}

		private void SCButtonResize(object sender, EventArgs e)
		{
			// Undocks so the fixed position and height take effect; captions under 5 characters
			// shrink the button to 50 and the control to 55, while longer ones keep their width.
			btnOk.Dock = DockStyle.None;
			btnOk.Location = new Point(5, 2);
			btnOk.Height = 20;
			if (btnOk.Text.Length < 5)
			{
				btnOk.Width = 50;
				this.Width = 55;
			}
			
		}
		#endregion 构造函数
        
		#region 抽象类实现
		public override SpecialEntity.Entity.FilterMode[] GetFilterValues()
		{
			return null;
		}
		#endregion
		
}
}
