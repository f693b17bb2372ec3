/*
 * Plain data holder for one folder node: an id, the id of its parent node and a display name, each
 * kept in a private field behind a get/set property with no checks.
 */
namespace ZalroVo.Entity
{
	/// <summary>
	/// CsmDefineTemFolder_ED模型
	/// 自动生成:MQ间接映射数据库列
	/// </summary>
	public class CsmDefineTemFolder
	{
        /// <summary>
        /// 文件夹编号
        /// </summary>
        private string folderId;

        public string FolderId
        {
            get { return folderId; }
            set { folderId = value; }
        }

        /// <summary>
        /// 父节点编号
        /// </summary>
        private string folderParentId;

        /// <summary>
        /// Nothing here ties this value to an existing FolderId; null or empty is stored as given.
        /// </summary>
        public string FolderParentId
        {
            get { return folderParentId; }
            set { folderParentId = value; }
        }

        /// <summary>
        /// 文件夹名称
        /// </summary>
        private string folderName;

        public string FolderName
        {
            get { return folderName; }
            set { folderName = value; }
        }
		
	}
}
