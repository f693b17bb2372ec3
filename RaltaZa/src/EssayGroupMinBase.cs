/*
 * Downloads an RSS feed from the group's Url into a temporary file, parses it into essays and feed
 * properties, then deletes the file. RealFetchArticles does the download and calls LoadArticles.
 * LoadArticles reads the children of the root's first child: item elements become EssayMinBase
 * objects merged into the shared _essay list, while title, link, description and ttl set
 * feed-level fields. Both methods report failure by returning false instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Net;
using System.IO;
using CyriTo;

namespace RaltaZa
{
    /// <summary>
    /// Essay文件夹的极简版基类
    /// </summary>
    [Serializable]
    public class EssayGroupMinBase : EssayGroupBase
    {
        /// <summary>
        /// 定义一个极简
        /// </summary>
        /// <param name="url"></param>
        /// <param name="isSystem"></param>
        public EssayGroupMinBase(string url, bool isSystem)
            : base(url, isSystem)
        { }

        /// <summary>
        /// 获取数据
        /// </summary>
        /// <returns></returns>
        public override bool RealFetchArticles()
        {
            //創建下載文件，以GUID為文件名，下載到用戶目錄
            string fileName = Authentication.UserInfoDir + "RSSUserInfo/" + Guid.NewGuid().ToString() + ".rss";
            // ret stays false unless LoadArticles runs and succeeds; any exception in download or
            // delete ends in the catch.
            bool ret = false;

            // wb is declared outside the try so the catch and finally blocks can reach it.
            WebClient wb = null;
            try
            {
                using (wb = new WebClient())
                {
                    // Each fetch uses its own GUID-named path, so separate fetches never write to
                    // the same file.
                    wb.DownloadFile(this.Url, fileName);
                }

                //加載RSS文件並解析
                ret = LoadArticles(fileName);
                
                //刪除文件
                File.Delete(fileName);
            }
            catch (Exception)
            {
                if (wb != null)
                {
                    wb.Dispose();
                }

                ret = false;
            }
            finally
            {
                if (wb != null)
                {
                    wb.Dispose();
                }
            }
            return ret;
        }


        /// <summary>
        /// 获取所有文章
        /// </summary>
        /// <param name="feedFile"></param>
        /// <returns></returns>
        public override bool LoadArticles(string feedFile)
        {
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                // A null resolver keeps XmlDocument from fetching external DTDs or entities that
                // the feed references.
                xmlDoc.XmlResolver = null;

                xmlDoc.Load(feedFile);

                // Expects the root's first child to be the channel element, as in <rss><channel>.
                // A null child makes the loop throw, and the method returns false.
                XmlNode xmlRecords = xmlDoc.DocumentElement.FirstChild;

                // cols collects only essays not already in _essay, in the order they appear in the
                // file.
                List<EssayBase> cols = new List<EssayBase>();

                foreach (XmlNode itemXMLNode in xmlRecords.ChildNodes)
                {
                    if (itemXMLNode.Name == "item")
                    {
                        EssayMinBase essay = new EssayMinBase(this);

                        foreach (XmlNode node in itemXMLNode.ChildNodes)
                        {
                            switch (node.Name)
                            {
                                case "title":
                                    essay.Title = node.InnerText;
                                    break;
                                case "link":
                                    essay.Link = node.InnerText;
                                    break;
                                case "description":
                                    essay.Description = node.InnerText;
                                    break;
                                case "pubDate":
                                    DateTime pubDate;
                                    // A pubDate that does not parse leaves the essay's PubDate
                                    // unchanged.
                                    if (DateTime.TryParse(node.InnerText, out pubDate))
                                    {
                                        essay.PubDate = pubDate;
                                    }
                                    break;
                            }
                        }

                        // IndexOf matches through the essay's Equals, so a known item is refreshed
                        // in place by CopyNewFields rather than added twice.
                        int i = _essay.IndexOf(essay);
                        if (i < 0)
                        {
                            cols.Add(essay);
                        }
                        else
                        {
                            _essay[i].CopyNewFields(essay);
                        }
                    }
                    else if (itemXMLNode.Name == "title")
                    {
                        this.FeedTitle = itemXMLNode.InnerText;
                        // The feed title fills DisplayName only while it is empty, so a name
                        // already set is kept.
                        if (this.DisplayName == String.Empty)
                        {
                            this.DisplayName = itemXMLNode.InnerText;
                        }

                    }
                    else if (itemXMLNode.Name == "link")
                    {
                        this.Link = itemXMLNode.InnerText;
                    }
                    else if (itemXMLNode.Name == "description")
                    {
                        this.Description = itemXMLNode.InnerText;
                    }
                    else if (itemXMLNode.Name == "ttl")
                    {
                        string ttlString = itemXMLNode.InnerText;
                        int ttl;
                        if (Int32.TryParse(ttlString, out ttl))
                        {
                            // A ttl that is not positive or not numeric becomes 0. For example,
                            // "30" gives 30, while "-5" and "abc" both give 0.
                            if (ttl > 0)
                                TTL = ttl;
                            else
                                TTL = 0;
                        }
                        else
                        {
                            TTL = 0;
                        }

                    }
                }

                // New essays go ahead of the existing ones and keep feed order. New A and B placed
                // over an existing C gives A, B, C.
                _essay.InsertRange(0, cols);

                // This is reached only if the whole parse succeeds. On an exception, earlier
                // in-place updates and feed fields may already be changed, but cols is discarded.
                this.PrevUpdateTime = DateTime.Now;

                IsLoadArticles = true;

                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
