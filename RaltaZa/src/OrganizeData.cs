/*
 * Models a tree group node that holds child nodes and answers feed and article queries by walking
 * those children and merging their results. GetFetchFeedExceptChild gathers feeds from every
 * non-favorite child and splits them against one chosen child's feeds. ClearArticles and
 * GetArticles pass each call on to every child. TransferObjectToXml writes the group's own flags
 * plus one Feed element per direct feed child. Organize is the concrete group that fixes the node
 * category to Group.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace RaltaZa
{
	[Serializable]
	public abstract  class OrganizeBase:NodeBase
	{
		public OrganizeBase(NodeCategory nodeType) : base(nodeType)
		{
			// The list is created here so ChildNodes is not null after construction; an empty
			// group yields empty results from the walks below.
			this._childNodes = new List<NodeBase>();
		}

		protected List<NodeBase> _childNodes;

		//导出属性
		public virtual List<NodeBase> ChildNodes
		{
			get
			{
				return this._childNodes;
			}
		}


		private bool isExpand;
		public bool IsExpand
		{
			get { return isExpand; }
			set { isExpand = value; }
		}

		public override List<EssayGroupBase> GetFetchFeedExceptChild(NodeBase childNode, out List<EssayGroupBase> childFeeds)
		{
			List<EssayGroupBase> parentFeeds = new List<EssayGroupBase>();

			List<EssayGroupBase> temp;
			// Children of category FavoriteGroup are skipped, and the Contains check adds each
			// feed once even when several children report it.
			foreach (NodeBase item in this.ChildNodes)
			{
				if (item.NodeType != NodeCategory.FavoriteGroup)
				{
					temp = item.GetFetchFeed();

					foreach (EssayGroupBase item2 in temp)
					{
						if (!parentFeeds.Contains(item2))
						{
							parentFeeds.Add(item2);
						}
					}
				}
			}

			List<EssayGroupBase> tempChild = new List<EssayGroupBase>();
			if (childNode != null)
			{
				tempChild = childNode.GetFetchFeed();
			}

			List<EssayGroupBase> result2;
			List<EssayGroupBase> result1;
			// The second out parameter goes to childFeeds and the first is the return value. A
			// null childNode splits against an empty list.
			CollectionOperation.IntersectAndExcept<EssayGroupBase>(parentFeeds, tempChild, out result2, out result1);

			childFeeds = result2;

			return result1;
		}

		public void Remove(NodeBase node)
		{
			// Articles are cleared even when node is not in the list, since List.Remove then just
			// returns false.
			node.ClearArticles();
			this._childNodes.Remove(node);
		}
		public override void ClearArticles()
		{
			foreach (NodeBase item in this.ChildNodes)
			{
				item.ClearArticles();
			}
		}

		public override List<EssayBase> GetArticles()
		{
			return GetArticles(null);
		}
		public override List<EssayBase> GetArticles(string[] keywords)
		{
			List<EssayBase> ret = new List<EssayBase>();
			foreach (NodeBase item in this.ChildNodes)
			{
				ret.AddRange(item.GetArticles(keywords));
			}
			return ret;
		}

		public virtual XmlElement TransferObjectToXml(XmlDocument xmlDoc)
		{
			XmlElement objectEle = xmlDoc.CreateElement(StringOperatorHelper.EnumToString(this.NodeType));


			objectEle.SetAttribute("DisplayName", this.DisplayName);
			objectEle.SetAttribute("IsExpand", this.isExpand.ToString());
			objectEle.SetAttribute("IsSystem", this.IsSystem.ToString());
			objectEle.SetAttribute("Focuse", this.Focuse.ToString());

			// Only direct children that are EssayGroupBase are written; other children, such as
			// nested groups, produce no element here.
			for (int i = 0; i < this.ChildNodes.Count; i++)
			{
				if (this.ChildNodes[i] is EssayGroupBase)
				{
					XmlElement feedEle = xmlDoc.CreateElement("Feed");
					EssayGroupBase fg = this.ChildNodes[i] as EssayGroupBase;
					feedEle.SetAttribute("IsSystem", fg.IsSystem.ToString());
					feedEle.SetAttribute("NodeType", StringOperatorHelper.EnumToString(fg.NodeType));
					feedEle.SetAttribute("LeafBaseKey", fg.LeafBaseKey.ToString());

					XmlElement name = xmlDoc.CreateElement("DisplayName");
					name.InnerText = fg.DisplayName;
					feedEle.AppendChild(name);

					XmlElement url = xmlDoc.CreateElement("URL");
					url.InnerText = fg.Url;
					feedEle.AppendChild(url);

					objectEle.AppendChild(feedEle);
				}
			}

			return objectEle;
		}

	}

	[Serializable]
	public class Organize : OrganizeBase
	{
		public Organize(string displayName, bool isSystem) : base(NodeCategory.Group)
		{
			this.DisplayName = displayName;
			this.IsSystem = isSystem;
		}
	}
}
