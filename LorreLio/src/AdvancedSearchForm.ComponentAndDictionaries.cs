using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList.Columns;
using CyriTo;
using LanraVel;
using RaltaZa;

namespace LorreLio
{
    /// <summary>
    /// 高级搜索：窗体控件、各界面元素的建立，数据字典的读取，关闭时保存/打开时恢复界面条件
    /// </summary>
    public partial class AdvancedSearchForm : UserControl
    {
        #region 窗体控件
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.kDrawingBoard = new KDrawingBoard();
            this.textEdit1 = new TextEdit();
            this.comboBoxEdit1 = new ComboBoxEdit();
            this.dateEdit1 = new DateEdit();
            this.dateEdit2 = new DateEdit();
            this.menuDropDownStrip1 = new MenuDropDownStrip();
            this.toolDropDownStrip1 = new ToolDropDownStrip();
            this.toolDropDownStrip2 = new ToolDropDownStrip();
            this.menuDropDownStrip3 = new MenuDropDownStrip();
            this.menuDropDownStrip4 = new MenuDropDownStrip();
            this.ToolDropDownTree1 = new ToolDropDownTree();
            this.treeListColumnFeed = new TreeListColumn();
            this.tootip = new ToolTip(this.components);
            this.SuspendLayout();
            // 
            // kDrawingBoard：其上画各元素，输入框等控件叠在它上面
            // 
            this.kDrawingBoard.BackColor = Color.White;
            this.kDrawingBoard.Dock = DockStyle.Fill;
            this.kDrawingBoard.Font = defaultContentFont;
            this.kDrawingBoard.Name = "kDrawingBoard";
            // 
            // textEdit1 关键字
            // 
            this.textEdit1.Location = new Point(102, 37);
            this.textEdit1.Name = "textEdit1";
            this.textEdit1.Size = new Size(170, 21);
            this.textEdit1.Text = "请输入关键字";
            this.textEdit1.ForeColor = Color.Gray;
            this.textEdit1.GotFocus += new EventHandler(textEdit1_GotFocus);
            this.textEdit1.LostFocus += new EventHandler(textEdit1_LostFocus);
            // 
            // comboBoxEdit1 类型(新闻栏目、公告类型、研报类型)
            // 
            this.comboBoxEdit1.Location = new Point(342, 37);
            this.comboBoxEdit1.Name = "comboBoxEdit1";
            this.comboBoxEdit1.Size = new Size(148, 21);
            this.comboBoxEdit1.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.comboBoxEdit1.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(comboBoxEdit1_ButtonClick);
            // 下拉的是类型树(menuDropDownStrip4)，不是下拉框自己的列表
            this.comboBoxEdit1.QueryPopUp += delegate(object sender, System.ComponentModel.CancelEventArgs e) { e.Cancel = true; };
            // 
            // dateEdit1 起始日期
            // 
            this.dateEdit1.Location = new Point(557, 37);
            this.dateEdit1.Name = "dateEdit1";
            this.dateEdit1.Size = new Size(95, 21);
            this.dateEdit1.EditValueChanged += new EventHandler(dateEdit1_EditValueChanged);
            // 
            // dateEdit2 截止日期
            // 
            this.dateEdit2.Location = new Point(674, 37);
            this.dateEdit2.Name = "dateEdit2";
            this.dateEdit2.Size = new Size(95, 21);
            this.dateEdit2.EditValueChanged += new EventHandler(dateEdit2_EditValueChanged);
            // 
            // toolDropDownStrip1/2 标题检索、全文检索
            // 
            this.toolDropDownStrip1.Text = "标题检索";
            this.toolDropDownStrip1.Size = new Size(80, 20);
            this.toolDropDownStrip1.Margin = new Padding(0);
            this.toolDropDownStrip1.Click += new EventHandler(titleOrTextDropDownStrip_Click);
            this.toolDropDownStrip2.Text = "全文检索";
            this.toolDropDownStrip2.Size = new Size(80, 20);
            this.toolDropDownStrip2.Margin = new Padding(0);
            this.toolDropDownStrip2.Click += new EventHandler(titleOrTextDropDownStrip_Click);
            this.menuDropDownStrip1.Renderer = new MenuDropDownStripRender();
            this.menuDropDownStrip1.Items.AddRange(new ToolStripItem[] { this.toolDropDownStrip1, this.toolDropDownStrip2 });
            // 
            // menuDropDownStrip3 放不下的常用搜索
            // 
            this.menuDropDownStrip3.Renderer = new MenuDropDownStripRender();
            // 
            // ToolDropDownTree1 类型树
            // 
            this.treeListColumnFeed.Caption = "类型";
            this.treeListColumnFeed.FieldName = "Name";
            this.treeListColumnFeed.Name = "treeListColumnFeed";
            this.treeListColumnFeed.Visible = true;
            this.treeListColumnFeed.VisibleIndex = 0;
            this.ToolDropDownTree1.TreeView.Columns.AddRange(new TreeListColumn[] { this.treeListColumnFeed });
            this.ToolDropDownTree1.TreeView.OptionsView.ShowIndicator = false;
            this.ToolDropDownTree1.TreeView.Font = defaultContentFont;
            this.ToolDropDownTree1.TreeView.BeforeCheckNode += new DevExpress.XtraTreeList.CheckNodeEventHandler(TreeView_BeforeCheckNode);
            this.ToolDropDownTree1.Size = new Size(200, 240);
            this.ToolDropDownTree1.Margin = new Padding(0);
            this.menuDropDownStrip4.Renderer = new MenuDropDownStripRender();
            this.menuDropDownStrip4.Items.Add(this.ToolDropDownTree1);
            this.menuDropDownStrip4.Closed += new ToolStripDropDownClosedEventHandler(menuDropDownStrip4_Closed);
            // 
            // AdvancedSearchForm
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.White;
            this.ClientSize = new Size(788, 580);
            this.Controls.Add(this.textEdit1);
            this.Controls.Add(this.comboBoxEdit1);
            this.Controls.Add(this.dateEdit1);
            this.Controls.Add(this.dateEdit2);
            this.Controls.Add(this.kDrawingBoard);
            this.Font = defaultContentFont;
            this.Name = "AdvancedSearchForm";
            this.ResumeLayout(false);
        }

        /// <summary>
        /// 建保存条件的目录
        /// </summary>
        private void CheckPath()
        {
            if (!Directory.Exists(Savedpath))
            {
                Directory.CreateDirectory(Savedpath);
            }
            currentLastSearchDataPath = Savedpath + searchType + "LastSearch.txt";
        }
        #endregion

        #region 界面元素
        /// <summary>
        /// 高级搜索：公共元素、该类别的元素(initializeObjects)、搜索/重置/保存为订阅
        /// </summary>
        private void InitializeDrawingObject(InitializeObjects initializeObjects)
        {
            InitializeCommonObject();
            initializeObjects();

            // 上限说明在底部按钮的左边(订阅窗体那里是订阅名称)
            if (!string.IsNullOrEmpty(limitWords))
            {
                KLabel limitLabel = new KLabel();
                limitLabel.Text = limitWords;
                limitLabel.ForeColor = Color.Gray;
                limitLabel.Rectangle = new Rectangle(18, 553, 470, 16);
                kDrawingBoard.AddControl(limitLabel);
            }
            searchButton = NewButton("搜索", new Rectangle(606, 548, 80, 24), new ObjectMouseEventHandle(searchButton_Click));
            resetButton = NewButton("重置", new Rectangle(698, 548, 80, 24), new ObjectMouseEventHandle(resetButton_Click));
            KButton saveButton = NewButton("保存为订阅", new Rectangle(496, 548, 98, 24), new ObjectMouseEventHandle(kDropDownList_Click));
            saveButton.Enable = true;
        }

        /// <summary>
        /// 编辑订阅：订阅名称(原名)、保存、重置、订阅说明
        /// </summary>
        private void InitializeEditSubscriptionDrawingObject(InitializeObjects initializeObjects)
        {
            InitializeCommonObject();
            initializeObjects();
            InitializeOrderNameObject();
            textEditOrderName.Text = subscriptionName;
            textEditOrderName.ForeColor = Color.Black;
            orderSaveButton = NewButton("保存", new Rectangle(606, 548, 80, 24), new ObjectMouseEventHandle(orderSaveButton_Click));
            resetButton = NewButton("重置", new Rectangle(698, 548, 80, 24), new ObjectMouseEventHandle(resetButton_Click));
        }

        /// <summary>
        /// 新增订阅：订阅名称(后台取得建议名)、添加、重置、订阅说明
        /// </summary>
        private void InitializeAddSubscriptionDrawingObject(InitializeObjects initializeObjects)
        {
            InitializeCommonObject();
            initializeObjects();
            InitializeOrderNameObject();
            orderAddButton = NewButton("添加", new Rectangle(606, 548, 80, 24), new ObjectMouseEventHandle(orderAddButton_Click));
            resetButton = NewButton("重置", new Rectangle(698, 548, 80, 24), new ObjectMouseEventHandle(resetButton_Click));
        }

        /// <summary>
        /// 各类别共有的元素：常用条件、检索方式、关键字说明
        /// </summary>
        private void InitializeCommonObject()
        {
            KLabel commonLabel = new KLabel();
            commonLabel.Text = "常用条件:";
            fontSize = g.MeasureString(commonLabel.Text, defaultContentFont).ToSize();
            commonLabel.Rectangle = new Rectangle(18, 10, fontSize.Width + 1, fontSize.Height);
            kDrawingBoard.AddControl(commonLabel);

            kComboxBox = new KComboxBox();
            kComboxBox.Text = titleOrText ? "标题检索" : "全文检索";
            kComboxBox.Rectangle = new Rectangle(18, 37, 80, 21);
            kComboxBox.IsHand = true;
            kComboxBox.Click += new ObjectMouseEventHandle(kComboxBox_Click);
            kDrawingBoard.AddControl(kComboxBox);

        }

        /// <summary>
        /// 订阅窗体的订阅名称输入框、提示和订阅说明链接
        /// </summary>
        private void InitializeOrderNameObject()
        {
            KLabel nameLabel = new KLabel();
            nameLabel.Text = "订阅名称";
            fontSize = g.MeasureString(nameLabel.Text, defaultContentFont).ToSize();
            nameLabel.Rectangle = new Rectangle(18, 552, fontSize.Width + 1, fontSize.Height);
            kDrawingBoard.AddControl(nameLabel);

            textEditOrderName = new TextEdit();
            textEditOrderName.Location = new Point(nameLabel.Rectangle.Right + 7, 549);
            textEditOrderName.Size = new Size(250, 21);
            textEditOrderName.Properties.MaxLength = 30;
            textEditOrderName.GotFocus += new EventHandler(textEditOrderName_GotFocus);
            textEditOrderName.TextChanged += new EventHandler(textEditOrderName_TextChanged);
            this.Controls.Add(textEditOrderName);
            textEditOrderName.BringToFront();

            alarmLab = new KLabel();
            alarmLab.Text = "请输入订阅名称";
            alarmLab.ForeColor = Color.Red;
            fontSize = g.MeasureString(alarmLab.Text, defaultContentFont).ToSize();
            alarmLab.Rectangle = new Rectangle(textEditOrderName.Right + 7, 552, fontSize.Width + 1, fontSize.Height);
            alarmLab.Visible = false;
            kDrawingBoard.AddControl(alarmLab);

            if (searchType != "web")
            {
                KLinkButton helper = new KLinkButton();
                helper.Text = "订阅说明";
                helper.ForeColor = Color.FromArgb(0, 102, 204);
                helper.IsHand = true;
                fontSize = g.MeasureString(helper.Text, defaultContentFont).ToSize();
                helper.Rectangle = new Rectangle(530, 552, fontSize.Width + 1, fontSize.Height);
                helper.MouseUp += new ObjectMouseEventHandle(kHelperBtn_Click);
                kDrawingBoard.AddControl(helper);
            }
        }

        /// <summary>
        /// 底部按钮：后台数据取完之前不可用
        /// </summary>
        private KButton NewButton(string text, Rectangle rectangle, ObjectMouseEventHandle click)
        {
            KButton button = new KButton();
            button.Text = text;
            button.Rectangle = rectangle;
            button.IsHand = true;
            button.Enable = false;
            button.Click += click;
            kDrawingBoard.AddControl(button);
            return button;
        }

        /// <summary>
        /// 研报：类型、日期标签，机构/作者/股票/行业/概念/评级页签和各页
        /// </summary>
        private void InitializeResearchObjects()
        {
            KLabel typeLabel = new KLabel();
            typeLabel.Text = "研报类型";
            fontSize = g.MeasureString(typeLabel.Text, defaultContentFont).ToSize();
            typeLabel.Rectangle = new Rectangle(285, 40, fontSize.Width + 1, fontSize.Height);
            kDrawingBoard.AddControl(typeLabel);

            KLabel startLabel = new KLabel();
            startLabel.Text = "起止日期";
            fontSize = g.MeasureString(startLabel.Text, defaultContentFont).ToSize();
            startLabel.Rectangle = new Rectangle(498, 40, fontSize.Width + 1, fontSize.Height);
            kDrawingBoard.AddControl(startLabel);

            KLabel toLabel = new KLabel();
            toLabel.Text = "至";
            fontSize = g.MeasureString(toLabel.Text, defaultContentFont).ToSize();
            toLabel.Rectangle = new Rectangle(655, 40, fontSize.Width + 1, fontSize.Height);
            kDrawingBoard.AddControl(toLabel);

            tabpage.Clear();
            kOrgTabPage = NewTabPage("研报机构", 0, new ObjectMouseEventHandle(kOrgTabPage_MouseClick));
            kOrgTabPage.IsMouseEnter = true;
            kOrgTabPage.IsClick = true;
            kDrawingBoard.currentSelectedTabPage = kOrgTabPage;
            NewTabPage("研报作者", 1, new ObjectMouseEventHandle(kAuthorTabPage_MouseClick));
            kStockTabPage = NewTabPage("股票", 2, new ObjectMouseEventHandle(kStockTabPage_Click));
            NewTabPage("行业", 3, new ObjectMouseEventHandle(kIndustryTabPage_MouseClick));
            NewTabPage("概念", 4, new ObjectMouseEventHandle(kConceptTabPage_MouseClick));
            NewTabPage("评级", 5, new ObjectMouseEventHandle(k6_MouseClick));

            // 作者页的分割线以机构页的右边为准，所以先建机构页
            InitializeOrganizationObject();
            InitializeAuthorObject();
            InitializeIndustryObject();
            InitializeConceptObject();
            InitializeRatingObject();
        }

        private KTabPage NewTabPage(string text, int index, ObjectMouseEventHandle click)
        {
            KTabPage page = new KTabPage();
            page.Rectangle = new Rectangle(18 + index * 125, 65, 125, 42);
            page.Text = text;
            page.SubText = "";
            page.IsHand = true;
            page.Click += click;
            ShowTabHint(page);
            kDrawingBoard.AddControl(page);
            tabpage.Add(page);
            return page;
        }

        /// <summary>
        /// 页签的摘要显示不下时，鼠标移上去用提示显示全部
        /// </summary>
        private void ShowTabHint(KTabPage tabPage)
        {
            tabPage.MouseEnter += delegate(object sender, ObjectMouseEventArgs e)
            {
                if (!string.IsNullOrEmpty(tabPage.SubText))
                {
                    tootip.Show(tabPage.SubText, this, tabPage.Rectangle.Left, tabPage.Rectangle.Bottom + 2, 3000);
                }
            };
            tabPage.MouseLeave += delegate(object sender, ObjectMouseEventArgs e)
            {
                tootip.Hide(this);
            };
        }

        /// <summary>
        /// 股票选择(新闻、公告、资讯、研报的股票页)：放在内容区，盖住画板的内容
        /// </summary>
        private void IniStockControl()
        {
            if (panelStock == null)
            {
                panelStock = new Panel();
                panelStock.Location = new Point(10, 107);
                panelStock.Size = new Size(this.ClientSize.Width - 20, this.ClientSize.Height - 139);
                panelStock.BackColor = Color.FromArgb(245, 245, 245);
                this.Controls.Add(panelStock);
            }
            if (importByManualControl1 == null)
            {
                importByManualControl1 = new ImportByManualControlNews();
                importByManualControl1.Dock = DockStyle.Fill;
                importByManualControl1.BlockElementChangedEvent += new TorroVan.Event.TreeListCustomEvent.BlockElementChangedHandle(importByManualControl1_BlockElementChangedEvent);
                panelStock.Controls.Add(importByManualControl1);
            }
            // 研报的股票页不是默认页，点页签时才显示
            if (searchType == "researchReport")
            {
                panelStock.SendToBack();
            }
            else
            {
                panelStock.BringToFront();
            }
        }

        /// <summary>
        /// 机构、作者的筛选输入框(研报)
        /// </summary>
        private void InitFilterTextBox()
        {
            orgFilterTextBox = new FilterTextBox();
            orgFilterTextBox.Location = new Point(140, 172);
            orgFilterTextBox.Size = new Size(200, 21);
            orgFilterTextBox.ForeColor = Color.Gray;
            orgFilterTextBox.DefaultNullText = "请输入机构名称";
            orgFilterTextBox.OnTreeListDataSearched += new TorroVan.Event.TreeListCustomEvent.TreeListGetBindDataEventHandle(OrgFilterData);
            orgFilterTextBox.OnFilterItemSelected += new TorroVan.Event.TreeListCustomEvent.TreeListFilterSelectItemEventHandle(stockFilterTextBox_OnFilterItemSelected);
            this.Controls.Add(orgFilterTextBox);

            textBoxAuthor = new FilterTextBox();
            textBoxAuthor.Location = new Point(140, 172);
            textBoxAuthor.Size = new Size(200, 21);
            textBoxAuthor.ForeColor = Color.Gray;
            textBoxAuthor.DefaultNullText = "请输入作者";
            textBoxAuthor.OnTreeListDataSearched += new TorroVan.Event.TreeListCustomEvent.TreeListGetBindDataEventHandle(AuthorFilterData);
            textBoxAuthor.OnFilterItemSelected += new TorroVan.Event.TreeListCustomEvent.TreeListFilterSelectItemEventHandle(textBoxAuthor_OnFilterItemSelected);
            this.Controls.Add(textBoxAuthor);

            // 只有研报的机构页、作者页显示它们
            orgFilterTextBox.SendToBack();
            textBoxAuthor.SendToBack();
        }

        /// <summary>
        /// 机构筛选的候选：各机构组里的机构，Id为"编号,名称"，按名称和拼音筛选
        /// </summary>
        private List<TreeListBindData> OrgFilterData()
        {
            List<TreeListBindData> list = new List<TreeListBindData>();
            foreach (KeyValuePair<string, List<OrgInstanceData>> group in orgDatas)
            {
                foreach (OrgInstanceData org in group.Value)
                {
                    TreeListBindData data = new TreeListBindData();
                    data.Id = org.ID + "," + org.Name;
                    data.Name = org.Name;
                    data.Key = org.Spell;
                    list.Add(data);
                }
            }
            return list;
        }

        /// <summary>
        /// 作者筛选的候选：作者字典里的作者，Id为作者名
        /// </summary>
        private List<TreeListBindData> AuthorFilterData()
        {
            List<TreeListBindData> list = new List<TreeListBindData>();
            foreach (KeyValuePair<string, string> author in authorDic)
            {
                TreeListBindData data = new TreeListBindData();
                data.Id = author.Key;
                data.Name = author.Key;
                data.Key = author.Value;
                list.Add(data);
            }
            return list;
        }
        #endregion

        #region 数据字典
        /// <summary>
        /// 作者名 -> 拼音简称
        /// </summary>
        private Dictionary<string, string> authorDic = new Dictionary<string, string>();

        /// <summary>
        /// 研报的数据：研报类型(类型树)、机构、作者、行业、概念、评级
        /// </summary>
        private void InitializeResearchData()
        {
            try
            {
                string json = ReadAdvancedSearchData("ReportTypeData.txt");
                if (!string.IsNullOrEmpty(json))
                {
                    AllTypeDataClassList types = JSONHelper.DeserializeObject<AllTypeDataClassList>(json);
                    foreach (AllTypeNodeDataClass data in types.records)
                    {
                        AppendTypeNode(data, null);
                    }
                }
                FillDictionary(ReadAdvancedSearchData("IndustryData.txt"), industryDic);
                FillDictionary(ReadAdvancedSearchData("ConceptData.txt"), conceptDic);
                json = ReadAdvancedSearchData("RatingData.txt");
                if (!string.IsNullOrEmpty(json))
                {
                    // 两组：评级、评级变化；显示名 -> 编号
                    AllTypeDataClassList ratings = JSONHelper.DeserializeObject<AllTypeDataClassList>(json);
                    Dictionary<string, string>[] targets = new Dictionary<string, string>[] { stockIndustryRatingDic, stockIndustryRatingChangeDic };
                    for (int i = 0; i < ratings.records.Count && i < targets.Length; i++)
                    {
                        foreach (AllTypeNodeDataClass rating in ratings.records[i].nodeList)
                        {
                            targets[i][rating.name] = rating.id;
                        }
                    }
                }
                json = ReadAdvancedSearchData("OrgData.txt");
                if (!string.IsNullOrEmpty(json))
                {
                    // 机构组名 -> 机构(编号、名称、获奖、拼音)，组内按拼音排
                    orgDatas = JSONHelper.DeserializeObject<Dictionary<string, List<OrgInstanceData>>>(json);
                    foreach (List<OrgInstanceData> orgs in orgDatas.Values)
                    {
                        orgs.Sort(new OrgInstanceCompare());
                    }
                }
                json = ReadAdvancedSearchData("AuthorData.txt");
                if (!string.IsNullOrEmpty(json))
                {
                    authorDic = JSONHelper.DeserializeObject<Dictionary<string, string>>(json);
                }
            }
            catch (Exception ex)
            {
                LogWriter.Write("高级搜索", "读取高级搜索研报数据出现异常,异常信息:" + ex.ToString(), LogScope.Error);
            }
        }

        /// <summary>
        /// 高级搜索的数据文件：S数据目录的优先，没有时用M数据目录的；都没有时空串
        /// </summary>
        private string ReadAdvancedSearchData(string fileName)
        {
            string path = app.SdataDir + "\\AdvancedSearch\\" + fileName;
            string path1 = app.MdataDir + "\\AdvancedSearch\\" + fileName;
            if (File.Exists(path))
            {
                return File.ReadAllText(path);
            }
            if (File.Exists(path1))
            {
                return File.ReadAllText(path1);
            }
            return string.Empty;
        }

        private static void FillDictionary(string json, Dictionary<string, string> dic)
        {
            if (string.IsNullOrEmpty(json))
            {
                return;
            }
            foreach (AllTypeNodeDataClass data in JSONHelper.DeserializeObject<AllTypeDataClassList>(json).records)
            {
                dic[data.id] = data.name;
            }
        }

        private void AppendTypeNode(AllTypeNodeDataClass data, DevExpress.XtraTreeList.Nodes.TreeListNode parent)
        {
            DevExpress.XtraTreeList.Nodes.TreeListNode node = ToolDropDownTree1.TreeView.AppendNode(new object[] { data.name }, parent);
            node.Tag = data.id;
            if (data.nodeList != null)
            {
                foreach (AllTypeNodeDataClass child in data.nodeList)
                {
                    AppendTypeNode(child, node);
                }
            }
        }
        #endregion

        #region 交互
        private void kComboxBox_Click(object sender, ObjectMouseEventArgs e)
        {
            menuDropDownStrip1.Show(this, new Point(kComboxBox.Rectangle.Left, kComboxBox.Rectangle.Bottom));
        }

        /// <summary>
        /// 选检索方式：标题检索或全文检索
        /// </summary>
        private void titleOrTextDropDownStrip_Click(object sender, EventArgs e)
        {
            titleOrText = sender == toolDropDownStrip1;
            kComboxBox.Text = titleOrText ? "标题检索" : "全文检索";
            menuDropDownStrip1.Hide();
        }

        /// <summary>
        /// 类型树收起时，类型框显示所选的类型
        /// </summary>
        private void menuDropDownStrip4_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            comboBoxEdit1.Text = string.Join(",", selectedTypeShow.ToArray());
        }

        private void textEditOrderName_GotFocus(object sender, EventArgs e)
        {
            if (textEditOrderName.ForeColor == Color.Gray)
            {
                textEditOrderName.Text = string.Empty;
                textEditOrderName.ForeColor = Color.Black;
            }
        }

        private void textEditOrderName_TextChanged(object sender, EventArgs e)
        {
            if (alarmLab.Visible && textEditOrderName.Text.Trim().Length > 0)
            {
                alarmLab.Visible = false;
                kDrawingBoard.Draw();
            }
        }
        #endregion

        #region 关闭时保存、打开时恢复
        /// <summary>
        /// 高级搜索窗口关闭时把当前条件存到本地(订阅窗体不存)
        /// </summary>
        private void SaveCloseData(object sender, FormClosedEventArgs e)
        {
            if (isOrderForm)
            {
                return;
            }
            string json = string.Empty;
            switch (searchType)
            {
                case "researchReport":
                    json = SaveResearchReportData();
                    break;
                case "news":
                    json = SaveNewSearchData();
                    break;
                case "laws":
                    json = SaveLawsData();
                    break;
                case "announcement":
                    json = SaveAnnouncementData();
                    break;
                case "web":
                    json = SaveWebSearchData();
                    break;
            }
            try
            {
                File.WriteAllText(currentLastSearchDataPath, json);
            }
            catch (Exception ex)
            {
                LogWriter.Write("高级搜索", "保存关闭时的搜索条件出现异常,异常信息:" + ex.ToString(), LogScope.Error);
            }
        }

        /// <summary>
        /// 恢复上次关闭时的条件(后台线程调用)
        /// </summary>
        private void RestoreCloseData()
        {
            if (!File.Exists(currentLastSearchDataPath))
            {
                return;
            }
            try
            {
                RestoreCloseData(File.ReadAllText(currentLastSearchDataPath));
            }
            catch (Exception ex)
            {
                LogWriter.Write("高级搜索", "读取关闭时的搜索条件出现异常,异常信息:" + ex.ToString(), LogScope.Error);
            }
        }

        /// <summary>
        /// 按该类别把条件恢复到刚建好的面板上(在界面线程)
        /// </summary>
        private void RestoreCloseData(string jsonString)
        {
            if (string.IsNullOrEmpty(jsonString))
            {
                return;
            }
            if (this.InvokeRequired)
            {
                this.Invoke(new RestoreSpecialDataDelegate(RestoreCloseData), jsonString);
                return;
            }
            switch (searchType)
            {
                case "researchReport":
                    RestoreResearchReport(jsonString);
                    break;
                case "news":
                    RestoreNews(jsonString);
                    break;
                case "laws":
                    RestoreLaws(jsonString);
                    break;
                case "announcement":
                    RestoreAnnouncement(jsonString);
                    break;
                case "web":
                    RestoreWeb(jsonString);
                    break;
            }
            kDrawingBoard.Draw();
        }
        #endregion
    }
}
