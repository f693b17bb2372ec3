/*
 * Exposes user-account and macro-forecast actions to script in the web view, as one part of the
 * external object class. ShowMacroForecastDetail posts work to the main form's UI thread. There, a
 * static ShowDetailForm method is found by name in an assembly loaded at run time and invoked by
 * reflection. SetPassword rewrites the stored password in the per-user .dat JSON file. The getters
 * return values held by CyriTo.Authentication.
 */
using System;
using LanraVel;

namespace LorreLio
{
    public partial class WebViewExternalObject : IWebViewExternalObject
    {
        /// <summary>
        /// 打开宏观预测详细页面
        /// </summary>
        /// <param name="baogaoqi">报告期</param>
        /// <param name="indexcode">指标件</param>
        public void ShowMacroForecastDetail(string baogaoqi, string indexcode)
        {
            try
            {
                CyriTo.IApp ieApp = CyriTo.ServiceHelper.GetService<CyriTo.IApp>();
                // BeginInvoke queues the call on the main form's UI thread and returns at once.
                // This catch therefore sees only failures in getting the service or posting the
                // call; exceptions thrown later inside ShowMacroForecastDetailInMainThread are not
                // caught here.
                ieApp.MainForm.BeginInvoke(new ShowMacroForecastDetailInMainThreadDelegate(this.ShowMacroForecastDetailInMainThread), new object[] { baogaoqi, indexcode });
            }
            catch (Exception ex)
            {
                LanraVel.LoggerHelper.Log.Debug(ex.Message + "\r\n" + ex.StackTrace);
            }
        }
        private delegate void ShowMacroForecastDetailInMainThreadDelegate(string baogaoqi, string indexcode);
        private void ShowMacroForecastDetailInMainThread(string baogaoqi, string indexcode)
        {
            // Runs on the UI thread. The assembly and type are found by name at run time, and
            // Invoke gets a null target, so ShowDetailForm must be static and take exactly these
            // two strings in this order.
            System.Reflection.Assembly asm = System.Reflection.Assembly.Load("PriviVio");
            Type type = asm.GetType("PriviVio.Common.QueryDetail");
            object[] parameters = new object[]{baogaoqi,indexcode};
            System.Reflection.MethodInfo m = type.GetMethod("ShowDetailForm");
            m.Invoke(null, parameters);
        }

        #region IWebViewExternalObject 成员
        public void SetPassword(string newPassword)
        {
            try
            {
                // The path is UserInfoDir combined with the user ID plus ".dat". The new password
                // is stored AES-encrypted only when the saved record has RememberPassword set. Any
                // failure, such as a missing file, bad JSON or a write error, is silently ignored.
                string fileName = System.IO.Path.Combine(CyriTo.Authentication.UserInfoDir, CyriTo.Authentication.UserID + ".dat");
                string strJson = System.IO.File.ReadAllText(fileName);//重新获取一下，以免覆盖更新数据
                GalraNix.Entity.UserInfoModel ui = LanraVel.JSONHelper.DeserializeObject<GalraNix.Entity.UserInfoModel>(strJson);
                if (ui.RememberPassword)
                {
                    ui.PassWord = GalraNix.Helper.AESHelper.Encrypt(newPassword);
                    strJson = LanraVel.JSONHelper.SerializeObject(ui);
                    System.IO.File.WriteAllText(fileName, strJson);
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// 获取当前登录用户名
        /// <returns>用户名</returns>
        /// </summary>
        public string GetUserName()
        {
            // Returns the same value as GetUserID; no separate display name is read.
            return CyriTo.Authentication.UserID;
        }
        /// <summary>
        /// 获取当前登录用户ID
        /// </summary>
        /// <returns></returns>
        public string GetUserID()
        {
            return CyriTo.Authentication.UserID;
        }
        /// <summary>
        /// 获取当前登录用户角色
        /// </summary>
        /// <returns></returns>
        public string GetRoleID()
        {
            return CyriTo.Authentication.RoleID;
        }
        /// <summary>
        /// 打开一个新窗口化的页面
        /// </summary>
        /// <param name="moduleID"></param>
        public void OpenPageWidthModuleID(string moduleID)
        {
        }
        /// <summary>
        /// 获取可定制的个性化数据
        /// 返回类型是json格式  
        /// <returns>用户名，用户密钥，客户信息</returns>
        /// </summary>
        public string GetManagerInfo()
        {
            return CyriTo.Authentication.CustomManagerInfo;
        }
        #endregion
    }
}
