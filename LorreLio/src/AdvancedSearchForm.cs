/*
 * Builds the popup that sets up an advanced search or a subscription as a UserControl. Three
 * constructors pick the mode (plain search, edit an existing subscription, add a new one), and the
 * searchType string picks which condition set is built. Each constructor runs the designer setup
 * and takes IApp and its DataQuery from the service locator. It then lets a switch on searchType
 * choose the command key, limit text, data initializer and drawing-object initializer, hooks the
 * parent-change and board-click events, and starts a thread that loads the rest of the data for
 * that mode. The Selected* collections are exposed to callers through read/write properties. When
 * the control is placed inside an EMDialogForm, the dialog's caption comes from the mode's keyword
 * and its shell's FormClosed event is wired to SaveCloseData.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Web;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList.Columns;
using CyriTo;
using RaltaZa;

namespace LorreLio
{
    /// <summary>
    /// 高级搜索弹出框；
    /// </summary>
    public partial class AdvancedSearchForm : UserControl
    {
        private string receivedID = string.Empty;
        /// <summary>
        /// Only the plain-search constructor sets this, so it stays empty in both subscription
        /// modes.
        /// </summary>
        private string favCallbackFunName = string.Empty;
        /// <summary>
        /// Read once from Authentication.UserID when the field initializers run, so a later change
        /// there is not seen by this instance.
        /// </summary>
        private string userID = Authentication.UserID;
        private IApp app;
        private bool titleOrText = true;
        private int yLocation = 216;
        private int[] orgXLocation = new int[] { 25, 78, 243, 418, 593 };
        private int[] industryAndConceptXLocation = new int[] { 80, 262, 444, 626 };
        private Point orgSelectedLocation = new Point(18, 110);
        private Point lawsMessageSelectedLocation = new Point(18, 110);
        private Point industrySelectedLocation = new Point(18, 110);
        private Point conceptSelectedLocation = new Point(18, 110);
        private Point authorSelectedLocation = new Point(18, 110);
        private Point stockIndustryRatingSelectedLocation = new Point(170, 112);
        private Point stockIndustryRatingChangeSelectedLocation = new Point(170, 141);
        private Font defaultTitleFont = new Font("SimSun", 10f, FontStyle.Bold);
        private Font defaultContentFont = new Font("SimSun", 9f);
        /// <summary>
        /// Created with CreateGraphics in every constructor and kept in this field for the
        /// control's lifetime.
        /// </summary>
        private Graphics g;
        private List<KTabPage> tabpage = new List<KTabPage>();
        private Dictionary<string, string> stockIndustryRatingDic = new Dictionary<string, string>();
        private Dictionary<string, string> stockIndustryRatingChangeDic = new Dictionary<string, string>();
        private Dictionary<string, string> industryDic = new Dictionary<string, string>();
        private Dictionary<string, string> newIndustryDic = new Dictionary<string, string>();
        private Dictionary<string, string> conceptDic = new Dictionary<string, string>();
        private Dictionary<string, string> lawsDic = new Dictionary<string, string>();
        private Dictionary<string, List<OrgInstanceData>> orgDatas = new Dictionary<string, List<OrgInstanceData>>();
        private Dictionary<string, List<int>> orgGroupDatas = new Dictionary<string, List<int>>();
        private Size fontSize = default(Size);
        private KDiv kSelectedOrgRegion;
        private KDiv kOrgContentRegion;
        private KDiv kAuthorContentRegion;
        private KDiv kSelectedIndustryRegion;
        private KDiv kSelectedConceptRegion;
        private KDiv kStockIndustryRating;
        private KDiv stockIndustryRatingChange;
        private KDiv kSelectedAuthorRegion;
        private KDiv kSelectedMessageRegion;
        /// <summary>
        /// Expected to be one of "researchReport", "news", "laws", "announcement" or "web". Any
        /// other value matches no switch case, so no type-specific data or drawing objects are set
        /// up and commandTypeKey stays empty, but the event hooks and the background thread still
        /// start.
        /// </summary>
        public string searchType = string.Empty;
        public DorsaTec.DataQuery dataQuery;
        /// <summary>
        /// Ends in a backslash, so a file name appended to it lands inside the AdvancedSearch
        /// folder under the user info directory.
        /// </summary>
        private string Savedpath = Authentication.UserInfoDir + "AdvancedSearch\\";
        private FilterTextBox orgFilterTextBox;
        private FilterTextBox textBoxAuthor;
        private string currentLastSearchDataPath = string.Empty;
        private string currentSearchDataPath = string.Empty;
        private string command = string.Empty;
        private string lastSearch;
        /// <summary>
        /// The same mapping in all three constructors: web H0, news H1, announcement H2,
        /// researchReport H3, laws H4.
        /// </summary>
        private string commandTypeKey = string.Empty;
        private Point linkButtonLocation = Point.Empty;
        private AllFavorteDataClassList favorteDisplayDataList;
        public AllFavorteDataClassList favoritDataList;
        private Thread loadBackgroundDataThread;
        /// <summary>
        /// Left empty for "laws" in every mode, because that case never assigns it.
        /// </summary>
        private string limitWords = string.Empty;
        public TextEdit textEditOrderName;
        /// <summary>
        /// Becomes the host dialog's caption in AdvancedSearchForm_ParentChanged. It is the same
        /// text for every type in the search and edit modes, but differs per type when adding a
        /// subscription.
        /// </summary>
        private string typeStringKeyWord = string.Empty;
        /// <summary>
        /// Only the add-subscription constructor assigns this; it stays empty otherwise.
        /// </summary>
        private string nameKeyWord = string.Empty;
        /// <summary>
        /// Set true by both subscription constructors and left false by the plain-search one.
        /// </summary>
        private bool isOrderForm;
        private string subscriptionID = string.Empty;
        private string subscriptionName = string.Empty;
        private KLabel alarmLab;
        private KButton searchButton;
        private KButton resetButton;
        private KButton orderAddButton;
        private KButton orderSaveButton;
        /// <summary>
        /// Set per type only by the two subscription constructors, and never for "web", so it stays
        /// empty there and in plain-search mode.
        /// </summary>
        private string orderHelperUrl = string.Empty;
        private Dictionary<string, string> selectedTypeDic = new Dictionary<string, string>();
        private List<string> selectedTypeShow = new List<string>();
        /// <summary>
        /// The 's' (sortable) pattern gives "0001-01-01T00:00:00" for DateTime.MinValue, and
        /// appending "Z" makes "0001-01-01T00:00:00Z". This default lower bound leaves the start of
        /// the range open.
        /// </summary>
        private string startDate = DateTime.MinValue.GetDateTimeFormats('s')[0].ToString() + "Z";
        /// <summary>
        /// Same construction for DateTime.MaxValue, giving "9999-12-31T23:59:59Z" as the default
        /// open upper bound.
        /// </summary>
        private string endDate = DateTime.MaxValue.GetDateTimeFormats('s')[0].ToString() + "Z";
        private Dictionary<string, string> selectedIndustryID = new Dictionary<string, string>();
        private Dictionary<string, string> selectedOrgID = new Dictionary<string, string>();
        private Dictionary<string, string> selectedStockIndustryRating = new Dictionary<string, string>();
        private Dictionary<string, string> selectedStockIndustryRatingChange = new Dictionary<string, string>();
        private Dictionary<string, string> selectedConceptID = new Dictionary<string, string>();
        private List<string> selectedAuthor = new List<string>();
        private Dictionary<string, string> selectedAuthorGroup = new Dictionary<string, string>();
        private Dictionary<string, string> selectedNewsIndustryID = new Dictionary<string, string>();
        private KComboxBox kComboxBox;
        private Dictionary<string, string> selectedLawsMessageDic = new Dictionary<string, string>();
        private EMDialogForm parentForm;
        private System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
        private KTabPage kOrgTabPage;
        private ToolTip tootip;
        private ToolTip m_ToolTip;
        private KTabPage kStockTabPage;
        private System.ComponentModel.IContainer components = null;
        private KDrawingBoard kDrawingBoard;
        private MenuDropDownStrip menuDropDownStrip1;
        private MenuDropDownStrip menuDropDownStrip2;
        private MenuDropDownStrip menuDropDownStrip3;
        private MenuDropDownStrip menuDropDownStrip4;
        private ToolDropDownStrip toolDropDownStrip1;
        private ToolDropDownStrip toolDropDownStrip2;
        private ToolDropDownStrip toolDropDownStrip3;
        private ToolDropDownStrip toolDropDownStrip4;
        private ToolDropDownTree ToolDropDownTree1;
        private TreeListColumn treeListColumnFeed;
        private TextEdit textEdit1;
        private DateEdit dateEdit1;
        private DateEdit dateEdit2;
        private ComboBoxEdit comboBoxEdit1;
        private Panel panelStock;
        private ImportByManualControlNews importByManualControl1;

        /// <summary>
        /// These setters replace the whole collection reference, so code still holding the old
        /// dictionary or list will not see entries added through the new one.
        /// </summary>
        public Dictionary<string, string> SelectedTypeDic
        {
            get { return selectedTypeDic; }
            set { selectedTypeDic = value; }
        }

        public List<string> SelectedTypeShow
        {
            get { return selectedTypeShow; }
            set { selectedTypeShow = value; }
        }

        public string StartDate
        {
            get { return startDate; }
            set { startDate = value; }
        }

        public string EndDate
        {
            get { return endDate; }
            set { endDate = value; }
        }

        public Dictionary<string, string> SelectedIndustryID
        {
            get { return selectedIndustryID; }
            set { selectedIndustryID = value; }
        }

        public Dictionary<string, string> SelectedOrgID
        {
            get { return selectedOrgID; }
            set { selectedOrgID = value; }
        }

        public Dictionary<string, string> SelectedStockIndustryRating
        {
            get { return selectedStockIndustryRating; }
            set { selectedStockIndustryRating = value; }
        }

        public Dictionary<string, string> SelectedStockIndustryRatingChange
        {
            get { return selectedStockIndustryRatingChange; }
            set { selectedStockIndustryRatingChange = value; }
        }

        public Dictionary<string, string> SelectedConceptID
        {
            get { return selectedConceptID; }
            set { selectedConceptID = value; }
        }

        public List<string> SelectedAuthor
        {
            get { return selectedAuthor; }
            set { selectedAuthor = value; }
        }

        public Dictionary<string, string> SelectedAuthorGroup
        {
            get { return selectedAuthorGroup; }
            set { selectedAuthorGroup = value; }
        }

        public Dictionary<string, string> SelectedNewsIndustryID
        {
            get { return selectedNewsIndustryID; }
            set { selectedNewsIndustryID = value; }
        }

        public Dictionary<string, string> SelectedLawsMessageDic
        {
            get { return selectedLawsMessageDic; }
            set { selectedLawsMessageDic = value; }
        }

        /// <summary>
        /// Plain advanced-search mode. The parameters supply the info type and the favorites
        /// callback name, and the background load runs LoadBackgroundData.
        /// </summary>
        public AdvancedSearchForm(AdvancedSearchCallBackParametersClass paramters, string receivedID)
        {
            // Assigned before InitializeComponent so searchType already holds the info type while
            // the designer setup runs.
            searchType = paramters.infoType;
            InitializeComponent();
            this.receivedID = receivedID;
            app = ServiceHelper.GetService<IApp>();
            CheckPath();
            // Taken from the IApp service fetched just above, so app must be assigned first.
            dataQuery = app.DataQuery;
            g = this.CreateGraphics();
            favCallbackFunName = paramters.favCallbackFunName;
            // Runs before the switch, which calls BringToFront or SendToBack on orgFilterTextBox
            // and textBoxAuthor.
            InitFilterTextBox();
            // Each case sets the command key and limit text, fills the type's lookup data, and
            // passes its object builder to InitializeDrawingObject. The cases differ only in which
            // text box is reordered, whether comboBoxEdit1 is hidden, and whether IniStockControl
            // runs.
            switch (searchType)
            {
                case "researchReport":
                    limitWords = "所选证券数超过100只时，按前100只搜索。其余各个条件的选项上限为50。";
                    commandTypeKey = "H3";
                    // Only research reports bring the organization filter box forward. News and
                    // laws push the author box back instead, and announcement and web leave both
                    // alone.
                    orgFilterTextBox.BringToFront();
                    InitializeResearchData();
                    InitializeDrawingObject(new InitializeObjects(InitializeResearchObjects));
                    typeStringKeyWord = "高级搜索";
                    break;
                case "news":
                    limitWords = "所选证券数超过100只时，按前100只搜索";
                    commandTypeKey = "H1";
                    textBoxAuthor.SendToBack();
                    InitializeNewsData();
                    InitializeDrawingObject(new InitializeObjects(InitializeNewObjects));
                    // IniStockControl runs for news, announcement and web, never for
                    // researchReport or laws.
                    IniStockControl();
                    typeStringKeyWord = "高级搜索";
                    break;
                case "laws":
                    commandTypeKey = "H4";
                    textBoxAuthor.SendToBack();
                    // The combo box is hidden only for "laws" and "web", in all three modes.
                    comboBoxEdit1.Visible = false;
                    InitializeLawsData();
                    InitializeDrawingObject(new InitializeObjects(InitializeLawsObject));
                    typeStringKeyWord = "高级搜索";
                    break;
                case "announcement":
                    limitWords = "所选证券数超过100只时，按前100只搜索";
                    commandTypeKey = "H2";
                    InitializeAnnouncementData();
                    InitializeDrawingObject(new InitializeObjects(InitializeAnnouncementObject));
                    IniStockControl();
                    typeStringKeyWord = "高级搜索";
                    break;
                case "web":
                    limitWords = "所选证券数超过100只时，按前100只搜索";
                    commandTypeKey = "H0";
                    comboBoxEdit1.Visible = false;
                    InitializeDrawingObject(new InitializeObjects(InitializeWebObject));
                    IniStockControl();
                    typeStringKeyWord = "高级搜索";
                    break;
            }
            // Hooked after the switch, so the type-specific layout already exists when a parent is
            // assigned or the board is clicked.
            this.ParentChanged += new EventHandler(AdvancedSearchForm_ParentChanged);
            kDrawingBoard.Click += new EventHandler(kDrawingBoard_Click);
            // Wraps the loader in a delegate and runs its Invoke on a new Thread. That thread is a
            // foreground thread by default, and it starts last, after the UI objects and handlers
            // above are in place.
            LoadBackgroundDataDelegate loadData = new LoadBackgroundDataDelegate(LoadBackgroundData);
            loadBackgroundDataThread = new Thread(new ThreadStart(loadData.Invoke));
            loadBackgroundDataThread.Start();
        }

        /// <summary>
        /// Edit-subscription mode. The parameters also carry the subscription id and its
        /// URL-encoded name; the layout goes through InitializeEditSubscriptionDrawingObject and
        /// the background load runs LoadBackgroundDataOfEditSubscription.
        /// </summary>
        public AdvancedSearchForm(EditSubscriptionCallBackParameterClass parameters, string receivedID)
        {
            searchType = parameters.infoType;
            subscriptionID = parameters.subscriptionId;
            // UrlDecode turns "%20" and "+" into spaces, so an encoded name like "my+list" is
            // stored as "my list".
            subscriptionName = HttpUtility.UrlDecode(parameters.subscriptionname);
            InitializeComponent();
            this.receivedID = receivedID;
            app = ServiceHelper.GetService<IApp>();
            CheckPath();
            dataQuery = app.DataQuery;
            g = this.CreateGraphics();
            // Marks the control as working on a subscription instead of a one-off search.
            isOrderForm = true;
            InitFilterTextBox();
            switch (searchType)
            {
                case "researchReport":
                    limitWords = "所选证券数超过100只时，按前100只搜索";
                    commandTypeKey = "H3";
                    orgFilterTextBox.BringToFront();
                    InitializeResearchData();
                    InitializeEditSubscriptionDrawingObject(new InitializeObjects(InitializeResearchObjects));
                    typeStringKeyWord = "编辑订阅";
                    orderHelperUrl = "http://app.example/Help/WEB/%E7%A0%94%E6%8A%A5%E8%AE%A2%E9%98%85%E8%AF%B4%E6%98%8E%E4%B9%A6.pdf";
                    break;
                case "news":
                    limitWords = "所选证券数超过100只时，按前100只搜索";
                    commandTypeKey = "H1";
                    textBoxAuthor.SendToBack();
                    InitializeNewsData();
                    InitializeEditSubscriptionDrawingObject(new InitializeObjects(InitializeNewObjects));
                    IniStockControl();
                    typeStringKeyWord = "编辑订阅";
                    orderHelperUrl = "http://app.example/Help/WEB/%E6%96%B0%E9%97%BB%E8%AE%A2%E9%98%85%E8%AF%B4%E6%98%8E%E4%B9%A6.pdf";
                    break;
                case "laws":
                    commandTypeKey = "H4";
                    textBoxAuthor.SendToBack();
                    comboBoxEdit1.Visible = false;
                    InitializeLawsData();
                    InitializeEditSubscriptionDrawingObject(new InitializeObjects(InitializeLawsObject));
                    typeStringKeyWord = "编辑订阅";
                    orderHelperUrl = "http://app.example/Help/WEB/%E6%B3%95%E5%BE%8B%E6%B3%95%E8%A7%84%E8%AE%A2%E9%98%85%E8%AF%B4%E6%98%8E%E4%B9%A6.pdf";
                    break;
                case "announcement":
                    limitWords = "所选证券数超过100只时，按前100只搜索";
                    commandTypeKey = "H2";
                    InitializeAnnouncementData();
                    InitializeEditSubscriptionDrawingObject(new InitializeObjects(InitializeAnnouncementObject));
                    IniStockControl();
                    typeStringKeyWord = "编辑订阅";
                    orderHelperUrl = "http://app.example/Help/WEB/%E5%85%AC%E5%91%8A%E8%AE%A2%E9%98%85%E8%AF%B4%E6%98%8E%E4%B9%A6.pdf";
                    break;
                case "web":
                    limitWords = "所选证券数超过100只时，按前100只搜索";
                    commandTypeKey = "H0";
                    comboBoxEdit1.Visible = false;
                    InitializeEditSubscriptionDrawingObject(new InitializeObjects(InitializeWebObject));
                    IniStockControl();
                    typeStringKeyWord = "编辑订阅";
                    break;
            }
            // The same hooks as the search constructor; only the loader delegate below differs.
            this.ParentChanged += new EventHandler(AdvancedSearchForm_ParentChanged);
            kDrawingBoard.Click += new EventHandler(kDrawingBoard_Click);
            LoadBackgroundDataDelegate loadData = new LoadBackgroundDataDelegate(LoadBackgroundDataOfEditSubscription);
            loadBackgroundDataThread = new Thread(new ThreadStart(loadData.Invoke));
            loadBackgroundDataThread.Start();
        }

        /// <summary>
        /// Add-subscription mode. No id or name is taken from the parameters; nameKeyWord supplies
        /// a per-type text instead, and the background load runs
        /// LoadBackgroundDataOfAddSubscription.
        /// </summary>
        public AdvancedSearchForm(AddSubscriptionCallBackParameterClass parameters, string receivedID)
        {
            searchType = parameters.infoType;
            InitializeComponent();
            this.receivedID = receivedID;
            app = ServiceHelper.GetService<IApp>();
            CheckPath();
            dataQuery = app.DataQuery;
            g = this.CreateGraphics();
            isOrderForm = true;
            InitFilterTextBox();
            switch (searchType)
            {
                case "researchReport":
                    limitWords = "所选证券数超过100只时，按前100只搜索";
                    commandTypeKey = "H3";
                    orgFilterTextBox.BringToFront();
                    InitializeResearchData();
                    InitializeAddSubscriptionDrawingObject(new InitializeObjects(InitializeResearchObjects));
                    // Unlike the other two constructors, both the caption keyword and nameKeyWord
                    // differ for each info type here.
                    typeStringKeyWord = "研报订阅";
                    nameKeyWord = "我的研报";
                    orderHelperUrl = "http://app.example/Help/WEB/%E7%A0%94%E6%8A%A5%E8%AE%A2%E9%98%85%E8%AF%B4%E6%98%8E%E4%B9%A6.pdf";
                    break;
                case "news":
                    limitWords = "所选证券数超过100只时，按前100只搜索";
                    commandTypeKey = "H1";
                    textBoxAuthor.SendToBack();
                    InitializeNewsData();
                    InitializeAddSubscriptionDrawingObject(new InitializeObjects(InitializeNewObjects));
                    IniStockControl();
                    typeStringKeyWord = "新闻订阅";
                    nameKeyWord = "我的新闻";
                    orderHelperUrl = "http://app.example/Help/WEB/%E6%96%B0%E9%97%BB%E8%AE%A2%E9%98%85%E8%AF%B4%E6%98%8E%E4%B9%A6.pdf";
                    break;
                case "laws":
                    commandTypeKey = "H4";
                    textBoxAuthor.SendToBack();
                    comboBoxEdit1.Visible = false;
                    InitializeLawsData();
                    InitializeAddSubscriptionDrawingObject(new InitializeObjects(InitializeLawsObject));
                    typeStringKeyWord = "法律法规订阅";
                    nameKeyWord = "我的法律法规";
                    orderHelperUrl = "http://app.example/Help/WEB/%E6%B3%95%E5%BE%8B%E6%B3%95%E8%A7%84%E8%AE%A2%E9%98%85%E8%AF%B4%E6%98%8E%E4%B9%A6.pdf";
                    break;
                case "announcement":
                    limitWords = "所选证券数超过100只时，按前100只搜索";
                    commandTypeKey = "H2";
                    InitializeAnnouncementData();
                    InitializeAddSubscriptionDrawingObject(new InitializeObjects(InitializeAnnouncementObject));
                    IniStockControl();
                    typeStringKeyWord = "公告订阅";
                    nameKeyWord = "我的公告";
                    orderHelperUrl = "http://app.example/Help/WEB/%E5%85%AC%E5%91%8A%E8%AE%A2%E9%98%85%E8%AF%B4%E6%98%8E%E4%B9%A6.pdf";
                    break;
                case "web":
                    limitWords = "所选证券数超过100只时，按前100只搜索";
                    commandTypeKey = "H0";
                    comboBoxEdit1.Visible = false;
                    InitializeAddSubscriptionDrawingObject(new InitializeObjects(InitializeWebObject));
                    IniStockControl();
                    typeStringKeyWord = "资讯订阅";
                    nameKeyWord = "我的资讯";
                    break;
            }
            this.ParentChanged += new EventHandler(AdvancedSearchForm_ParentChanged);
            kDrawingBoard.Click += new EventHandler(kDrawingBoard_Click);
            // The add-mode loader is started the same way, as the final step of construction.
            LoadBackgroundDataDelegate loadData = new LoadBackgroundDataDelegate(LoadBackgroundDataOfAddSubscription);
            loadBackgroundDataThread = new Thread(new ThreadStart(loadData.Invoke));
            loadBackgroundDataThread.Start();
        }

        /// <summary>
        /// Scales the control's current Width and Height by a percentage taken from the horizontal
        /// DPI of a short-lived Graphics object, which is disposed by the using block.
        /// </summary>
        private void SetSizeAccordingDPI()
        {
            float dpiX = 0f;
            using (Graphics graphics = this.CreateGraphics())
            {
                dpiX = graphics.DpiX;
            }
            // Only 96 and 120 DPI are matched exactly, and anything else is treated as 150
            // percent. For example, 120 DPI gives 125, and so does any reading of 144 or 192 give
            // 150.
            int percent = dpiX == 96f ? 100 : (dpiX == 120f ? 125 : 150);
            // Multiplies before dividing, so integer division truncates only once. At 125 percent,
            // a width of 803 becomes 1003750 / 100 = 1003.
            this.Width = this.Width * percent / 100;
            this.Height = this.Height * percent / 100;
        }

        /// <summary>
        /// Moves focus to the drawing board when it is clicked, so any text box loses focus. It
        /// then gives each filter box black text unless it still shows its fixed prompt string.
        /// </summary>
        private void kDrawingBoard_Click(object sender, EventArgs e)
        {
            kDrawingBoard.Focus();
            // The prompt string is compared exactly, so a box still holding it keeps whatever
            // color it already has.
            if (orgFilterTextBox.Text != "请输入机构名称")
            {
                orgFilterTextBox.ForeColor = Color.Black;
            }
            if (textBoxAuthor.Text != "请输入作者")
            {
                textBoxAuthor.ForeColor = Color.Black;
            }
        }

        /// <summary>
        /// Fires on every parent change. A parent that is not a EMDialogForm, or a null parent, is
        /// ignored.
        /// </summary>
        private void AdvancedSearchForm_ParentChanged(object sender, EventArgs e)
        {
            if (this.Parent != null)
            {
                parentForm = this.Parent as EMDialogForm;
                if (parentForm != null)
                {
                    // SaveCloseData is attached to the shell behind the dialog, so it runs when
                    // that shell window closes. The caption then takes the mode keyword chosen in
                    // the constructor.
                    parentForm.Shell.FormClosed += new FormClosedEventHandler(SaveCloseData);
                    parentForm.Text = typeStringKeyWord;
                }
            }
        }
    }
}
