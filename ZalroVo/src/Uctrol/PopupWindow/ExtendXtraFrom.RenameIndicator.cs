namespace ZalroVo.Uctrol.PopupWindow
{
    public partial class ExtendXtraFrom
    {
        /// <summary>
        /// 按窗口的参数生成新指标名称的后缀（SuffixName）；各运算窗口重写
        /// </summary>
        public virtual void RenameIndicator()
        {
        }
    }
}
