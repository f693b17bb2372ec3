/*
 * Maintains a flat list of DetailBindingType records that backs a DevExpress tree list, where each
 * record's ParentID matches its parent's ID. Recursive helpers walk TreeListNodes to record which
 * folders are expanded or to gather every descendant of given nodes. The DoCustomOperation
 * overloads add a new folder record or MacroIndicator children under a selected record, or remove
 * records from the list, relying on DAL.CustomRetriver for IDs, name numbering and the set of
 * descendants. GetParentObject finds a record's parent by scanning the same list.
 */
using System;
using System.Collections.Generic;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList;
using ZalroVo.Entity;
using ZalroVo.Utility;
using System.Data.SqlClient;
namespace ZalroVo.BLL
{
    public class CustomTreeListHandle
    {
        /// <summary>
        /// Appends to FolderNodeExpand the bound record of every expanded node that has children,
        /// at any depth; the list is never cleared here. It recurses into the children of collapsed
        /// nodes too, so an expanded folder inside a collapsed one is still recorded.
        /// </summary>
        public static void KeepTreeNodesExpandInfoInMind(TreeListNodes nodes, List<DetailBindingType> FolderNodeExpand)
    {
            DetailBindingType bt;
            foreach (TreeListNode node in nodes)
            {
                if (node.HasChildren)
                {
                    if (node.Expanded)
                    {
                        // A node whose data record is not a DetailBindingType gives null here and
                        // is skipped.
                        bt = node.TreeList.GetDataRecordByNode(node) as DetailBindingType;
                        if (bt != null)
                        {
                            FolderNodeExpand.Add(bt);
                        }
                    }

                    KeepTreeNodesExpandInfoInMind(node.Nodes, FolderNodeExpand);
                }
            }

        }
        /// <summary>
        /// Fills list with the descendants of each node in parentNodes, in depth-first pre-order;
        /// the given nodes themselves are not added, and a node reached from two of them is added
        /// twice.
        /// </summary>
        public static void GetSelectNodes(List<TreeListNode> list, List<TreeListNode> parentNodes)
        {
            foreach (TreeListNode parentNode in parentNodes)
            {
                DoGetNodes(list, parentNode);
            }
        }

        /// <summary>
        /// Each child is added before its own children, so a node always comes before its
        /// descendants in list.
        /// </summary>
        public static void DoGetNodes(List<TreeListNode> list, TreeListNode parentNode)
        {
            foreach (TreeListNode node in parentNode.Nodes)
            {
                list.Add(node);
                if (node.Nodes.Count > 0)
                {
                    DoGetNodes(list, node);
                }
            }
        }

        /// <summary>
        /// Returns null only when nothing is selected. New builds a folder record under btSelected
        /// without inserting it into data; Delete removes from data the records Getposterity
        /// returns and returns the empty new record, as does any other operation.
        /// </summary>
        internal static DetailBindingType DoCustomOperation(DetailBindingType btSelected, CustomOperateType customOperateType, List<DetailBindingType> data)
        {

            if (btSelected == null)
            {
                return null;
            }
            Entity.DetailBindingType newbt = new Entity.DetailBindingType();
            switch (customOperateType)
            {
                case CustomOperateType.New:
                    string parentid = btSelected.ID;
                    // The ID is derived from the whole current list by CustomRetriver.GetSortNum.
                    string newID = DAL.CustomRetriver.GetSortNum(data);
                    List<int> currentsortnum = new List<int>();
                    // Only records without an Entity count toward the default name: the bare
                    // prefix counts as 0 and the prefix followed by an integer counts as that
                    // integer, so "新建节点3" gives 3.
                    foreach (DetailBindingType dtb in data)
                    {
                        if (dtb.Entity == null)
                        {
                            if (dtb.Name == "新建节点")
                            {
                                currentsortnum.Add(0);
                            }
                            else if (dtb.Name.StartsWith("新建节点"))
                            {
                                // Substring(4) drops the four-character prefix. A name such as
                                // "新建节点abc" has no number and is skipped.
                                int num;
                                if (int.TryParse(dtb.Name.Substring(4), out num))
                                {
                                    currentsortnum.Add(num);
                                }
                            }
                        }
                    }
                    string CurrentBtName = "新建节点";
                    // The suffix comes from SortNum over the collected numbers; when no
                    // default-named folders exist or SortNum gives 0, the bare prefix is used as
                    // the name.
                    if (currentsortnum.Count > 0 && DAL.CustomRetriver.SortNum(currentsortnum) != 0)
                    {
                        CurrentBtName += DAL.CustomRetriver.SortNum(currentsortnum);
                    }
                    newbt.ID = newID;
                    newbt.Name = CurrentBtName;
                    newbt.ParentID = parentid;
                    newbt.CategoryCode = "0";
                    newbt.CategoryCode = "1";
                    break;
                case CustomOperateType.Delete:
                    // Only the records Getposterity returns are removed from data.
                    List<DetailBindingType>
                    posterity = DAL.CustomRetriver.Getposterity(btSelected, data);
                    foreach (Entity.DetailBindingType currBT in posterity)
                    {
                        data.Remove(currBT);
                    }

                    break;
            }
            return newbt;

        }

      
        /// <summary>
        /// Like the overload above, but New also inserts the record into data and reports its
        /// position in selects; true is returned only for New.
        /// </summary>
        internal static bool DoCustomOperation(DetailBindingType btSelected,
            CustomOperateType customOperateType,
            out List<int> selects, List<DetailBindingType> data)
        {
            selects = new List<int>();
            if (btSelected == null)
            {
                return false;
            }
            Entity.DetailBindingType newbt = new Entity.DetailBindingType();
            switch (customOperateType)
            {
                case CustomOperateType.New:
                    string parentid = btSelected.ID;
                    string newID = DAL.CustomRetriver.GetSortNum(data);
                    List<int> currentsortnum = new List<int>();
                    foreach (DetailBindingType dtb in data)
                    {
                        if (dtb.Entity == null)
                        {
                            if (dtb.Name == "新建节点")
                            {
                                currentsortnum.Add(0);
                            }
                            else if (dtb.Name.StartsWith("新建节点"))
                            {
                                int num;
                                if (int.TryParse(dtb.Name.Substring(4), out num))
                                {
                                    currentsortnum.Add(num);
                                }
                            }
                        }
                    }
                    string CurrentBtName = "新建节点";
                    if (currentsortnum.Count > 0 && DAL.CustomRetriver.SortNum(currentsortnum) != 0)
                    {
                        CurrentBtName += DAL.CustomRetriver.SortNum(currentsortnum);
                    }
                    newbt.ID = newID;
                    newbt.Name = CurrentBtName;
                    newbt.ParentID = parentid;
                    newbt.CategoryCode = "0";
                    newbt.CategoryCode = "1";
                    List<DetailBindingType>
                    posterity = DAL.CustomRetriver.Getposterity(btSelected, data);
                    // The new record goes right after btSelected and the records Getposterity
                    // returns, which places it after the selected subtree when that subtree is
                    // stored contiguously. Example: btSelected at index 4 with 3 descendants gives
                    // index 8. If btSelected is not in data, IndexOf gives -1 and the index
                    // becomes posterity.Count.
                    int index = data.IndexOf(btSelected) + posterity.Count + 1;
                    data.Insert(index, newbt);

                    selects.Add(index);

                    return true;
                case CustomOperateType.Delete:
                    List<DetailBindingType>
                    posterity2 = DAL.CustomRetriver.Getposterity(btSelected, data);
                    foreach (Entity.DetailBindingType currBT in posterity2)
                    {
                        data.Remove(currBT);
                    }
                    // Delete changes data but still reports false, the same result as an unknown
                    // operation.
                    return false;
                default:
                    return false;
            }

        }

        /// <summary>
        /// Builds one record per MacroIndicator under btSelected and inserts them as one block
        /// after the selected subtree, returning their positions in selects. A null or empty sons
        /// list, or any exception, gives false.
        /// </summary>
        internal static bool DoCustomOperation(DetailBindingType btSelected,
         List<MacroIndicator> sons,
         out List<int> selects, List<DetailBindingType> data)
        {
            selects = new List<int>();
            if (sons == null || sons.Count == 0)
            {
                return false;
            }
            try
            {

                List<DetailBindingType> news = new List<DetailBindingType>();
                // currData is a growing copy, so each GetSortNum call also sees the records
                // created earlier in this loop, while data itself is untouched until InsertRange.
                List<DetailBindingType> currData = new List<DetailBindingType>(data);
                foreach (MacroIndicator son in sons)
                {
                    DetailBindingType newID = new DetailBindingType();
                    newID.Entity = son;
                    newID.ID = DAL.CustomRetriver.GetSortNum(currData);
                    newID.Name = son.MacroName;
                    newID.ParentID = btSelected.ID;
                    newID.Category = "0";
                    newID.DataSource = son.DataSource;
                    newID.EndDate = son.EndDate;
                    newID.MacroID = son.MacroID;
                    newID.Region = son.Region;
                    newID.StartDate = son.StartDate;
                    newID.Unit = son.Unit;
                    newID.UpdateFrequency = son.CurrentFrequencyText;
                    news.Add(newID);
                    currData.Add(newID);
                }
                List<DetailBindingType>
               posterity = DAL.CustomRetriver.Getposterity(btSelected, data);
                int index = data.IndexOf(btSelected) + posterity.Count + 1;
                data.InsertRange(index, news);
                // The new records sit at consecutive positions; index 8 with 3 sons gives selects
                // 8, 9, 10.
                for (int i = 0; i < news.Count; i++)
                {
                    selects.Add(index + i);
                }

                return true;
            }
            catch
            {
                // Every exception ends here with false; data is only changed by InsertRange, so a
                // failure while building records leaves it as it was.
                return false;
            }

        }


        /// <summary>
        /// Builds records the same way as the overload above but appends them to the end of data
        /// and reports no positions; an empty sons list returns true with nothing added.
        /// </summary>
        internal static bool DoCustomOperation(DetailBindingType btSelected,
            List<MacroIndicator> sons,
           List<DetailBindingType> data)
        {
            if (sons == null)
            {
                return false;
            }
            try
            {

                List<DetailBindingType> news = new List<DetailBindingType>();
                List<DetailBindingType> currData = new List<DetailBindingType>(data);
                foreach (MacroIndicator son in sons)
                {
                    DetailBindingType newID = new DetailBindingType();
                    newID.Entity = son;
                    newID.ID = DAL.CustomRetriver.GetSortNum(currData);
                    newID.Name = son.MacroName;
                    newID.ParentID = btSelected.ID;
                    newID.Category = "0";
                    newID.DataSource = son.DataSource;
                    newID.EndDate = son.EndDate;
                    newID.MacroID = son.MacroID;
                    newID.Region = son.Region;
                    newID.StartDate = son.StartDate;
                    newID.Unit = son.Unit;
                    newID.UpdateFrequency = son.CurrentFrequencyText;
                    news.Add(newID);
                    currData.Add(newID);
                }
                data.AddRange(news);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Returns the first record whose ID equals btModified.ParentID, comparing the strings by
        /// value, or null for a root or when the parent is not in DataSource.
        /// </summary>
        internal static DetailBindingType GetParentObject(DetailBindingType btModified, List<DetailBindingType> DataSource)
        {
            DetailBindingType back = null;
            foreach (DetailBindingType bt in DataSource)
            {
                if (btModified.ParentID == bt.ID)
                {
                    back = bt;
                    break;
                }
            }
            return back;
        }
    }
}
