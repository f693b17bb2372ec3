/*
 * Installs process-wide exception logging for the application and holds helpers that walk Excel
 * formula dependents and run a cell parser on a changed range. Execute follows the guard used by
 * the initializers here: it works only when forced or when the static state is Initial or Error,
 * and it ends in Success or Error. ClearState puts the state back to Initial so the next call runs
 * again. Both exception hooks funnel into HandleException, which writes the message, stack trace
 * and source to the debug log. The dependents walker recurses through GetDirectDependents, which
 * turns any failure into null.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Timers;
using System.Windows.Forms;
using GaldaLix.Initialize;
using GalraNix.Const;
using GalraNix.Entity;
using GalraNix.Globals;
using GalraNix.Helper;
using CyriTo;
using WellaNia.Component.PrintView.Data.Watermark;
using EmOfficeInterface.MESB;
using RenreLin.Utils;


namespace RenreLin.Initialize
{
    public class ApplicationInitializer : InitializerBase
    {
        private static object stemp = new object();
        public static List<ExcelKeyValueType<string, Microsoft.Office.Interop.Excel.Range>> caches = new List<ExcelKeyValueType<string, Microsoft.Office.Interop.Excel.Range>>();
        public static List<ExcelKeyValueType<string, string>> results = new List<ExcelKeyValueType<string, string>>();
        /// <summary>
        /// Static, so every instance reports and changes the same state.
        /// </summary>
        private static InitializerState _state = InitializerState.Initial;
        private static readonly System.Timers.Timer _ChangeEventTimer = new System.Timers.Timer();
        public static List<ExcelKeyValueType<string, object>> dic = new List<ExcelKeyValueType<string, object>>();
        private System.Timers.Timer timer = new System.Timers.Timer();

        public ApplicationInitializer()
        {
        }

        public override InitializerState State
        {
            get
            {
                return _state;
            }
        }

        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            HandleException((Exception)e.ExceptionObject);
        }
        /// <summary>
        /// Subscribing to Application.ThreadException makes WinForms hand UI-thread exceptions here
        /// instead of showing its default dialog, so after logging the application keeps running.
        /// </summary>
        private static void Application_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
        {
            HandleException(e.Exception);
        }

        private static void HandleException(Exception exception)
        {
            if (exception != null)
            {
                System.Diagnostics.Debug.Assert(exception != null, exception.Message);
                // Source fills placeholder {2}, so it leads the text, followed by Message and
                // StackTrace.
                CyriTo.Log.Debug(Module.EasyIndicator, string.Format("{2}出现异常！\r\n 详细信息： {0} \r\n {1}", exception.Message, exception.StackTrace, exception.Source));
            }
        }

        #region . Private Methods .

        public override void ClearState()
        {
            _state = InitializerState.Initial;
        }

        public override bool Execute(bool isForce)
        {
            bool success = false;
            // The hook-up runs only when forced or when nothing has succeeded yet; after a
            // success, a non-forced call skips the work and still reports true.
            if (isForce || State == InitializerState.Initial || State == InitializerState.Error)
            {
                _state = InitializerState.Executing;

                try
                {
                    // Each run that reaches here adds another subscription to both events, so
                    // after a forced rerun an exception is logged once per subscription.
                    Application.ThreadException += new ThreadExceptionEventHandler(Application_ThreadException);
                    AppDomain.CurrentDomain.UnhandledException +=
                        new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
                    success = true;
                }
                catch (Exception exp)
                {
                    LogHelper.Error(exp);
                }
            }
            else
            {
                success = true;
            }
            _state = success ? InitializerState.Success : InitializerState.Error;
            return success;
        }
        /// <summary>
        /// Collects the chain of dependents: level 1 holds the direct dependents of range, level 2
        /// holds those of level 1, and so on, stopping at the first level that has none. The key
        /// grows by one per level, so Dictionary.Add meets no duplicate key if tempLevel starts
        /// empty.
        /// </summary>
        private static void GetAllLevelDependents(Microsoft.Office.Interop.Excel.Range range, Dictionary<int, Microsoft.Office.Interop.Excel.Range> tempLevel, int level)
        {
            Microsoft.Office.Interop.Excel.Range temp = GetDirectDependents(range);
            if (temp != null)
            {
                tempLevel.Add(level, temp);
                level++;
                GetAllLevelDependents(temp, tempLevel, level);
            }
        }
        private static void GetAllLevelDependents(Microsoft.Office.Interop.Excel.Range range, Dictionary<int, Microsoft.Office.Interop.Excel.Range> tempLevel)
        {
            GetAllLevelDependents(range, tempLevel, 1);
        }

        /// <summary>
        /// Any exception from DirectDependents is swallowed and yields null, and that null is what
        /// ends the recursion above.
        /// </summary>
        private static Microsoft.Office.Interop.Excel.Range GetDirectDependents(Microsoft.Office.Interop.Excel.Range range)
        {
            Microsoft.Office.Interop.Excel.Range Range = null;
            if (range == null)
                Range = null;
            try
            {
                Range = range.DirectDependents;
            }
            catch (Exception)
            {
            }
            return Range;
        }

        private static void _ChangeEventTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
        }

        private static void DoChangeEvent_Worksheet(Microsoft.Office.Interop.Excel.Range range)
        {
            // Does nothing when no worksheet is current.
            Microsoft.Office.Interop.Excel.Worksheet worksheet = ExcelGlobals.CurrentWorksheet;

            if (worksheet != null)
            {
                // A Formula that is not text becomes null through the as cast.
                string formula = range.Formula as string;
                // Parses with the parser named after FunctionType.CommonFunction for the
                // CyclePeriodData category; a null result leaves the cell alone.
                OfficeData.FFMappingFunction ifo = GalraNix.Entity.Singleton<Functions.Parser.ParserFactory>.Instance.Create(((FunctionType.CommonFunction)).ToString()).Parse(formula, ((Category.CyclePeriodData).ToString()));

                if (ifo != null)
                {
                    // The cell parser is chosen by the upper-cased function name, so the case the
                    // formula was typed in does not matter.
                    RenreLin.CellParser.CellParserBase cellParser = GalraNix.Entity.Singleton<RenreLin.CellParser.CellParserFactory>.Instance.Create(ifo.Name.ToUpper());
                    if (cellParser != null)
                    {
                        GaldaLix.ComponentUI.Assist.DialogShow.Instance.SetCaption(Messages.StepLoadingTopicData);
                        // Screen updating is switched off only while the parser writes, so Excel
                        // does not redraw after each change.
                        ExcelGlobals.Application.ScreenUpdating = false;
                        cellParser.Run(worksheet, range);
                        ExcelGlobals.Application.ScreenUpdating = true;
                        GaldaLix.ComponentUI.Assist.DialogShow.Instance.Close();
                    }
                }
            }
        }



        #endregion
    }
}
