/*
 * Defines an abstract base whose subclasses persist themselves through an IMemento with SaveState
 * and LoadState, and builds cloning and copying on that pair. Assign has the source save into a
 * fresh Memento and then loads that memento into this object, so a copy holds only what the
 * source's SaveState writes. Clone and AssignTo both go through Assign.
 */
using System;

namespace LorreNor
{
    /// <summary>
    /// 可持久化对象基类
    /// </summary>
    public abstract class PersistableObject : IPersistable, ICloneable, IAssignable
    {
        #region 构造
        protected PersistableObject()
        {
        }
        #endregion

        #region 方法
        /// <summary>
        /// 保存状态
        /// </summary>
        /// <param name="memento"></param>
        public abstract void SaveState(IMemento memento);

        /// <summary>
        /// 加载状态
        /// </summary>
        /// <param name="memento"></param>
        public abstract void LoadState(IMemento memento);

        /// <summary>
        /// 克隆对象
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            // Activator.CreateInstance(Type) needs a public parameterless constructor on the
            // runtime type and throws without one.
            object clone = Activator.CreateInstance(this.GetType());
            (clone as PersistableObject).Assign(this);
            return clone;
        }

        /// <summary>
        /// 从源对象复制状态
        /// </summary>
        /// <param name="source"></param>
        public virtual void Assign(object source)
        {
            // The memento only carries state from source to this. A source that is not a
            // PersistableObject makes the as-cast null, and the next call throws.
            IMemento memento = new Memento();
            (source as PersistableObject).SaveState(memento);
            this.LoadState(memento);
        }

        /// <summary>
        /// 将状态复制到目标对象
        /// </summary>
        /// <param name="destination"></param>
        public void AssignTo(object destination)
        {
            (destination as PersistableObject).Assign(this);
        }
        #endregion
    }
}
