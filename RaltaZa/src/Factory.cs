/*
 * Builds tree nodes and feed groups: one CreateNode overload maps a NodeCategory to a node class,
 * and the others make an EssayGroupMinBase for a url. CheckRSS downloads a url to a shared local
 * file and accepts it only if its root element is rss. The url-only overload reads that same file,
 * so it relies on a download such as CheckRSS having written it first.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using CyriTo;
namespace RaltaZa
{
	public class Factory
	{
		private static XmlDocument myXml;
		public Factory()
		{
			 
		}

		public static NodeBase CreateNode(NodeCategory nodeType, string displayName,bool isSystem)
		{
			NodeBase node = null;
			// Categories without a case, such as FeedNode, leave node null.
			switch (nodeType)
			{
				case NodeCategory.Root:
					node = new Root();
					break;
				case NodeCategory.Group:
					node = new Organize(displayName,isSystem);
					break;
				case NodeCategory.CustomTag:
					node = new CustomTag(displayName,isSystem);
					break;
				case NodeCategory.FavoriteGroup:
					node = new FavoriteGroup();
					break;
				case NodeCategory.SystemGroup:
					node = new SystemGroup();
					break;
				case NodeCategory.CustomGroup:
					node = new CustomGroup();
					break;
			}

			return node;
		}

		public static EssayGroupBase CreateNode(string url,bool isSystem)
		{
			EssayGroupBase essayGroup;
			try
			{
				// Only this file is read here; url is passed to the group, but nothing is fetched
				// from it.
				string fileName = Authentication.UserInfoDir + @"RSSUserInfo/unknown.rss";
				// The document is read from disk on each call, so the type comes from the file as
				// it is now, not from a feed loaded earlier.
				myXml = new XmlDocument();
				// With no resolver, external DTDs and entities referenced by the file are not
				// fetched.
				myXml.XmlResolver = null;
				myXml.Load(fileName);
				if (myXml.DocumentElement == null)
				{
					myXml.Load(fileName);
				}
				XmlNode root = myXml.DocumentElement;
				// The root name is lower-cased, so RSS or Rss also match; a feed root or any other
				// root returns null.
				switch((root.Name.ToLower()))
				{
					case "rss":
						essayGroup = new EssayGroupMinBase(url,isSystem);
						if (essayGroup != null) essayGroup.LoadArticles(fileName);
						break;
					case "feed":
						essayGroup = null;
						break;
					default:
						essayGroup = null;
						break;
				}
			}
			catch
			{
				// A missing or unparsable file, or one with no root element, lands here and yields
				// a group with no articles loaded from the file.
				essayGroup = new EssayGroupMinBase(url,isSystem);
			}

			return essayGroup;
		}

		public static EssayGroupBase CreateNode(string url,string nodeName,bool isSystem)
		{
			EssayGroupBase essayGroup = new EssayGroupMinBase(url,isSystem);
			essayGroup.DisplayName = nodeName;
			return essayGroup;
		}

		public static bool CheckRSS(string url)
		{
			bool result = false;
			System.Net.WebClient webClient = null;
			try
			{
				string fileName = Authentication.UserInfoDir + @"RSSUserInfo/unknown.rss";
				webClient = new System.Net.WebClient();
				// Overwrites the shared file, so the last url checked is what the url-only
				// CreateNode later reads.
				webClient.DownloadFile(url, fileName);
				// Each download is parsed again, so the result comes from the document just loaded.
				myXml = new XmlDocument();
				myXml.XmlResolver = null;
				myXml.Load(fileName);
				if (myXml.DocumentElement == null)
				{
					myXml.Load(fileName);
				}
				XmlNode root = myXml.DocumentElement;
				if (root.Name.ToLower() == "rss")
				{
					result = true;
				}
			}
			catch
			{
				if (webClient != null) webClient.Dispose();
				// Any download or parse error counts as not a feed.
				return false;
			}
			finally
			{
				if (webClient != null) webClient.Dispose();
			}
			return result;
		}

	}
}
