using System.Drawing;

namespace CyriTo
{
    /// <summary>
    /// 画板上按页签切换的几块内容层(高级搜索的机构、作者、行业、概念、评级、法规发文机关页)，
    /// 当前选中的页签，以及量字宽用的缓冲绘图面
    /// </summary>
    public partial class KDrawingBoard
    {
        private BufferedGraphics myBuffer;
        private Size bufferSize;

        /// <summary>当前选中的页签(单击页签时更新)</summary>
        public KTabPage currentSelectedTabPage;

        public KDiv KOrganizationForm { get; set; }
        public KDiv KAuthorForm { get; set; }
        public KDiv KIndustryForm { get; set; }
        public KDiv KConceptForm { get; set; }
        public KDiv KRatingForm { get; set; }
        public KDiv KLawsMessageForm { get; set; }

        /// <summary>与画板同大的缓冲绘图面(大小变了重新分配)</summary>
        public BufferedGraphics MyBuffer
        {
            get
            {
                Size size = new Size(System.Math.Max(1, this.Width), System.Math.Max(1, this.Height));
                if (myBuffer != null && bufferSize != size)
                {
                    myBuffer.Dispose();
                    myBuffer = null;
                }
                if (myBuffer == null)
                {
                    bufferSize = size;
                    myBuffer = BufferedGraphicsManager.Current.Allocate(this.CreateGraphics(), new Rectangle(Point.Empty, size));
                }
                return myBuffer;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && myBuffer != null)
            {
                myBuffer.Dispose();
                myBuffer = null;
            }
            base.Dispose(disposing);
        }
    }
}
