/*
 * ServerGroup names a list of ServerNode entries. Each node records its host and port as strings,
 * the groups it belongs to, and lookup tables of the function and report names it supports.
 * Registration replaces a table wholesale under the node's own lock.
 */
using System;
using System.Net.Sockets;
using System.Collections.Generic;

namespace ZenraBex
{
    public class ServerGroup
    {
        private string name;
        List<ServerNode> items;
        public string Name { get { return name; } set { name = value; } }

        public List<ServerNode> Items { get { return items; } set { items = value; } }
    }

    public class ServerNode
    {
        private object locker = new object();

        public string host;
        public string port;

        /// <summary>
        /// A node can be listed under several groups, so this holds every group that refers to it.
        /// </summary>
        public List<ServerGroup> parent = new List<ServerGroup>();

        /// <summary>
        /// Keys are compared case-insensitively under the current culture, so two names differing
        /// only in case are one entry. Each value equals its key.
        /// </summary>
        public Dictionary<string, string> supportedFunctions = new Dictionary<string, string>(StringComparer.CurrentCultureIgnoreCase);
        public Dictionary<string, string> supportedReports = new Dictionary<string, string>(StringComparer.CurrentCultureIgnoreCase);
        public ServerState testState;

       public void RegisterSupportedFunctions(List<string> source)
        {
            this.RegisterSupportedSchemas(source, supportedFunctions);
        }

        public void RegisterSupportedReports(List<string> source)
        {
            this.RegisterSupportedSchemas(source, supportedReports);
        }

        /// <summary>
        /// A null source leaves the table as it was; otherwise the table is cleared and refilled.
        /// Names that differ only in case count as duplicates, and a duplicate makes Add throw
        /// partway, leaving only the names added before it.
        /// </summary>
        private void RegisterSupportedSchemas(List<string> source, Dictionary<string, string> dict)
        {
            if (source != null)
            {
                lock (locker)
                {
                    dict.Clear();
                    foreach (string item in source)
                    {
                        dict.Add(item, item);
                    }
                }
            }
        }
    }
}
