using System.Windows.Forms;

namespace TorroVan.BlockTreeList
{
    /// <summary>
    /// 搜索框的输入框：上下键、回车等交给搜索框处理(KeyDown)，不在文本框里移动光标
    /// </summary>
    public class FiterEdit : TextBox
    {
        protected override bool IsInputKey(Keys keyData)
        {
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Up:
                case Keys.Down:
                case Keys.Enter:
                    return true;
            }
            return base.IsInputKey(keyData);
        }
    }
}
