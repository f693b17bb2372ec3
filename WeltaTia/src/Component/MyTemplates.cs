/*
 * Shows the template files saved in the user's template folder as a list, with their file suffix
 * removed. The constructor subscribes to the shared sync-completed notification, hooks Load and
 * builds the child controls through DelayLoad. Load, and a sync message that matches, both reload
 * the list from the user folder. A double-click reads the selected file into CustomerConfig and
 * raises EventUseTemplate. A right-click selects the row under the pointer and opens a menu; its
 * Delete and Rename items only raise argument-less events, and subscribers read
 * CurrentTemplateName to act on the row.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using WeltaTia.Entity;
using WeltaTia.Tools;
using DevExpress.XtraBars;
using DraviNix;
using DevExpress.Data;
using LanraVel;
using CyriTo;

namespace WeltaTia.Component
{
    public class MyTemplates : UserControl
    {
        #region 私有成员
        /// <summary>
        /// Folder prefix that LoadTemplates records. The double-click handler joins it to the file
        /// name with plain concatenation, so it must end with a separator; the default built from
        /// Const.TemplatePath ends with a backslash.
        /// </summary>
        private string _TemplatePath;
        /// <summary>
        /// Backing delegate for EventDeleteMyTemplate; the Delete menu item invokes it.
        /// </summary>
        private DelegateEvent.DeleteMyTemplateInRightMenu eventDeleteMyTemplate;
        private DelegateEvent.RenameMyTemplate eventRenameMyTemplate;
        #endregion

        #region 公有成员
        /// <summary>
        /// 数据模板Listbox
        /// </summary>
        public DevExpress.XtraEditors.ListBoxControl lbc_DataTemplate
        {
            get { return this.listBoxControl_DataTemplate; }
        }

        public string TemplatePath
        {
            get { return _TemplatePath; }
            set { _TemplatePath = value; }
        }
        #endregion

        private delegate void DelayLoadEventHandle();
        #region 自定义事件
        /// <summary>
        /// 删除我的模板触发事件
        /// </summary>
        public event DelegateEvent.DeleteMyTemplateInRightMenu EventDeleteMyTemplate
        {
            add
            {
                eventDeleteMyTemplate += value;
            }
            remove
            {
                eventDeleteMyTemplate -= value;
            }
        }
        /// <summary>
        /// 重命名我的模板触发事件
        /// </summary>
        public event DelegateEvent.RenameMyTemplate EventRenameMyTemplate
        {
            add
            {
                eventRenameMyTemplate += value;
            }
            remove
            {
                eventRenameMyTemplate -= value;
            }
        }
        #endregion

        /// <summary>
        /// Used to queue LoadTemplates onto the control's thread through BeginInvoke.
        /// </summary>
        public delegate void RefreshTemplate();
        #region 公共属性
        private CustomerConfig _customerConfig;

        public CustomerConfig CustomerConfig
        {
            get { return _customerConfig; }
            set { _customerConfig = value; }
        }
        #endregion
        #region 自己添加的属性
        /// <summary>
        /// Empty when no row is selected. The list is bound to a list of strings, so the value is
        /// the shown name without the suffix.
        /// </summary>
        public string CurrentTemplateName
        {
            get
            {
                string strCurrentTemplateName = string.Empty;
                if (lbc_DataTemplate != null && lbc_DataTemplate.SelectedItem != null)
                {
                    strCurrentTemplateName = lbc_DataTemplate.SelectedItem as string;
                }
                return strCurrentTemplateName;
            }
        }

        /// <summary>
        /// Adds the suffix back to the shown name, so "Q1" gives "Q1.FCT". With no selection it
        /// gives just ".FCT", so callers check CurrentTemplateName first, as the double-click
        /// handler does.
        /// </summary>
        public string CurrentTemplateFullName
        {
            get
            {
                string strCurrentTemplateName = listBoxControl_DataTemplate.SelectedItem as string;
                if (strCurrentTemplateName == null)
                    strCurrentTemplateName = string.Empty;
                return strCurrentTemplateName = strCurrentTemplateName + Const.suffixName;
            }
        }
        #endregion
        #region 公共委托
        /// <summary>
        /// Raised with the loaded configuration and the file name, including its suffix.
        /// </summary>
        public event DelegateEvent.UseTemplate EventUseTemplate;
        #endregion

        private delegate void MuDelegate();

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.ListBoxControl listBoxControl_DataTemplate;
        private DevExpress.XtraBars.PopupMenu popupMenu1;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.BarButtonItem barButtonItem_Delete;
        private DevExpress.XtraBars.BarButtonItem barButtonItem_Rename;

        public MyTemplates()
        {
            // Subscribes to the shared singleton. Dispose removes this handler, because otherwise
            // the singleton would keep holding this control after it is disposed.
            ClientCallBack.GetInstance().UserDataSync.UserDataSyncCompleted += new ClientUserDataSync.UserDataSyncCompletedHandler(DisplayReceivedMessage);
            this.Load += new EventHandler(MyTemplates_Load);
            // Child controls must exist before Load runs, so they are created here inside the
            // constructor.
            DelayLoad();
        }

        /// <summary>
        /// Reacts to one response string only. BeginInvoke queues the reload on the control's
        /// thread. If no handle exists yet, the message is dropped and the Load handler fills the
        /// list later.
        /// </summary>
        void DisplayReceivedMessage(string response)
        {
            if (response == "FinacialCompareService")
            {
                RefreshTemplate action = new RefreshTemplate(LoadTemplates);

                if (this.IsHandleCreated)
                {
                    this.BeginInvoke(action);
                }
            }
        }

        /// <summary>
        /// The default folder is the user info directory plus Const.TemplatePath.
        /// </summary>
        private void LoadTemplates()
        {
            string strPath = Authentication.UserInfoDir + Entity.Const.TemplatePath;
            LoadTemplates(strPath);
        }

        void MyTemplates_Load(object sender, EventArgs e)
        {
            LoadTemplates();
        }

        /// <summary>
        /// Creates the child controls and then attaches the mouse and drawing handlers, which need
        /// the list box to exist. The constructor calls it once.
        /// </summary>
        public void DelayLoad()
        {
            InitializeComponent();
            this.listBoxControl_DataTemplate.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(listBoxControl_DataTemplate_MouseDoubleClick);
            this.listBoxControl_DataTemplate.MouseClick += new System.Windows.Forms.MouseEventHandler(listBoxControl_DataTemplate_MouseClick);
            this.listBoxControl_DataTemplate.DrawItem += new DevExpress.XtraEditors.ListBoxDrawItemEventHandler(this.listBoxControl_DataTemplate_DrawItem);
        }

        /// <summary>
        /// Records the path for later double-clicks, reads the names and strips the suffix before
        /// binding. With the 4-character ".FCT", "Growth.FCT" becomes "Growth". Names without the
        /// suffix are kept as they are. Binding replaces the previous DataSource.
        /// </summary>
        public void LoadTemplates(string path)//加载我的模板路径
        {
            _TemplatePath = path;
            List<string> lstName = FilesHelper.GetAllTemplateName(path);
            int length = Const.suffixName.Length;
            for (int i = 0; i < lstName.Count; i++)
            {
                if (lstName[i].EndsWith(Const.suffixName))
                {
                    lstName[i] = lstName[i].Substring(0, lstName[i].Length - length);
                }
            }


            if (lstName != null)
            {
                listBoxControl_DataTemplate.DataSource = lstName;
            }
        }

        /// <summary>
        /// Acts only on a real selection. If reading the file throws, the error is swallowed,
        /// CustomerConfig keeps its previous value and no event is raised.
        /// </summary>
        private void listBoxControl_DataTemplate_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (this.listBoxControl_DataTemplate.SelectedItem != null)
            {
                string strTemplateName = CurrentTemplateName;
                // Rows that are empty or a single space are ignored.
                if (strTemplateName != string.Empty && strTemplateName != Const.blank)
                {
                    strTemplateName = CurrentTemplateFullName;

                    string path = TemplatePath + strTemplateName;
                    try
                    {
                        // CustomerConfig is assigned before the event fires, so subscribers can
                        // also read it from this property.
                        CustomerConfig = FilesHelper.GetTemplate(path);
                    }
                    catch
                    {
                        return;
                    }
                    if (EventUseTemplate != null && CustomerConfig != null)
                    {

                       
                        EventUseTemplate(CustomerConfig, strTemplateName);
                    }
                }
            }
        }


        /// <summary>
        /// 删除数据浏览器的文件;
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void barButtonItem_Delete_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Raised with no arguments; subscribers take the target row from CurrentTemplateName.
            if (eventDeleteMyTemplate != null)
            {
                eventDeleteMyTemplate();
            }
        }

        private void barButtonItem_Rename_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Same pattern as Delete: subscribers read the selected name themselves.
            if(eventRenameMyTemplate!=null)
            {
                eventRenameMyTemplate();
            }
        }

        /// <summary>
        /// A right-click first selects the row under the pointer so Delete and Rename act on that
        /// row. The row is Y / ItemHeight plus the top visible row; with ItemHeight 20 and no scrolling,
        /// Y = 45 gives row 2. Clicks below the
        /// last item show no menu.
        /// </summary>
        private void listBoxControl_DataTemplate_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                ListBoxControl templatelbc = sender as ListBoxControl;

                // Pixel height of the rows from TopIndex to the end. With 5 items, TopIndex 0 and
                // ItemHeight 20 it is 100, so a click at Y = 110 falls through.
                int maxHeight = templatelbc.ItemHeight * (templatelbc.ItemCount - templatelbc.TopIndex);

                int width = templatelbc.Width;

                if (e.X < width && e.Y < maxHeight)
                {
                    int selectedItemLength = e.Y / templatelbc.ItemHeight + templatelbc.TopIndex;
                    if (selectedItemLength < templatelbc.ItemCount)
                    {
                        this.listBoxControl_DataTemplate.SetSelected(selectedItemLength--, true);
                    }
                    // The menu opens at the screen cursor position, not at the click coordinates
                    // inside the control.
                    popupMenu1.ShowPopup(Cursor.Position);
                }
            }
            // Runs for every mouse button, not only for right-clicks.
            this.Invalidate();
        }

        protected override void Dispose(bool disposing)
        {
            // The whole teardown sits in one try. Any exception is logged and swallowed, so the
            // components container and base.Dispose still run.
            try
            {
                this.Load -= new System.EventHandler(MyTemplates_Load);
                if (listBoxControl_DataTemplate != null)
                {
                    listBoxControl_DataTemplate.Dispose();
                    listBoxControl_DataTemplate = null;
                }
                if (popupMenu1 != null)
                {
                    popupMenu1.Dispose();
                    popupMenu1 = null;
                }
                if (barManager1 != null)
                {
                    barManager1.Dispose();
                    barManager1 = null;
                }
                if (barButtonItem_Delete != null)
                {
                    barButtonItem_Delete.Dispose();
                    barButtonItem_Delete = null;
                }
                if (barButtonItem_Rename != null)
                {
                    barButtonItem_Rename.Dispose();
                    barButtonItem_Rename = null;
                }
                // Checks the singleton and its sync object before unsubscribing the handler added
                // in the constructor.
                if (ClientCallBack.GetInstance() != null && ClientCallBack.GetInstance().UserDataSync != null)
                {
                    ClientCallBack.GetInstance().UserDataSync.UserDataSyncCompleted -= new ClientUserDataSync.UserDataSyncCompletedHandler(DisplayReceivedMessage);
                }
            }
            catch(Exception ex)
            {
                LanraVel.LogWriter.Write("数据浏览器：财务纵比dispose--", ex.Message + Environment.NewLine + ex.StackTrace, LogScope.Error);
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-style setup. ItemHeight 20 is the value the right-click row calculation divides
        /// by. Setting Form = this lets the bar manager serve the popup menu on this control.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.listBoxControl_DataTemplate = new DevExpress.XtraEditors.ListBoxControl();
            this.popupMenu1 = new DevExpress.XtraBars.PopupMenu(this.components);
            this.barButtonItem_Delete = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem_Rename = new DevExpress.XtraBars.BarButtonItem();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.listBoxControl_DataTemplate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // listBoxControl_DataTemplate
            // 
            this.listBoxControl_DataTemplate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listBoxControl_DataTemplate.Appearance.ForeColor = Color.Black;
            this.listBoxControl_DataTemplate.Appearance.Options.UseFont = true;
            this.listBoxControl_DataTemplate.Appearance.Options.UseForeColor = true;
            this.listBoxControl_DataTemplate.HorzScrollStep = 1;
            this.listBoxControl_DataTemplate.ItemHeight = 20;
            this.listBoxControl_DataTemplate.Location = new System.Drawing.Point(0, 0);
            this.listBoxControl_DataTemplate.Margin = new System.Windows.Forms.Padding(0);
            this.listBoxControl_DataTemplate.ShowToolTips = false;
            this.listBoxControl_DataTemplate.Size = new System.Drawing.Size(263, 381);
            this.listBoxControl_DataTemplate.BorderStyle = BorderStyles.NoBorder;
            this.popupMenu1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem_Delete),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem_Rename)});
            this.popupMenu1.Manager = this.barManager1;
            // 
            // barButtonItem_Delete
            // 
            this.barButtonItem_Delete.Caption = "删除";
            this.barButtonItem_Delete.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem_Delete_ItemClick);
            // 
            // barButtonItem_Rename
            // 
            this.barButtonItem_Rename.Caption = "重命名";
            this.barButtonItem_Rename.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem_Rename_ItemClick);
            // 
            // barManager1
            // 
            this.barManager1.Form = this;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barButtonItem_Delete,
            this.barButtonItem_Rename});
            this.Controls.Add(this.listBoxControl_DataTemplate);
            this.Size = new System.Drawing.Size(263, 381);
            ((System.ComponentModel.ISupportInitialize)(this.listBoxControl_DataTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            this.ResumeLayout(true);
        }

        /// <summary>
        /// Focused and selected rows are drawn orange with white text; rows that are only selected
        /// are drawn light grey. The checks use equality, so states carrying other flags keep the
        /// default look.
        /// </summary>
        private void listBoxControl_DataTemplate_DrawItem(object sender, DevExpress.XtraEditors.ListBoxDrawItemEventArgs e)
        {
            if (e.State == (DrawItemState.Focus | DrawItemState.Selected))
            {
                e.Appearance.BackColor = System.Drawing.Color.FromArgb(249, 107, 39);
                e.Appearance.ForeColor = Color.White;
            }
            else if (e.State == DrawItemState.Selected)
            {
                e.Appearance.BackColor = System.Drawing.Color.FromArgb(224, 225, 225);
                e.Appearance.ForeColor = Color.Black;
            }
        }
    }
}
