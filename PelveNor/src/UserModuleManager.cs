/*
 * Keeps two static registries of open analysis forms, one for main forms and one for block forms,
 * each locked on the list itself. Adding a form to either list starts a rebind pass over every
 * form in that list, so new and existing forms all refresh their user module tree.
 */
namespace PelveNor
{
    using LanraVel;
    using System;
    using System.Collections.Generic;
    using System.Threading;

    public class UserModuleManager
    {
        public static void AddAnalysis(AnalysisMainForm analysisMainForm)
        {
            Monitor.Enter(analysisList);
            try
            {
                analysisList.Add(analysisMainForm);
            }
            finally
            {
                Monitor.Exit(analysisList);
            }
            // Runs after the add lock is released, and reacquires it, so the pass includes the
            // form just added.
            BindUserModule();
        }

        public static void AddBlockAnalysisForm(BlockAnalysisForm analysisMainForm)
        {
            Monitor.Enter(blockAnalysisFormList);
            try
            {
                blockAnalysisFormList.Add(analysisMainForm);
            }
            finally
            {
                Monitor.Exit(blockAnalysisFormList);
            }
            BindUserModuleForBlock();
        }

        public static void BindUserModule()
        {
            Monitor.Enter(analysisList);
            try
            {
                // The lock is held for the whole loop, so concurrent adds wait until every form
                // has rebound.
                for (int i = 0; i < analysisList.Count; i++)
                {
                    // Each form is wrapped on its own, so one failing rebind is logged and the
                    // remaining forms still rebind.
                    try
                    {
                        analysisList[i].ReBindUserModuleTree();
                    }
                    catch (Exception exception)
                    {
                        LogWriter.Write("数据浏览器", exception.Message + Environment.NewLine + exception.StackTrace, LogScope.显示日志);
                    }
                }
            }
            finally
            {
                Monitor.Exit(analysisList);
            }
        }

        public static void BindUserModuleForBlock()
        {
            Monitor.Enter(blockAnalysisFormList);
            try
            {
                for (int i = 0; i < blockAnalysisFormList.Count; i++)
                {
                    try
                    {
                        blockAnalysisFormList[i].ReBindUserModuleTree();
                    }
                    catch (Exception exception)
                    {
                        // Unlike the main-form pass, only the message is logged here, without the
                        // stack trace, under a different scope.
                        LogWriter.Write("数据浏览器", exception.Message + Environment.NewLine, LogScope.错误日志);
                    }
                }
            }
            finally
            {
                Monitor.Exit(blockAnalysisFormList);
            }
        }

        /// <summary>
        /// Each list also serves as the lock object guarding its own contents.
        /// </summary>
        private static List<AnalysisMainForm> analysisList = new List<AnalysisMainForm>();
        private static List<BlockAnalysisForm> blockAnalysisFormList = new List<BlockAnalysisForm>();
    }
}
