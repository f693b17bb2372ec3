using System;
using System.Collections;
using System.Windows.Forms;
using System.Xml;
using CyriTo;
using LanraVel;

namespace EmStart
{
    /// <summary>
    /// 主菜单：由登录返回的菜单XML(&lt;Menu&gt;&lt;Item title url&gt;，Item嵌套为子菜单)建立；
    /// 点菜单项打开它的页面，模块不在模块表中的项不可用
    /// </summary>
    public static class ShellMenu
    {
        public static void Build(ControlBaseForm form, string moduleXml, ModuleTable table)
        {
            form.MainMenu.Items.Clear();
            XmlDocument doc = new XmlDocument();
            try
            {
                doc.LoadXml(moduleXml);
            }
            catch (XmlException ex)
            {
                LogWriter.Write("EmStart", "菜单XML无法解析:" + ex.Message, LogScope.Error);
                return;
            }
            XmlNode menu = doc.SelectSingleNode("//Menu");
            if (menu != null)
            {
                AddItems(form, menu, form.MainMenu.Items, table);
            }
        }

        private static void AddItems(ControlBaseForm form, XmlNode parent, ToolStripItemCollection items, ModuleTable table)
        {
            foreach (XmlNode node in parent.SelectNodes("Item"))
            {
                XmlElement element = (XmlElement)node;
                string title = element.GetAttribute("title");
                string url = element.GetAttribute("url");
                ToolStripMenuItem item = new ToolStripMenuItem(title);
                items.Add(item);
                if (element.SelectNodes("Item").Count > 0)
                {
                    AddItems(form, element, item.DropDownItems, table);
                }
                else if (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase)
                    || table.Has(form.Parse(url, new Hashtable())))
                {
                    item.Click += delegate { form.OpenPage(title, url, false); };
                }
                else
                {
                    item.Enabled = false;
                }
            }
        }
    }
}
