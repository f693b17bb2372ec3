/*
 * Holder classes that bundle indicators with their parameters. WrapIndicatorParam4FucCall pairs
 * one Indicator with its full ObjectParamter list. ParamWarp4FenmevanCall combines a
 * DataTransmission request, a list of such pairs, an indicator category and a Secucode.
 * ParamWarp4EmNormalCall maps string keys to lists of pairs and adds a category.
 * FucCallParamsEntity has no members. No constructor checks or copies its arguments, so each
 * object holds the caller's own list and dictionary instances.
 */
using System.Collections.Generic;

namespace QuateMex.Entity
{
   internal class FucCallParamsEntity
    {
    
    }

   //函数调用->item里面有symbol与paramiter
   public class WrapIndicatorParam4FucCall
   {
       private QuateMex.Entity.Indicator _Indicator = null;

       public QuateMex.Entity.Indicator Indicator
       {
           get { return _Indicator; }
           set { _Indicator = value; }
       }
       List<LanraVel.ObjectParamter> allParameters;

       public List<LanraVel.ObjectParamter> AllParameters
       {
           get { return allParameters; }
           set { allParameters = value; }
       }
       /// <summary>
       /// Either argument may be null; the values are stored as given.
       /// </summary>
       public WrapIndicatorParam4FucCall(Indicator indicator,List<LanraVel.ObjectParamter> allParams)
       {
           this.Indicator = indicator;
           this.AllParameters = allParams;
       }
   }

   //函数调用指标所有参数包装类，交由参数面板--只包括：参数面板的数据源参数、指标参数、公式指标---函数方式
   public class ParamWarp4FenmevanCall
   {
       LanraVel.DataTransmission dataTransmission;
       List<WrapIndicatorParam4FucCall> functionNames;
       QuateMex.Util.EnumIndicatorCategory indicatorCategory;
       /// <summary>
       /// Secucode is a public field, while the other values go through properties.
       /// </summary>
       public string Secucode;
       public LanraVel.DataTransmission DataTransmission
       {
           get { return dataTransmission; }
           set { dataTransmission = value; }
       }
       public List<WrapIndicatorParam4FucCall> FunctionNames
       {
           get { return functionNames; }
           set { functionNames = value; }
       }

       public QuateMex.Util.EnumIndicatorCategory IndicatorCategory
       {
           get { return indicatorCategory; }
           set { indicatorCategory = value; }
       }

       /// <summary>
       /// Stores the request, list and Secucode as passed; changes the caller makes to the list
       /// afterwards show through FunctionNames.
       /// </summary>
       public ParamWarp4FenmevanCall(LanraVel.DataTransmission request, List<WrapIndicatorParam4FucCall> funcNames, QuateMex.Util.EnumIndicatorCategory type,string secucode)
       {
           this.dataTransmission = request;
           this.functionNames = funcNames;
           this.indicatorCategory = type;
           this.Secucode = secucode;
       }
   }

   //常规方式调用指标---传数据源传参数：包括数据源与基础指标
   public class ParamWarp4EmNormalCall 
   {
       private Dictionary<string, List<WrapIndicatorParam4FucCall>> allRequests;

       public Dictionary<string, List<WrapIndicatorParam4FucCall>> AllRequests
       {
           get { return allRequests; }
           set { allRequests = value; }
       }
       QuateMex.Util.EnumIndicatorCategory indicatorCategory;

       public QuateMex.Util.EnumIndicatorCategory IndicatorCategory
       {
           get { return indicatorCategory; }
           set { indicatorCategory = value; }
       }
       /// <summary>
       /// The dictionary is stored itself, not copied, so later additions by the caller appear in
       /// AllRequests.
       /// </summary>
       public ParamWarp4EmNormalCall(Dictionary<string, List<WrapIndicatorParam4FucCall>> requests, QuateMex.Util.EnumIndicatorCategory type)
       {
           this.allRequests = requests;
           this.indicatorCategory = type;
       }
    }
}
