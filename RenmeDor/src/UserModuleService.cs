using System.Collections.Generic;

namespace RenmeDor
{
    /// <summary>
    /// 打开着的“我的模板”树：保存、修改、删除模板后全部按文件重新加载。
    /// </summary>
    public static class UserModuleService
    {
        public static readonly List<UserModuleTree> UserModuleTrees = new List<UserModuleTree>();

        public static void RefreshUserModuleTrees()
        {
            foreach (UserModuleTree tree in UserModuleTrees.ToArray())
            {
                if (!tree.IsDisposed)
                {
                    tree.RefreshData();
                }
            }
        }
    }
}
