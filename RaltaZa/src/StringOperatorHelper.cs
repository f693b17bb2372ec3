/*
 * Static text helpers for truncating, stripping markup, searching and highlighting keywords, and
 * mapping NodeCategory values to and from their names.
 */
using System;
using System.Text.RegularExpressions;
namespace RaltaZa
{
	public sealed class StringOperatorHelper
	{
		public static string getStr(string s,int l,string endStr)
		{
		 // endStr is always appended: getStr("abcdef", 3, "...") gives "abc..." and getStr("ab",
		 // 3, "...") gives "ab...".
		 return s.Substring(0,s.Length < l ? s.Length : l ) + endStr;
        }

		public static string RemoveHTMLElement(string s)
		{
			// The pattern needs a literal backslash before the &, then 1 to 10 letters and a
			// semicolon.
			string str = Regex.Replace(s, @"\\\&[a-zA-Z]{1,10};", "", RegexOptions.IgnoreCase);
			str = Regex.Replace(str, "<[^>]*>", "", RegexOptions.IgnoreCase);
			// After the tags are gone, any leftover (, ), /, < or > is removed, so "<b>a/b
			// (c)</b>" becomes "ab c".
			str = Regex.Replace(str, "[(/>)<]", "", RegexOptions.IgnoreCase);
			return str;
		}

		public static System.Collections.Generic.List<EssayBase> GetSearchResult(System.Collections.Generic.List<EssayBase> displayArticles,string keyWord)
		{
			System.Collections.Generic.List<EssayBase> results = new System.Collections.Generic.List<EssayBase>();
			foreach (EssayBase essay in displayArticles)
			{
				// Contains is case-sensitive, matches keep their input order, and an empty keyword
				// matches every essay.
				if (essay.Title.Contains(keyWord) || essay.Description.Contains(keyWord))
				{
					results.Add(essay);
				}
			}
			return results;
		}

		public static string HighLightKeyWords(string originalStr,string[] keyWords)
		{
			foreach(string str in keyWords)
			{
				// Each replacement runs on the output of the one before, so a later keyword found
				// inside the inserted span markup is wrapped as well.
				originalStr = originalStr.Replace(str, "<span class=\"highlight\">" + str + "</span>");
			}
			return originalStr;
		}

		public static string EnumToString(NodeCategory nodeType)
		{
			// Values without a case return null.
			string str = null;
			switch (nodeType)
			{
				case NodeCategory.CustomGroup:
					str = "CustomGroup";
					break;
				case NodeCategory.CustomTag:
					str = "CustomTag";
					break;
				case NodeCategory.FavoriteGroup:
					str = "FavoriteGroup";
					break;
				case NodeCategory.FeedNode:
					str = "FeedNode";
					break;
				case NodeCategory.Group:
					str = "Group";
					break;
				case NodeCategory.Root:
					str = "Root";
					break;
				case NodeCategory.SystemGroup:
					str = "SystemGroup";
					break;
			}
			return str;
		}

		public static NodeCategory StringToEnum(string nodeType)
		{
			NodeCategory nodeCategory;
			switch (nodeType)
			{
				case "CustomGroup":
					nodeCategory = NodeCategory.CustomGroup;
					break;
				case "CustomTag":
					nodeCategory = NodeCategory.CustomTag;
					break;
				case "FavoriteGroup":
					nodeCategory = NodeCategory.FavoriteGroup;
					break;
				case "FeedNode":
					nodeCategory = NodeCategory.FeedNode;
					break;
				case "Group":
					nodeCategory = NodeCategory.Group;
					break;
				case "Root":
					nodeCategory = NodeCategory.Root;
					break;
				case "SystemGroup":
					nodeCategory = NodeCategory.SystemGroup;
					break;
				// Unknown strings, other casings and null all map to Root.
				default:
					nodeCategory = NodeCategory.Root;
					break;
			}
			return nodeCategory;
		}
	}
}
