/*
 * Holds the data for one news item in a list: the linked security code, the publish date and time
 * as integers, the title, the link, a selection flag, the clickable rectangle and the underlying
 * record. Every property is a plain get/set over its own backing field, with no validation and no
 * linkage between the fields.
 */
using System.Drawing;
using LorreNor;

namespace SolveZa {
    /// <summary>
    ///     新闻实体类
    /// </summary>
    class NewsEntity {
        
        private string _code;
        /// <summary>
        ///     关联的证券代码
        /// </summary>
        public string Code {
            get { return _code; }
            set { _code = value; }
        }

        /// <summary>
        /// Stored as a plain int, so any formatting into a readable date is left to the code that
        /// displays it.
        /// </summary>
        private int _publishDate;
        /// <summary>
        ///     发布日期
        /// </summary>
        public int PublishDate {
            get { return _publishDate; }
            set { _publishDate = value; }
        }

        private int _publishTime;
        /// <summary>
        ///     发布时间
        /// </summary>
        public int PublishTime {
            get { return _publishTime; }
            set { _publishTime = value; }
        }

        private string _newsTitle;
        /// <summary>
        ///     新闻标题
        /// </summary>
        public string NewsTitle {
            get { return _newsTitle; }
            set { _newsTitle = value; }
        }

        private string _url;
        /// <summary>
        ///     新闻标题Url地址
        /// </summary>
        public string Url {
            get { return _url; }
            set { _url = value; }
        }

        /// <summary>
        /// Nothing here sets or reads this flag, so it only holds whatever the list owner assigns
        /// to it.
        /// </summary>
        private bool _selectedOrNot;
        /// <summary>
        ///     是否被选择中
        /// </summary>
        public bool SelectedOrNot {
            get { return _selectedOrNot; }
            set { _selectedOrNot = value; }
        }

        /// <summary>
        /// Rectangle is a struct, so the getter returns a copy; writing ItemRec.X through the
        /// property does not compile, and the whole rectangle must be assigned instead.
        /// </summary>
        private Rectangle _itemRec;
        /// <summary>
        ///     单个项点击区域范围
        /// </summary>
        public Rectangle ItemRec {
            get { return _itemRec; }
            set { _itemRec = value; }
        }

        /// <summary>
        /// Setting this record does not update Code, NewsTitle or the other properties; they are
        /// kept separately.
        /// </summary>
        private OneInfoMineOrgDataRec _oneInfoMineOrgDataRec;
        /// <summary>
        ///     数据
        /// </summary>
        public OneInfoMineOrgDataRec OneInfoMineOrgDataRec {
            get { return _oneInfoMineOrgDataRec; }
            set { _oneInfoMineOrgDataRec = value; }
        }
    }
}
