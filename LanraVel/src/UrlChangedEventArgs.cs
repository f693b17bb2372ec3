/*
 * Event data carrying a URL list and the index of the current URL in that list.
 */
using System;
using System.Collections.Generic;

namespace LanraVel
{
    /// <summary>
    /// Url改变事件参数类。
    /// </summary>
    public class UrlChangedEventArgs : EventArgs
    {
        private IList<string> _urlList;
        private int _currentUrlIndex = 0;

        /// <summary>
        /// Stores the list reference and index as given. The index is not checked against the
        /// list's count, and both stay settable after construction.
        /// </summary>
        public UrlChangedEventArgs(IList<string> urlList, int currentUrlIndex)
        {
            _urlList = urlList;
            _currentUrlIndex = currentUrlIndex;
        }

        /// <summary>
        /// 获取当前Url列表。
        /// </summary>
        public IList<string> UrlList
        {
            get { return _urlList; }
            set { _urlList = value; }
        }

        /// <summary>
        /// 获取当前Url在url列表中的索引。
        /// </summary>
        public int CurrentUrlIndex
        {
            get { return _currentUrlIndex; }
            set { _currentUrlIndex = value; }
        }
    }
}
