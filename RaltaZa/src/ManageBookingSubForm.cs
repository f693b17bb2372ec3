using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace RaltaZa
{
    /// <summary>
    /// “管理订阅”窗口的内容区：表头(全选/全不选/反选、删除订阅、移动到)，每个目录一行，其下每个订阅两行(名称、地址)。
    /// 行对象在allObjects中，窗体增删、移动其中的行；本控件按allObjects的顺序排布和绘制，并把点击交给各行的事件。
    /// </summary>
    public class ManageBookingSubForm : UserControl
    {
        private const int HeaderHeight = 36;
        private const int GroupHeight = 36;
        private const int FeedHeight = 58;
        private const int FrameWidth = 639;

        private readonly ImgHelper imgHelper;
        private readonly Font itemFont = new Font("宋体", 9);
        private readonly Font urlFont = new Font("宋体", 8);

        /// <summary>
        /// 表头和全部目录、订阅行，按显示顺序
        /// </summary>
        public List<ManageBookingNodeBase> allObjects = new List<ManageBookingNodeBase>();

        public ManageBookingSubForm(Dictionary<OrganizeBase, List<EssayGroupBase>> folderFeeds, ImgHelper imgHelper)
        {
            this.imgHelper = imgHelper;
            this.DoubleBuffered = true;
            this.BackColor = Color.White;

            ManageBookingHeader header = new ManageBookingHeader(new Rectangle(0, 0, FrameWidth, HeaderHeight), imgHelper);
            header.DisplayName = "我的订阅";
            header.FrameRectangle = new Rectangle(0, 0, FrameWidth, HeaderHeight);
            allObjects.Add(header);

            foreach (KeyValuePair<OrganizeBase, List<EssayGroupBase>> folder in folderFeeds)
            {
                ManageBookingGroupBase group = new ManageBookingGroupBase(Rectangle.Empty, imgHelper);
                group.DisplayName = folder.Key.DisplayName;
                group.NodeType = folder.Key.NodeType;
                group.NodeTag = folder.Key;
                group.IsExpand = true;
                allObjects.Add(group);
                foreach (EssayGroupBase feed in folder.Value)
                {
                    ManageBookingFeedBase feedItem = new ManageBookingFeedBase(Rectangle.Empty, imgHelper);
                    feedItem.DisplayName = feed.DisplayName;
                    feedItem.NodeType = feed.NodeType;
                    feedItem.NodeTag = feed;
                    feedItem.FeedUrl = feed.Url;
                    feedItem.IsShow = true;
                    allObjects.Add(feedItem);
                }
            }
            RelayoutItems();
        }

        /// <summary>
        /// 节点是否仍在订阅树中(已删除或合并掉的目录、订阅的行不再显示)
        /// </summary>
        internal static bool IsInTree(NodeBase node)
        {
            while (node != null && node.Parent != null)
            {
                if (!node.Parent.ChildNodes.Contains(node))
                    return false;
                node = node.Parent;
            }
            return node != null && node.NodeType == NodeCategory.Root;
        }

        /// <summary>
        /// 按allObjects的顺序重新计算各行的位置；收起的目录下的订阅不显示
        /// </summary>
        public void RelayoutItems()
        {
            int y = 0;
            bool expanded = true;
            using (Graphics g = CreateGraphics())
            {
                foreach (ManageBookingNodeBase item in allObjects)
                {
                    int height;
                    if (item is ManageBookingHeader)
                        height = HeaderHeight;
                    else if (item.NodeTag == null || !IsInTree(item.NodeTag))
                        continue;
                    else if (item is ManageBookingGroupBase)
                    {
                        expanded = ((ManageBookingGroupBase)item).IsExpand;
                        height = GroupHeight;
                    }
                    else
                    {
                        ManageBookingFeedBase feed = item as ManageBookingFeedBase;
                        if (feed != null)
                        {
                            feed.IsShow = expanded;
                            if (!expanded) continue;
                            Size urlSize = g.MeasureString(feed.FeedUrl ?? "", urlFont).ToSize();
                            feed.FeedAddressRectangle = new Rectangle(0, 0, urlSize.Width + 1, urlSize.Height);
                        }
                        height = FeedHeight;
                    }
                    Size nameSize = g.MeasureString(item.DisplayName ?? "", itemFont).ToSize();
                    item.DisplayNameRectangle = new Rectangle(0, 0, Math.Min(nameSize.Width + 1, 300), nameSize.Height);
                    item.FrameRectangle = new Rectangle(0, y, FrameWidth, height);
                    y += height;
                }
            }
            this.Height = Math.Max(y + 4, 75);
        }

        private IEnumerable<ManageBookingNodeBase> VisibleItems()
        {
            bool expanded = true;
            foreach (ManageBookingNodeBase item in allObjects)
            {
                if (item is ManageBookingHeader)
                {
                    yield return item;
                    continue;
                }
                if (item.NodeTag == null || !IsInTree(item.NodeTag))
                    continue;
                if (item is ManageBookingGroupBase)
                    expanded = ((ManageBookingGroupBase)item).IsExpand;
                else if (!expanded)
                    continue;
                yield return item;
            }
        }

        private static void DrawImage(Graphics g, Image image, Rectangle rect)
        {
            if (image != null)
                g.DrawImage(image, rect);
        }

        private void DrawButton(Graphics g, Image background, Rectangle rect, string text)
        {
            if (background != null)
                g.DrawImage(background, rect);
            else
                g.DrawRectangle(Pens.SteelBlue, rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
            TextRenderer.DrawText(g, text, itemFont, rect, Color.Black, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            RelayoutItems();
            Graphics g = e.Graphics;
            foreach (ManageBookingNodeBase item in VisibleItems())
            {
                Rectangle frame = item.FrameRectangle;
                if (item is ManageBookingHeader)
                {
                    ManageBookingHeader header = item as ManageBookingHeader;
                    g.FillRectangle(Brushes.AliceBlue, frame);
                    TextRenderer.DrawText(g, "选择：", itemFont, new Point(61, 12), Color.Black);
                    TextRenderer.DrawText(g, "全选", itemFont, header.AllSelect.Location, Color.RoyalBlue);
                    TextRenderer.DrawText(g, "全不选", itemFont, header.AllNotSelect.Location, Color.RoyalBlue);
                    TextRenderer.DrawText(g, "反选", itemFont, header.ReverseSelect.Location, Color.RoyalBlue);
                    DrawButton(g, header.BtnFirstBackgroundImg, header.BtnFirstRectangle, ManageBookingFeedBase.DELETEFEED_TEXT);
                    DrawButton(g, header.BtnSecondBackgroundImg, header.BtnSecondRectangle, "移动到");
                    DrawImage(g, header.BtnTriangleImg, header.BtnTriangleRectangle);
                    continue;
                }
                bool isGroup = item is ManageBookingGroupBase;
                bool isMyGroup = item.NodeType == NodeCategory.CustomGroup;
                if (isGroup)
                {
                    ManageBookingGroupBase group = item as ManageBookingGroupBase;
                    g.FillRectangle(Brushes.WhiteSmoke, frame);
                    DrawImage(g, group.IsExpand ? group.BtnExpandImg : group.BtnCollapseImg, group.BtnExpandRectangle);
                    TextRenderer.DrawText(g, group.IsExpand ? "-" : "+", itemFont, group.BtnExpandRectangle, Color.Black, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
                }
                DrawImage(g, item.ItemTypeImg, item.ItemTypeRectangle);
                DrawImage(g, item.IsChecked ? item.ChbCheckedNormalImg : item.ChbUnCheckedNormalImg, item.ChbRectangle);
                g.DrawRectangle(Pens.Gray, item.ChbRectangle.X, item.ChbRectangle.Y, item.ChbRectangle.Width - 2, item.ChbRectangle.Height - 2);
                if (item.IsChecked)
                    TextRenderer.DrawText(g, "√", itemFont, item.ChbRectangle, Color.Black, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
                TextRenderer.DrawText(g, item.DisplayName, itemFont, item.DisplayNameRectangle.Location, Color.Black);
                if (!isMyGroup)
                {
                    TextRenderer.DrawText(g, ManageBookingNodeBase.RENAME_TEXT, itemFont, item.RenameTextRectangle.Location, Color.RoyalBlue);
                    DrawButton(g, item.BtnFirstBackgroundImg, item.BtnFirstRectangle, isGroup ? ManageBookingGroupBase.DELETEDIRECTORY_TEXT : ManageBookingFeedBase.DELETEFEED_TEXT);
                    DrawButton(g, item.BtnSecondBackgroundImg, item.BtnSecondRectangle, isGroup ? ManageBookingGroupBase.MERGEDIRECTORY_TEXT : ManageBookingFeedBase.MERGEFEED_TEXT);
                    DrawImage(g, item.BtnTriangleImg, item.BtnTriangleRectangle);
                }
                ManageBookingFeedBase feed = item as ManageBookingFeedBase;
                if (feed != null)
                {
                    TextRenderer.DrawText(g, feed.FeedUrl, urlFont, feed.FeedAddressRectangle.Location, Color.Gray);
                    g.DrawLine(Pens.LightGray, feed.FeedLine[0], feed.FeedLine[1]);
                }
            }
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            foreach (ManageBookingNodeBase item in new List<ManageBookingNodeBase>(VisibleItems()))
            {
                if (!item.FrameRectangle.Contains(e.Location))
                    continue;
                ManageBookingHeader header = item as ManageBookingHeader;
                if (header != null)
                {
                    if (header.AllSelect.Contains(e.Location)) header.DoAllSelect();
                    else if (header.AllNotSelect.Contains(e.Location)) header.DoAllNotSelect();
                    else if (header.ReverseSelect.Contains(e.Location)) header.DoReverseSelect();
                    else if (header.BtnFirstRectangle.Contains(e.Location)) header.DoDelete();
                    else if (header.BtnSecondRectangle.Contains(e.Location)) header.DoMerge();
                }
                else
                {
                    ManageBookingGroupBase group = item as ManageBookingGroupBase;
                    bool isMyGroup = item.NodeType == NodeCategory.CustomGroup;
                    if (group != null && group.BtnExpandRectangle.Contains(e.Location))
                        group.IsExpand = !group.IsExpand;
                    else if (item.ChbRectangle.Contains(e.Location))
                    {
                        item.IsChecked = !item.IsChecked;
                        item.DoCheck();
                    }
                    else if (!isMyGroup && item.RenameTextRectangle.Contains(e.Location)) item.DoRename();
                    else if (!isMyGroup && item.BtnFirstRectangle.Contains(e.Location)) item.DoDelete();
                    else if (!isMyGroup && item.BtnSecondRectangle.Contains(e.Location)) item.DoMerge();
                }
                break;
            }
            RelayoutItems();
            Invalidate();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                itemFont.Dispose();
                urlFont.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
