using System;
using System.Collections.Generic;

namespace TalreRo.SpecialEntity.Interface
{
    /// <summary>
    /// Exposes an integer sequence number that implementers get and set.
    /// </summary>
    public interface ISpecailRequestId
    {
        int SquenceNumber
        {
            get;
            set;
        }
    }
}

namespace TalreRo.SpecialEntity
{
    /// <summary>
    /// 在其它类中接收专题产品参数接口。
    /// </summary>
    public interface IRecService
    {
        /// <summary>
        /// Receives the special-topic parameters as an object and returns an object result.
        /// </summary>
        object ReceiveServices(object o);
    }
    /// <summary>
    /// 传发专题其他组件服务接口。
    /// </summary>
    public interface ISendService
    {
        /// <summary>
        /// 传发的服务。
        /// </summary>
        /// <returns>List(FilterMode)</returns>
        object SendServices();
        
        /// <summary>
        /// Overload that receives a list of filter modes before returning its object.
        /// </summary>
        object SendServices(List<TalreRo.SpecialEntity.Entity.FilterMode> code);
    }
    /// <summary>
    /// 在其它类中接收专题产品精简刷新参数接口。
    /// </summary>
    public interface IRecNative
    {
        /// <summary>
        /// Receives the sender, a payload and the filter modes in one call and returns an object.
        /// </summary>
        object ReceiveNative(object sender, object obj, List<Entity.FilterMode> code);
    }
    /// <summary>
    /// 传发专题其他组件的筛选参数接口。
    /// </summary>
    public interface ISendFilter
    {
        void SendFilter(object o);
        /// <summary>
        /// Overload that also passes whether this is the first send.
        /// </summary>
        void SendFilter(object o,bool isFirst);
    
    }

    /// <summary>
    /// Returns a DataTable, so a subscriber hands a table back to the raiser; with several
    /// subscribers only the last handler's return value reaches the caller, as with any multicast
    /// delegate.
    /// </summary>
    public delegate System.Data.DataTable BindCompleted(object sender, System.Data.DataTable source, string sourcename, string statictcsname, bool isgroup, bool BlnSendNative);

    /// <summary>
    /// 在其它类中接收专题产品筛选参数的接口。
    /// </summary>
    public interface IRecFilter
    {
        object ReceiveFilter(object obj);
        object ReceiveFilter(object obj, bool isFirst);
        /// <summary>
        /// Raised through the BindCompleted signature above.
        /// </summary>
        event BindCompleted Completed;
    }
    /// <summary>
    /// 传发专题其他组件的精简刷新参数接口。
    /// </summary>
    public interface ISendNative
    {
        /// <summary>
        /// Sends the native refresh payload together with its sender.
        /// </summary>
        void SendNative(object sender, object o);
    }
}

namespace TalreRo.SpecialEntity.Interface
{
    /// <summary>
    /// 刷新控件值。
    /// </summary>
    public interface ISetObjValue
    {
        /// <summary>
        /// 刷新控件值。
        /// </summary>
        /// <param name="o">值。</param>
        /// <param name="t">类型。</param>
        /// <param name="parameter">刷新参数，可空。</param>
        object SetValue(object o, Type t, object parameter);
    }
    /// <summary>
    /// 在其它类中接收组装数据表参数的接口。
    /// </summary>
    public interface IXmlDeserialize
    {
        /// <summary>
        /// Takes a LanraVel component and the XML text to load into it.
        /// </summary>
        void Deserialize(LanraVel.IEMComponenet i,string xml);
    }
}

namespace TalreRo.SpecialEntity
{
    /// <summary>
    /// 把RowToCol FilterTable 返回到专题统计其它类中
    /// </summary>
    public interface IRecRowToCol
    {
        /// <summary>
        /// Receives the row-to-column table together with its column definitions.
        /// </summary>
        void RecRowToColFilterTable(System.Data.DataTable dt, Entity.GridColumn[] columns);
    }

    public interface IRecTabPageTable
    {
        void RecTabPageFilter(object obj);
        /// <summary>
        /// Overload that also names the data source the filter belongs to.
        /// </summary>
        void RecTabPageFilter(object obj, string sourcename);
    }
}
