using QuateMex.Entity;
using ScalableExpress;
using System.Data;
using QuateMex.Util;

namespace QuateMex.DataService
{
    /// <summary>
    /// This is implemented both by the grid owner and by CustomIndexHandle, which wraps another
    /// implementation and forwards to it.
    /// </summary>
    public interface IndexDataCallBack
    {
         /// <summary>
        /// 获取返回值对象
        /// </summary>
        DataTable IndexData { get; }

        /// <summary>
        /// 指标类型
        /// </summary>
        EnumIndicatorCategory IndexType { get;}

        /// <summary>
        /// 指标数据下载完成后对服务器返回的数据处理
        /// <remarks>
        /// 绑定表格使用此回调
        /// </remarks>
        /// </summary>
        /// <param name="gbd"></param>
        void GetIndexDataCompleted(GridBindingData gbd);

        /// <summary>
        /// 收到返回值后的回调
        /// </summary>
        /// <param name="requestID"></param>
        void AfterReceiveIndexData(int requestID);

        /// <summary>
        /// 指标数据错误处理
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="requestID"></param>
        void ShowIndexDataError(string msg, int requestID);

    }
}
