/*
 * Pairs display text with an arbitrary value for a combo box item.
 */
using System.Windows.Forms;

namespace QuateMex.Window
{
    /// <summary>
    /// 存储在combobox控件中的指标单位
    /// </summary>
    public class ComboBoxItem
    {
        private string _text;
        /// <summary>
        /// 文本
        /// </summary>
        public string Text
        {
            get { return _text; }
            set { _text = value; }
        }

        private object _value;
        /// <summary>
        /// 值
        /// </summary>
        public object Value
        {
            get { return _value; }
            set { _value = value; }
        }

        /// <summary>
        /// 重载覆盖ToString方法
        /// </summary>
        /// <returns>string</returns>
        public override string ToString()
        {
            // List controls show an item's ToString by default, so the combo box displays the
            // text.
            return _text;
        }

    }
}
