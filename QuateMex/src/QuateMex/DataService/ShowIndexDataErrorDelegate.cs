using System;

namespace QuateMex.DataService
{
    /// <summary>
    /// 获取服务器端返回指标数据发生错误的回调
    /// </summary>
    /// <param name="error"></param>
    public delegate void ShowIndexDataErrorDelegate(String error);
}
