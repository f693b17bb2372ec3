/*
 * Sets up process-wide exception logging and tracks initialization state in a static field, so
 * every instance reports the same state. Execute attaches the Windows Forms thread-exception and
 * AppDomain unhandled-exception handlers, and both funnel into one logging routine. The worksheet
 * helper takes a changed Excel range, parses its formula into a function description and, when a
 * matching cell parser exists, runs it on the current sheet with screen updating switched off; the
 * other helpers walk a range's chain of direct dependents level by level.
 */
namespace RenreLin.Initialize
{
    using System;
    using System.Collections.Generic;
    using GalraNix.Globals;
    using GaldaLix.Initialize;
    using CyriTo;
    using System.Threading;
    using System.Windows.Forms;
    using System.Timers;
    using GalraNix.Helper;
    using GalraNix.Entity;
    using Microsoft.Office.Interop.Excel;
    using RenreLin.OfficeData;
    using GalraNix.Const;
    using RenreLin.Functions.Parser;
    using RenreLin.Utils;
    using RenreLin.CellParser;
    using GaldaLix.ComponentUI.Assist;
    
    /// <summary>
    /// 初始化类
    /// </summary>
    public class ApplicationInitializer : InitializerBase
    {
        #region  私有变量
        //-------------------------------------------------------------------------------------------
        private System.Timers.Timer timer = new System.Timers.Timer();
        //-------------------------------------------------------------------------------------------
        #endregion
        /// <summary>
        /// 初始化
        /// </summary>
        public ApplicationInitializer()
            : base()
        {
        }
        #region
        /// <summary>
        /// 公共变量
        /// </summary>
        public static System.Collections.Generic.List<GalraNix.Entity.ExcelKeyValueType<string, object>> dic = new List<ExcelKeyValueType<string, object>>();
        //要判定的key的集合
        public static System.Collections.Generic.List<GalraNix.Entity.ExcelKeyValueType<string, Microsoft.Office.Interop.Excel.Range>> caches = new List<ExcelKeyValueType<string, Microsoft.Office.Interop.Excel.Range>>();
        //返回的value的集合
        public static System.Collections.Generic.List<GalraNix.Entity.ExcelKeyValueType<string, string>> results = new List<ExcelKeyValueType<string, string>>();

        private static object stemp = new object();//上线程锁


        #endregion
        #region public override GalraNix.Globals.InitializerState State
        /// <summary>
        /// 获取状态
        /// </summary>
        public override InitializerState State
        {
            get
            {
                // _state is static, so this value is shared by all ApplicationInitializer
                // instances.
                return _state;
            }
        }
        #endregion

        /// <summary>
        /// Starts Uninitialized; Execute moves it through Initializing to Initialized or Failed,
        /// and ClearState sends it back to Uninitialized.
        /// </summary>
        private static InitializerState _state = InitializerState.Uninitialized;
        private static readonly System.Timers.Timer _ChangeEventTimer = new System.Timers.Timer();

        #region 处理未捕获的应用程序域异常 void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)

        /// <summary>
        /// 处理未捕获的应用程序域异常
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            HandleException((Exception)e.ExceptionObject);
        }
        #endregion

        #region 处理未捕获的 Windows 窗体异常 void Application_ThreadException(object sender, ThreadExceptionEventArgs e)

        /// <summary>
        /// 处理未捕获的 Windows 窗体异常
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            HandleException(e.Exception);
        }
        #endregion

        #region (private static)处理异常 HandleException(Exception e)
        /// <summary>
        /// 处理异常
        /// </summary>
        /// <param name="exception">异常对象</param>
        private static void HandleException(Exception exception)
        {
            // A null exception is ignored; the format puts the source ({2}) first, then the
            // message ({0}) and the stack trace ({1}).
            if (exception != null)
            {
                Log.Debug(CyriTo.Module.宏指标, string.Format("{2}出现异常！\r\n 详细信息： {0} \r\n {1}", exception.Message, exception.StackTrace, exception.Source));
            }
        }
        #endregion

        #region 清空状态。 public override void ClearState()
        /// <summary>
        /// 清空状态。 
        /// </summary>
        public override void ClearState()
        {
            // Resetting to Uninitialized makes the next Execute call run its setup again even
            // without isForce.
            _state = InitializerState.Uninitialized;
        }
        #endregion

        #region 执行初始化 public override bool Execute(bool isForce)
        /// <summary>
        /// 执行初始化
        /// </summary>
        /// <returns>true成功、false失败</returns>
        public override bool Execute(bool isForce)
        {
            bool tmp = false;
            // Setup runs when forced, when nothing has run yet (Uninitialized) or when the last
            // attempt failed; an Initialized or Initializing state skips straight to success.
            if (isForce || (this.State == InitializerState.Uninitialized || this.State == InitializerState.Failed))
            {
                // State reads Initializing while the handlers are being attached.
                _state = InitializerState.Initializing;
                try
                {
                    //订阅未处理的异常
                    System.Windows.Forms.Application.ThreadException += new ThreadExceptionEventHandler(Application_ThreadException);
                    AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
                    
                    tmp = true;
                }
                catch (Exception ex)
                {
                    // A failure is logged and tmp stays false, which the final assignment turns
                    // into Failed.
                    LogHelper.Error(ex);
                }
            }
            else
            {
                tmp = true;
            }

            // Every path ends here, so once Execute returns State is either Initialized or Failed,
            // matching the returned bool.
            _state = tmp ? InitializerState.Initialized : InitializerState.Failed;
            return tmp;
        }

        #region excel事件
        /// <summary>
        /// 定时器执行事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void _ChangeEventTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
        }
        #endregion

        #region (private static)走到彩掇电事件，获取改变元素信息 Range range
        /// <summary>
        /// 处理OFFICE请求
        /// </summary>
        /// <param name="range"></param>
        private static void DoChangeEvent_Worksheet(Microsoft.Office.Interop.Excel.Range range)
        {
            // Nothing is processed when there is no active worksheet.
            Microsoft.Office.Interop.Excel.Worksheet sheet = ExcelGlobals.CurrentWorksheet;
            if (sheet == null)
            {
                return;
            }

            // The as-cast yields null when Formula is not a string.
            string formula = range.Formula as string;

            // The formula is parsed as a name(args) call under the WorkbookData category; func is
            // null when the text does not match that shape.
            FFMappingFunction func = GalraNix.Entity.Singleton<ParserFactory>.Instance.Create(FunctionType.CSharp.ToString()).Parse(formula, Category.WorkbookData.ToString());

            if (func != null)
            {
                // Cell parsers are looked up by the upper-cased function name, so the lookup does
                // not depend on how the name was typed; null means no parser handles that
                // function.
                CellParserBase cellParser = GalraNix.Entity.Singleton<CellParserFactory>.Instance.Create(func.Name.ToUpper());
                if (cellParser != null)
                {
                    DialogShow.Instance.SetCaption(Messages.StepLoadingTopicData);

                    // Screen updating stays off while the parser writes to the sheet, and is
                    // switched back on, with the progress dialog closed, after Run returns.
                    ExcelGlobals.Application.ScreenUpdating = false;

                   cellParser.Run(sheet, range);//sheet和 range最后改

                    ExcelGlobals.Application.ScreenUpdating = true;
                    DialogShow.Instance.Close();
                }
            }
        }
        #endregion

        #region 获取改变元素的所有被引用的关系图 void GetAllLevelDependents(Microsoft.Office.Interop.Excel.Range range, Dictionary<int, Microsoft.Office.Interop.Excel.Range> tempLevel, int level)
        /// <summary>
        /// Each level's direct dependents become the range for the next call, so tempLevel ends up
        /// mapping each level number to the dependents of the previous level's range; the walk
        /// stops at the first range whose direct dependents come back null.
        /// </summary>
        private static void GetAllLevelDependents(Microsoft.Office.Interop.Excel.Range range, Dictionary<int, Microsoft.Office.Interop.Excel.Range> tempLevel, int level)
        {
            Range directDepends = GetDirectDependents(range);
            if (directDepends != null)
            {
                // Dictionary.Add throws on an existing key, so tempLevel must not already hold
                // this level number; level is incremented before recursing, so keys within one
                // walk never repeat.
                tempLevel.Add(level, directDepends);
                level++;
                GetAllLevelDependents(directDepends, tempLevel, level);
            }
        }
        #endregion

        #region (重载) 返回改变元素的所有关联引用关系路线 private static void GetAllLevelDependents(Range range, Dictionary<int,Range> tempLevel)
        /// <summary>
        /// 返回改变元素的所有关联引用关系路线
        /// </summary>
        /// <param name="range"></param>
        /// <param name="tempLevel"></param>
        private static void GetAllLevelDependents(Microsoft.Office.Interop.Excel.Range range, Dictionary<int, Microsoft.Office.Interop.Excel.Range> tempLevel)
        {
            // Numbering starts at 1: the cells that depend directly on range go under key 1, their
            // dependents under 2, and so on.
            GetAllLevelDependents(range, tempLevel, 1);
        }
        #endregion

        #region 获取直接引用的元素 private static Range GetDirectDependents(Range range)
        /// <summary>
        /// 获取直接引用的元素
        /// </summary>
        /// <param name="range"></param>
        /// <returns></returns>
        private static Microsoft.Office.Interop.Excel.Range GetDirectDependents(Microsoft.Office.Interop.Excel.Range range)
        {
            Microsoft.Office.Interop.Excel.Range tempRange = null;
            if (range == null)
            {
                tempRange = null;
            }
            try
            {
                // Any exception from DirectDependents, including the one from a null range and the
                // error Excel raises when no dependents exist, is swallowed and null is returned.
                tempRange = range.DirectDependents;
            }
            catch (Exception)
            {}
            return tempRange;
        }
        #endregion
        #endregion

    }
}
