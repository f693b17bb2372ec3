using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using TalreRo.BaseControls;
using TalreRo.SpecialAttribute;
using TalreRo.SpecialCommon;
using TalreRo.SpecialEntity.Interface;

namespace TalreRo.Controls
{
    /// <summary>
    /// 图片组件: shows a picture of the report (file ImageName under the program's SpecialReports data folder).
    /// </summary>
    [EMImage]
    public class SCImage : WellaNia.XtraEditors.EMUserControl, IMainForm, IPosition
    {
        private readonly PictureBox _picture = new PictureBox { Dock = DockStyle.Fill, SizeMode = PictureBoxSizeMode.Zoom };
        private string _imageName;

        public SCImage()
        {
            Controls.Add(_picture);
        }

        /// <summary>
        /// The picture file; a name that is not a file under SpecialReports leaves the component empty.
        /// </summary>
        public string ImageName
        {
            get { return _imageName; }
            set
            {
                _imageName = value;
                if (_picture.Image != null)
                {
                    _picture.Image.Dispose();
                    _picture.Image = null;
                }
                if (string.IsNullOrEmpty(value) || CommonContant.App == null) return;
                string file = Path.Combine(Path.Combine(CommonContant.App.SdataDir, "SpecialReports"), value);
                if (File.Exists(file))
                {
                    using (var stream = new MemoryStream(File.ReadAllBytes(file)))
                    {
                        _picture.Image = new Bitmap(stream);
                    }
                }
            }
        }

        public IForm MainForm { get; set; }
        public double XmlX { get; set; }
        public double XmlY { get; set; }
        public double XmlWidth { get; set; }
        public double XmlHeight { get; set; }
    }
}
