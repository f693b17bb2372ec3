using System.Collections.Generic;
using System.Data;
using LanraVel;
using QualaFen.Models;

namespace QualaFen.Utility
{
    /// <summary>
    /// 业务逻辑层类
    /// </summary>
    public sealed class BLL
    {
        /// <summary>
        /// 从本机 ISPE_BLOCKTREE 文件取指数树，节点实体为 QualaFen.Models.Index；文件缺失或格式错误时返回 null
        /// </summary>
        public static List<BindingType> GetIndexTreeSource()
        {
            DataTable dtIndex = LocalDataRetriver.GetIndexTreeData();
            if (dtIndex == null)
                return null;
            // 重复的 UNIQUEID 取最后一行，顺序保持文件顺序
            var nodes = new List<BindingType>();
            var positions = new Dictionary<string, int>();
            foreach (DataRow row in dtIndex.Rows)
            {
                string nodeID = row["UNIQUEID"].ToString();
                string category = row["CATEGORY"].ToString();
                var node = new BindingType(nodeID, row["NAME"].ToString(), row["PARENTID"].ToString(), category,
                    new Index(row["CODE"].ToString(), row["NAME"].ToString(), row["UNIQUECODE"].ToString()), category);
                int at;
                if (positions.TryGetValue(nodeID, out at))
                    nodes[at] = node;
                else
                {
                    positions[nodeID] = nodes.Count;
                    nodes.Add(node);
                }
            }
            return nodes;
        }
    }
}
