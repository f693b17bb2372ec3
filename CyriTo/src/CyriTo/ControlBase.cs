using System;
using System.Collections;
using System.Windows.Forms;
using LanraVel;

namespace CyriTo
{
    /// <summary>
    /// 模块基类：主窗体按URL创建模块、填Parameters、加为标签页，切入/切出时触发LoadIn/LoadOut
    /// </summary>
    public class ControlBase : DevExpress.XtraEditors.XtraUserControl
    {
        private Hashtable parameters = new Hashtable();
        private object[,] excelValues;

        /// <summary>模块成为当前页</summary>
        public event EventHandler LoadIn;
        /// <summary>模块离开当前页</summary>
        public event EventHandler LoadOut;

        public ControlBase()
        {
        }

        /// <summary>主程序</summary>
        public IApp App
        {
            get { return ServiceHelper.GetService<IApp>(); }
        }

        /// <summary>URL参数(EM://模块?k=v 的 k=v)</summary>
        public Hashtable Parameters
        {
            get { return parameters; }
            set { parameters = value ?? new Hashtable(); }
        }

        /// <summary>导出到Excel的数据</summary>
        public virtual object[,] ExcelValues
        {
            get { return excelValues; }
            set { excelValues = value; }
        }

        public virtual void OnLoadIn(object sender, EventArgs e)
        {
            EventHandler handler = LoadIn;
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        public virtual void OnLoadOut(object sender, EventArgs e)
        {
            EventHandler handler = LoadOut;
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        /// <summary>全局快捷键，处理了返回true</summary>
        public virtual bool ProcessGlobeCmdKey(Keys key)
        {
            return false;
        }

        /// <summary>主菜单加载完成</summary>
        public virtual void OnMenusLoadedEvent()
        {
        }

        /// <summary>在后台线程取模块初始数据</summary>
        public virtual void InitAsyncData()
        {
        }

        /// <summary>初始数据取完后在界面线程调用</summary>
        public virtual void InitAsyncDataEnd()
        {
        }

        /// <summary>后退前调用</summary>
        public virtual void CallPreGoBack()
        {
        }

        /// <summary>键盘精灵选中证券，处理了返回true</summary>
        public virtual bool SecuAsstCallBack(Security security)
        {
            return false;
        }
    }
}
