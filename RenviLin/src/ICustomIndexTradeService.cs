/*
 * Contract for reading and saving custom indices. Lookups by index code return OneKLineDataRec
 * lists or DataTables. Save, modify and delete each take a CustomIndex and return a success flag.
 */
using System;
using LorreNor;
using System.Data;
namespace RenviLin
{
    public interface ICustomIndexTradeService
    {
        //根据指数代码，获取要计算指数交易数据(用于计算自定义指数交易数据)
        System.Collections.Generic.List<OneKLineDataRec> GetCustomIndexTradeData(string indexCode);

        DataTable GetCustomIndexData(string indexCode);
        //根据指数代码，获取自定义指数信息
        DataTable GetCustomIndexProperties(string indexCode);
        DataTable GetCustomIndexHistory(string indexCode, DateTime date);
        //根据指数代码，获取指数纳入、剔除记录
        DataTable GetCustomIndexInOutRec(string custIndex);
        //保存自定义指数的权重规则,true：保存成功；false：失败
        bool SaveCustomIndex(CustomIndex custIndex);
        //修改自定义指数的权重规则
        bool ModifyCustomIndex(CustomIndex custIndex);
        //删除自定义指数
        bool DelCustomIndex(CustomIndex newIndex);
    }

    
}
