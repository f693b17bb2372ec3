using LanraVel;

namespace PriroVel
{
    /// <summary>
    /// 键盘精灵的使用者：在精灵里选中证券后被回调
    /// </summary>
    public interface ISecurityCallBack
    {
        /// <summary>
        /// 选中了证券
        /// </summary>
        void SecurityCallBack(Security security);
    }
}
