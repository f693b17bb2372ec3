/*
 * A DevExpress SimpleButton whose constructor sets every instance to the shared fixed size of 20
 * by 91 pixels.
 */
using System.Drawing;
using DevExpress.XtraEditors.ViewInfo;
using System.Drawing.Drawing2D;
using DevExpress.XtraEditors;

namespace ZalroVo.Uctrol.CustomUserControl
{
    /// <summary>
    /// 宏观经济上的按钮
    /// </summary>
    public class CustomSimpleButton : DevExpress.XtraEditors.SimpleButton
    {
        public CustomSimpleButton()
        {
            this.Size = ConstSize;
        }

        private static readonly Size ConstSize = new Size(20, 91);
    }
}
