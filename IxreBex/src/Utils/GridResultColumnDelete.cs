using System.Collections.Generic;

namespace IxreBex.Utils
{
    /// <summary>
    /// 委托：表格结果列删除
    /// </summary>
    public delegate void GridResultColumnDelete();

    /// <summary>
    /// 委托：返回数据源
    /// </summary>
    /// <param name="dtSource">数据源</param>
    public delegate void SetDataSource(System.Data.DataTable dtSource);

    /// <summary>
    /// 委托指标数据源并绘图
    /// </summary>
    /// <param name="dtSource">数据源</param>
    public delegate void ObjectDrawChart(System.Data.DataTable dtSource);

    /// <summary>
    /// 委托全部绘图
    /// </summary>
    public delegate void ObjectDrawChartAll();

    /// <summary>
    /// 委托指标数据源并绘图
    /// </summary>
    /// <param name="pointCount"></param>
    public delegate void DrawChartHandler(int pointCount);

    /// <summary>
    /// 单个指标 修改列头字段（指标名称）事件
    /// </summary>
    /// <param name="no"></param>
    /// <param name="fName"></param>
    public delegate void ModifyColumnsFieldNameHandler(string no,string fName);

    /// <summary>
    /// 单个指标跳转 批量修改参数
    /// </summary>
    /// <param name="modifyParams"></param>
    public delegate void PLModifyParams(System.Collections.Generic.IList<QuateMex.Entity.IndexListRecord> modifyParams);
    /// <summary>
    /// 单个指标跳转 批量修改参数
    /// </summary>
    /// <param name="modifyParams"></param>
    public delegate void PLModifyParams2(System.Collections.Generic.IList<string> modifyParams);

    /// <summary>
    /// 重新加载资料页面界面数据委托
    /// </summary>
    public delegate void ReflashAccountDataHandler();
    
}
