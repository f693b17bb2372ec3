/*
 * Extends BackgroundWorker so that exceptions from DoWork or RunWorkerCompleted handlers are
 * logged instead of escaping, and so the worker disposes itself after completion unless
 * AutoRelease is false. Each instance gets a new GUID string as its Id and may carry a name, a
 * background flag and an IPage. The page is either passed in or read by reflection from the
 * top-level form that holds a given control.
 */
namespace LanraVel
{
    using System;
    using System.ComponentModel;
    using System.Reflection;
    using System.Windows.Forms;

    public class TaskWorker : BackgroundWorker
    {
        private string _name;
        private IPage _page = null;
        private bool _isRunBackground = true;
        private bool _autoRelease = true;
        private string _taskId = Guid.NewGuid().ToString();

        public TaskWorker()
        {
        }

        public TaskWorker(IPage page, bool isRunBackground, string name)
        {
            this._page = page;
            this._isRunBackground = isRunBackground;
            this._name = name;
        }

        /// <summary>
        /// Walks up to the root form of c and reads that form's public Page property by reflection,
        /// keeping the value only if it is an IPage. When the root is not a Form, name and
        /// isRunBackground are not stored and keep their defaults of null and true.
        /// </summary>
        public TaskWorker(Control c, bool isRunBackground, string name)
        {
            Form form = this.FindForm(c);
            if (form != null)
            {
                PropertyInfo info = form.GetType().GetProperty("Page");
                if (info != null)
                {
                    IPage page = info.GetValue(form, null) as IPage;
                    this._page = page;
                }
                this._isRunBackground = isRunBackground;
                this._name = name;
            }
        }

        [Obsolete("新的任务不再统一管理,所以此方法不需要再调用!")]
        public void AddToManager()
        {
        }

        /// <summary>
        /// Recurses through Parent to the outermost control and returns it only if that root is a
        /// Form; a control not yet placed on a form yields null.
        /// </summary>
        private Form FindForm(Control c)
        {
            if (c.Parent != null)
            {
                return this.FindForm(c.Parent);
            }
            if (c is Form)
            {
                return (c as Form);
            }
            return null;
        }

        /// <summary>
        /// Because the exception is caught here, a failing DoWork handler never reaches
        /// RunWorkerCompletedEventArgs.Error; the error is logged in full and shown in a message
        /// box from the worker thread instead.
        /// </summary>
        protected override void OnDoWork(DoWorkEventArgs e)
        {
            try
            {
                base.OnDoWork(e);
            }
            catch (Exception exception)
            {
                LoggerHelper.Log.Error(ExceptionHelper.ToFullString(exception));
                MessageBox.Show(exception.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        protected override void OnProgressChanged(ProgressChangedEventArgs e)
        {
            base.OnProgressChanged(e);
        }

        protected override void OnRunWorkerCompleted(RunWorkerCompletedEventArgs e)
        {
            try
            {
                base.OnRunWorkerCompleted(e);
            }
            catch (Exception exception)
            {
                LoggerHelper.Log.Error(ExceptionHelper.ToFullString(exception));
            }
            // Dispose runs only after all completion handlers have finished, so they can still use
            // the worker; with AutoRelease false, disposal is left to Release.
            if (this.AutoRelease)
            {
                this.Release();
            }
        }

        /// <summary>
        /// 释放后台工作者资源
        /// </summary>
        public void Release()
        {
            this.Dispose();
        }

        public bool AutoRelease
        {
            get
            {
                return this._autoRelease;
            }
            set
            {
                this._autoRelease = value;
            }
        }

        public string Id
        {
            get
            {
                return this._taskId;
            }
        }

        public bool IsRunBackground
        {
            get
            {
                return this._isRunBackground;
            }
            set
            {
                this._isRunBackground = value;
            }
        }

        public string Name
        {
            get
            {
                return this._name;
            }
            set
            {
                this._name = value;
            }
        }

        public IPage Page
        {
            get
            {
                return this._page;
            }
            set
            {
                this._page = value;
            }
        }
    }
}
