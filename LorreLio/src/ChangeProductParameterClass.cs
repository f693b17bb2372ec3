/*
 * Holds the callback name for a product switch in a single string field, read and written through
 * one property.
 */
using LanraVel;
using LorreLio.DAL;
using CyriTo;
using DorsaTec;

namespace LorreLio
{
    /// <summary>
    /// 切换产品的参数类
    /// </summary>
    public class ChangeProductParameterClass
    {
        private string _changeProductCallBackName;

        /// <summary>
        /// 回调名
        /// </summary>
        public string changeProductCallBackName
        {
            get { return _changeProductCallBackName; }
            set { _changeProductCallBackName = value; }
        }
    }
}
