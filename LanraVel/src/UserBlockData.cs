/*
 * Holds a user block's ID and name, both of which start as empty strings rather than null.
 */
namespace LanraVel
{
    public class UserBlockData
    {
        /// <summary>
        /// The setter stores whatever it receives, so after null is assigned the getter returns
        /// null.
        /// </summary>
        private string _blockId = string.Empty;
        /// <summary>
        ///  用户模块Id
        /// </summary>
        public string BlockId
        {
            get
            {
                return _blockId;
            }
            set
            {
                _blockId = value;
            }
        }

        private string _blockName = string.Empty;
        /// <summary>
        /// 用户模块名
        /// </summary>
        public string BlockName
        {
            get
            {
                return _blockName;
            }
            set
            {
                _blockName = value;
            }
        }


    }
}
