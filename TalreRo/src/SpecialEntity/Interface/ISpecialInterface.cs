/*
 * Declares small contracts for special-topic controls: Office initialisation, clearing view data,
 * a vertical flag, position and size as doubles, first-request tracking with a unique ID, reset,
 * combo box items with a ready flag and change event, and custom disposal with a load state.
 */
using System;

namespace TalreRo.SpecialEntity.Interface
{
    /// <summary>
    /// Lets a control be handed the Office special-subject object through one call.
    /// </summary>
    public interface IOffice
    {
        void InItOffice(SpecialEntity.Office.OfficeSpecialSubject office);
    }
}

namespace TalreRo.SpecialEntity
{
    /// <summary>
    /// Lets a caller empty whatever data a view shows without disposing it.
    /// </summary>
    public interface IClearData
    {
        void ClearViewData();
    }
}

namespace TalreRo.SpecialEntity.Interface
{
    /// <summary>
    /// 显示和隐藏控件接口。
    /// </summary>
    public interface ISVertical
    {
        /// <summary>
        /// 是否显示。
        /// </summary>
        bool IsVertical
        {
            get;
            set;
        }
    }
    /// <summary>
    /// 具有坐标属性的控件接口。
    /// </summary>
    public interface IPosition
    {
        /// <summary>
        /// All four members are doubles, so fractional positions and sizes are kept.
        /// </summary>
        double XmlX
        {
            get;
            set;
        }
        double XmlY
        {
            get;
            set;
        }
        double XmlWidth
        {
            get;
            set;
        }
        double XmlHeight
        {
            get;
            set;
        }
    }
    /// <summary>
    /// 是否是初次请求。
    /// </summary>
    public interface IFirstReQuest
    {
        bool BlnFirst
        {
            get;
            set;
        }
        /// <summary>
        /// An integer identifier kept alongside the BlnFirst flag on the same object.
        /// </summary>
        int UniqueID
        {
            get;
            set;
        }
    }
    /// <summary>
    /// 可重置控件接口。
    /// </summary>
    public interface ResetControl
    {
        /// <summary>
        /// 重置控件。
        /// </summary>
        void Reset();
    }
}

namespace TalreRo.SpecialEntity
{
    /// <summary>
    /// 下拉控件值接口。
    /// </summary>
    public interface IComboxItems
    {
        /// <summary>
        /// ComboxItem值列表。
        /// </summary>
        Entity.ComboxItem[] Items
        {
            get;
            set;
        }
        /// <summary>
        /// 下拉列表是否绑定。
        /// </summary>
        bool BlnReady
        {
            get;
            set;
        }
        /// <summary>
        /// 下拉列表值改变事件。
        /// </summary>
        event System.EventHandler SysEventHandler;
        /// <summary>
        /// 开启获取值。
        /// </summary>
        void StartHandler();
    }
}

namespace TalreRo.SpecialEntity.Interface
{
    /// <summary>
    /// 自定义控件的摧毁方法。
    /// </summary>
    public interface ICustomDispose
    {
        /// <summary>
        /// 摧毁所有数据。
        /// </summary>
        void DestroyAll();

        /// <summary> 
        /// 专题是否完成加载。
        /// </summary>
        bool State
        {
            get;
            set;
        }
    }
}
