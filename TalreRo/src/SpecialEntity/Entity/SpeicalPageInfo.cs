/*
 * Pairs a special-topic record (ModSpecialtopic) with the layout control that shows it, through
 * two settable properties with no checks.
 */
using TalreRo.Entity;
using TalreRo.Properties;

namespace TalreRo.SpecialEntity.Entity
{
    /// <summary>
    /// 专题页信息
    /// </summary>
    public class SpeicalPageInfo
    {
        /// <summary>
        /// Both fields stay null until their setters run, so readers must expect null.
        /// </summary>
        private SpecialLayoutDetails _specialLayoutDetails;
        private ModSpecialtopic _curModSpecialtopic;

        /// <summary>
        /// 专题信息
        /// </summary>
        public ModSpecialtopic CurModSpecialtopic
        {
            get { return _curModSpecialtopic; }
            set { _curModSpecialtopic = value; }
        }

        /// <summary>
        /// 专题页的布局控件
        /// </summary>
        public SpecialLayoutDetails SpecialLayoutDetails
        {
            get { return _specialLayoutDetails; }
            set { _specialLayoutDetails = value;}
        }
    }
}
