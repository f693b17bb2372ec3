/*
 * Builds the author-selection panel on the custom drawing board and handles how the user adds and
 * drops selection chips (KSelectedButton) for organizations, industries, concepts, authors, author
 * groups, ratings and rating changes. Each category pairs a collection of current selections with
 * a region div that holds the chips and a Point field that acts as the layout cursor for the next
 * chip. Add methods place a chip at the cursor, wrapping to a new row where they check for it, and
 * move the cursor to the chip's right edge plus 8. Close handlers remove the chip, reset the
 * cursor and walk the region's drawable controls to lay out the remaining chips again. After a
 * change, the matching Set...TabSubText method refreshes that tab's caption, and organizations,
 * authors and concepts stop at 50 entries with a modal alert.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using CyriTo;
using System.Web;


namespace LorreLio
{
    public partial class AdvancedSearchForm : UserControl
    {
        /// <summary>
        /// Creates the hidden author div and adds it to the board, then fills it with rules,
        /// labels, the selected-author strip and the group links. It reads
        /// KOrganizationForm.Rectangle, so the organization panel must already exist. It also
        /// relies on g, orgXLocation, defaultTitleFont and authorSelectedLocation being set, and it
        /// uses the shared fontSize and yLocation fields as scratch, overwriting whatever they
        /// held.
        /// </summary>
        private void InitializeAuthorObject()
        {
            // Moves the WinForms author text box to the back of the z-order, behind its sibling
            // controls.
            this.textBoxAuthor.SendToBack();
            kDrawingBoard.KAuthorForm = new KDiv(kDrawingBoard);
            // Insets the panel 10px on each side and starts it at y=107, with the height reduced
            // by 139; a client width of 800 gives a panel 780 wide.
            kDrawingBoard.KAuthorForm.Rectangle = new Rectangle(10, 107, this.ClientSize.Width - 20, this.ClientSize.Height - 139);//分析师组合选择
            kDrawingBoard.KAuthorForm.BackColor = Color.FromArgb(245, 245, 245);
            kDrawingBoard.KAuthorForm.Visible = false;
            kDrawingBoard.AddControl(kDrawingBoard.KAuthorForm);

            // The two horizontal rules at y=166 and y=196 frame the "choose author" label row.
            // Their right end copies the organization panel's right edge, so both panels line up.
            KLine topLineForSearchWord = new KLine();
            topLineForSearchWord.FirstPoint = new Point(10, 166);
            topLineForSearchWord.SecondPoint = new Point(kDrawingBoard.KOrganizationForm.Rectangle.Right, 166);
            kDrawingBoard.KAuthorForm.AddControl(topLineForSearchWord);
            KLine bottomLineForSearchWord = new KLine();
            bottomLineForSearchWord.FirstPoint = new Point(10, 196);
            bottomLineForSearchWord.SecondPoint = new Point(kDrawingBoard.KOrganizationForm.Rectangle.Right, 196);
            kDrawingBoard.KAuthorForm.AddControl(bottomLineForSearchWord);

            // This 59px strip above the first rule holds the author chips. Its client rectangle
            // starts at authorSelectedLocation and is 30px narrower than the strip, and AddAuthor
            // wraps a chip to the next row once it would pass ClientRectangle.Right.
            kSelectedAuthorRegion = new KDiv(kDrawingBoard);
            kSelectedAuthorRegion.Rectangle = new Rectangle(10, 107, this.ClientSize.Width - 20, 59);
            kSelectedAuthorRegion.ClientRectangle = new Rectangle(authorSelectedLocation.X, authorSelectedLocation.Y, kSelectedAuthorRegion.Rectangle.Width - 30, 44);
            kDrawingBoard.KAuthorForm.AddControl(kSelectedAuthorRegion);

            KLabel lbAuthorLabel = new KLabel();
            lbAuthorLabel.Text = "请选择作者(组)";
            lbAuthorLabel.Font = this.defaultTitleFont;
            // Each label is sized to its measured text in the title font, with one extra pixel of
            // width.
            fontSize = g.MeasureString(lbAuthorLabel.Text, this.defaultTitleFont).ToSize();
            lbAuthorLabel.Rectangle = new Rectangle(orgXLocation[0], topLineForSearchWord.FirstPoint.Y + 10,
                fontSize.Width + 1, fontSize.Height);
            kDrawingBoard.KAuthorForm.AddControl(lbAuthorLabel);

            // yLocation is the row cursor inside the content region: the group-heading row sits at
            // 216, and each later row adds 20, so the link row sits at 236.
            yLocation = 216;
            kAuthorContentRegion = new KDiv(kDrawingBoard);
            // The white content region is a fixed 766x341 box whose top, at 197, is one pixel
            // below the lower rule at 196.
            kAuthorContentRegion.Rectangle = new Rectangle(11, 197, 766, 341);
            kAuthorContentRegion.BackColor = Color.FromArgb(255, 255, 255);
            kAuthorContentRegion.ClientRectangle = new Rectangle(25, yLocation, 728, 300);
            kDrawingBoard.KAuthorForm.AddControl(kAuthorContentRegion);

            KLabel lbOrgGroup = new KLabel();
            lbOrgGroup.Text = "机构组";
            lbOrgGroup.Font = this.defaultTitleFont;
            fontSize = g.MeasureString(lbOrgGroup.Text, this.defaultTitleFont).ToSize();
            lbOrgGroup.Rectangle = new Rectangle(orgXLocation[0], yLocation,
                fontSize.Width + 1, fontSize.Height);
            kAuthorContentRegion.AddControl(lbOrgGroup);

            // The dashed separator begins 10px right of the second column, sits 5px below the
            // heading row's top and ends 35px short of the control's right edge.
            KLine orgGroupSeperateLine = new KLine();
            orgGroupSeperateLine.FirstPoint = new Point(orgXLocation[1] + 10, yLocation + 5);
            orgGroupSeperateLine.SecondPoint = new Point(this.ClientRectangle.Width - 35, yLocation + 5);
            orgGroupSeperateLine.DashStyle = DashStyle.Dash;
            kAuthorContentRegion.AddControl(orgGroupSeperateLine);

            KLabel lbOrgNews = new KLabel();
            lbOrgNews.Text = "新财富";
            lbOrgNews.ForeColor = Color.Gray;
            // This label is measured with the title font but does not have that font assigned, so
            // the measured size may not match what it actually draws.
            fontSize = g.MeasureString(lbOrgNews.Text, this.defaultTitleFont).ToSize();
            yLocation += 20;
            lbOrgNews.Rectangle = new Rectangle(orgXLocation[0], yLocation,
                fontSize.Width + 1, fontSize.Height);
            kAuthorContentRegion.AddControl(lbOrgNews);


            #region 新财富
            // Each group link keeps a query expression (typecode AND authorPrizeInfo clauses) in
            // its Tag. authorGroupLinkButton_Click passes that string on as the selection id, with
            // the link text as its display name.
            KLinkButton lbgroup1 = new KLinkButton();
            lbgroup1.Text = "本届新财富最佳分析师";
            lbgroup1.Tag = "typecode:3 AND authorPrizeInfo:第十";
            // The handler is attached to MouseUp, so the group is added when the button is
            // released.
            lbgroup1.MouseUp += authorGroupLinkButton_Click;
            fontSize = g.MeasureString(lbgroup1.Text, this.defaultTitleFont).ToSize();
            lbgroup1.Rectangle = new Rectangle(orgXLocation[1], yLocation,
                fontSize.Width + 1, fontSize.Height);
            kAuthorContentRegion.AddControl(lbgroup1);

            KLinkButton lbgroup2 = new KLinkButton();
            lbgroup2.Text = "近两届新财富最佳分析师";
            lbgroup2.Tag = "typecode:3 AND authorPrizeInfo:新财富";
            lbgroup2.MouseUp += authorGroupLinkButton_Click;
            fontSize = g.MeasureString(lbgroup2.Text, this.defaultTitleFont).ToSize();
            // The second link goes in the third column on the same row as the first.
            lbgroup2.Rectangle = new Rectangle(orgXLocation[2], yLocation,
                fontSize.Width + 1, fontSize.Height);
            kAuthorContentRegion.AddControl(lbgroup2);
            #endregion


        }

        /// <summary>
        /// The filter box's id must hold an organization id and its display text separated by a
        /// comma; the text is cut at a second comma, and with no comma at all, reading items[1]
        /// throws.
        /// </summary>
        void stockFilterTextBox_OnFilterItemSelected(object sender, string id)
        {
            string[] items = id.Split(',');
            AddOrgSelectedItem(items[0], items[1]);

            // After the pick, the placeholder text is restored and focus moves to the drawing
            // board.
            this.orgFilterTextBox.DefaultNullText = "请输入机构名称";
            this.kDrawingBoard.Focus();
        }

       

        /// <summary>
        /// For authors the filter's id is the author's name itself, and it becomes the selection
        /// key.
        /// </summary>
        void textBoxAuthor_OnFilterItemSelected(object sender, string id)
        {
            AddAuthor(id);
            this.textBoxAuthor.DefaultNullText = "请输入作者";
            this.kDrawingBoard.Focus();
        }

        /// <summary>
        /// Toggling a rating checkbox adds a chip when it is checked. When it is unchecked, the
        /// handler finds the chip with the same text, lays out the other chips again on one row and
        /// removes that chip from the region and from selectedStockIndustryRating.
        /// </summary>
        void checkbox_MouseUp(object sender, ObjectMouseEventArgs e)
        {
            KCheckBox item = sender as KCheckBox;
            if (item != null)
            {
                if (item.IsChecked)
                {
                    // The Tag becomes the stored id and may be null if the checkbox Tag is not a
                    // string.
                    AddRating(item.Text, (item.Tag as string));
                }
                else
                {
                    KControlBase control = null;
                    // The cursor restarts at the first slot (170,110) and each kept chip is placed
                    // in order 8px apart. The cursor ends just after the last kept chip, which is
                    // where AddRating puts the next one. This row never wraps.
                    stockIndustryRatingSelectedLocation = new Point(170, 110);
                    foreach (KControlBase aControl in kStockIndustryRating.GetObjectsNeedToBeDraw())
                    {
                        if (aControl is KSelectedButton)
                        {
                            if (aControl.Text != item.Text)
                            {
                                aControl.Rectangle = new Rectangle(stockIndustryRatingSelectedLocation, aControl.Rectangle.Size);
                                stockIndustryRatingSelectedLocation = new Point(aControl.Rectangle.Right + 8, stockIndustryRatingSelectedLocation.Y);
                            }
                        }
                        
                        // The chip is matched by its visible text, so the checkbox text and the
                        // chip text must be identical; if several match, the last one wins.
                        if (aControl.Text == item.Text)
                        {
                            control = aControl;
                        }
                    }

                    if (control != null)
                    {
                        // Removal waits until the layout loop has finished;
                        // selectedStockIndustryRating is keyed by display name, the same key
                        // AddRating used.
                        kStockIndustryRating.RemoveControl(control);
                        selectedStockIndustryRating.Remove(control.Text);
                    }
                    SetRatingTabSubText();
                }
            }
        }

        /// <summary>
        /// Places a rating chip at the current cursor without checking width or duplicates. Adding
        /// the same name twice makes Dictionary.Add throw. A name measured at 40px becomes a 65x20
        /// chip at (170,110), and the cursor moves to (243,110).
        /// </summary>
        private void AddRating(string name, string id)
        {
            KSelectedButton SelectedButton = new KSelectedButton();
            SelectedButton.Text = name;
            SelectedButton.Tag = id;
            SelectedButton.BackColor = Color.White;
            SelectedButton.BorderColor = Color.Gray;
            // Chip text is measured on the board's buffer graphics with the content font, unlike
            // the panel labels, which use g and the title font.
            this.fontSize = this.kDrawingBoard.MyBuffer.Graphics.MeasureString(SelectedButton.Text, this.defaultContentFont).ToSize();
            SelectedButton.Rectangle = new Rectangle(stockIndustryRatingSelectedLocation.X, stockIndustryRatingSelectedLocation.Y,
            this.fontSize.Width + 25, 20);
            // The chip's close button routes to kStockIndustrySelectedButton_CloseClick, which
            // undoes this method's work.
            SelectedButton.CloseClick += new SelectedButtonCloseEventHandle(kStockIndustrySelectedButton_CloseClick);
            this.kStockIndustryRating.AddControl(SelectedButton);

            stockIndustryRatingSelectedLocation = new Point(SelectedButton.Rectangle.Right + 8, stockIndustryRatingSelectedLocation.Y);
            this.selectedStockIndustryRating.Add(name,id);

            // The caption refresh runs after the dictionary update, so it sees the new entry.
            SetRatingTabSubText();
        }

        /// <summary>
        /// Removes the clicked chip and its entry first, so the layout pass from (170,110) only
        /// moves the chips that remain. It then unchecks the matching checkbox on KRatingForm so
        /// the checkbox and the chips agree.
        /// </summary>
        private void kStockIndustrySelectedButton_CloseClick(object sender, ObjectMouseEventArgs args)
        {
            kStockIndustryRating.RemoveControl(args.Control);
            this.selectedStockIndustryRating.Remove(args.Control.Text);

            stockIndustryRatingSelectedLocation = new Point(170, 110);
            foreach (KControlBase control in kStockIndustryRating.GetObjectsNeedToBeDraw())
            {
                if (control is KSelectedButton)
                {
                    control.Rectangle = new Rectangle(stockIndustryRatingSelectedLocation, control.Rectangle.Size);
                    stockIndustryRatingSelectedLocation = new Point(control.Rectangle.Right + 8, stockIndustryRatingSelectedLocation.Y);
                }
            }

            // Only the first checkbox whose text equals the chip's text is unchecked, because the
            // loop breaks after it.
            foreach (KControlBase control in kDrawingBoard.KRatingForm.GetObjectsNeedToBeDraw())
            {
                if (control is KCheckBox && control.Text == args.Control.Text)
                {
                    KCheckBox item = control as KCheckBox;
                    item.IsChecked = false;
                    break;
                }
            }
            SetRatingTabSubText();
        }

        /// <summary>
        /// Same toggle logic as checkbox_MouseUp, but for the rating-change row: its first slot is
        /// (170,141), and it uses stockIndustryRatingChange and selectedStockIndustryRatingChange.
        /// </summary>
        void ratingChangeCheckbox_MouseUp(object sender, ObjectMouseEventArgs e)
        {
            KCheckBox item = sender as KCheckBox;
            if (item != null)
            {
                if (item.IsChecked)
                {
                    AddRatingChange(item.Text, (item.Tag as string));
                }
                else
                {
                    KControlBase control = null;
                    // The rating-change row has its own cursor and sits 31px below the rating row
                    // at y=110.
                    stockIndustryRatingChangeSelectedLocation = new Point(170, 141);
                    foreach (KControlBase aControl in stockIndustryRatingChange.GetObjectsNeedToBeDraw())
                    {
                        if (aControl is KSelectedButton)
                        {
                            if (aControl.Text != item.Text)
                            {
                                aControl.Rectangle = new Rectangle(stockIndustryRatingChangeSelectedLocation, aControl.Rectangle.Size);
                                stockIndustryRatingChangeSelectedLocation = new Point(aControl.Rectangle.Right + 8, stockIndustryRatingChangeSelectedLocation.Y);
                            }
                        }

                        if (aControl.Text == item.Text)
                        {
                            control = aControl;
                        }
                    }

                    if (control != null)
                    {
                        stockIndustryRatingChange.RemoveControl(control);
                        selectedStockIndustryRatingChange.Remove(control.Text);
                    }
                    SetRatingTabSubText();
                }
            }
        }

        /// <summary>
        /// Close handler for rating-change chips: it removes the chip and its entry, lays out the
        /// rest again from (170,141) and unchecks the matching checkbox. That checkbox is looked up
        /// on KRatingForm, as it is for ratings.
        /// </summary>
        void kStockIndustryChangeSelectedButton_CloseClick(object sender, ObjectMouseEventArgs args)
        {
            stockIndustryRatingChange.RemoveControl(args.Control);
            this.selectedStockIndustryRatingChange.Remove(args.Control.Text);

            stockIndustryRatingChangeSelectedLocation = new Point(170, 141);
            foreach (KControlBase control in stockIndustryRatingChange.GetObjectsNeedToBeDraw())
            {
                if (control is KSelectedButton)
                {
                    control.Rectangle = new Rectangle(stockIndustryRatingChangeSelectedLocation, control.Rectangle.Size);
                    stockIndustryRatingChangeSelectedLocation = new Point(control.Rectangle.Right + 8, stockIndustryRatingChangeSelectedLocation.Y);
                }
            }

            foreach (KControlBase control in kDrawingBoard.KRatingForm.GetObjectsNeedToBeDraw())
            {
                if (control is KCheckBox && control.Text == args.Control.Text)
                {
                    KCheckBox item = control as KCheckBox;
                    item.IsChecked = false;
                    break;
                }
            }
            SetRatingTabSubText();
        }

        /// <summary>
        /// Mirrors AddRating for the rating-change row. The cursor moves to the chip's right edge
        /// plus 8, and a duplicate name makes Dictionary.Add throw.
        /// </summary>
        private void AddRatingChange(string name, string id)
        {
            KSelectedButton SelectedButton = new KSelectedButton();
            SelectedButton.Text = name;
            SelectedButton.Tag = id;
            SelectedButton.BackColor = Color.White;
            SelectedButton.BorderColor = Color.Gray;
            SelectedButton.CloseClick += new SelectedButtonCloseEventHandle(kStockIndustryChangeSelectedButton_CloseClick);
            this.fontSize = this.kDrawingBoard.MyBuffer.Graphics.MeasureString(SelectedButton.Text, this.defaultContentFont).ToSize();
            SelectedButton.Rectangle = new Rectangle(stockIndustryRatingChangeSelectedLocation.X, stockIndustryRatingChangeSelectedLocation.Y,
            this.fontSize.Width + 25, 20);
            this.stockIndustryRatingChange.AddControl(SelectedButton);

            stockIndustryRatingChangeSelectedLocation = new Point(SelectedButton.Rectangle.Right + 8, stockIndustryRatingChangeSelectedLocation.Y);
            this.selectedStockIndustryRatingChange.Add(name, id);

            SetRatingTabSubText(); 
        }

        /// <summary>
        /// Each mouse-enter creates a new balloon tooltip from the picture box's Text, turning
        /// "&lt;br/&gt;" tags into line breaks. It shows the tooltip to the right of the control
        /// and above its top by the text height plus 30. With the top at 200 and text 36px tall,
        /// the tooltip appears at y=134, in coordinates relative to this control.
        /// </summary>
        void px_MouseEnter(object sender, ObjectMouseEventArgs e)
        {
            m_ToolTip = new ToolTip();
            string positionInfo = (sender as KPictureBox).Text;
            Rectangle rect = e.Control.Rectangle;
            Point location = new Point(rect.Right, e.Control.Rectangle.Top);

            string positionDescrition = positionInfo.Replace("<br/>","\n");
            fontSize = g.MeasureString(positionDescrition, this.defaultContentFont).ToSize();
            m_ToolTip.IsBalloon = true;
            // The delays are in milliseconds: the tooltip hides after 5s, appears after 1s and
            // reappears after 0.5s.
            m_ToolTip.AutoPopDelay = 5000; 
            m_ToolTip.InitialDelay = 1000; 
            m_ToolTip.ReshowDelay = 500; 
            m_ToolTip.BackColor = Color.White;
            m_ToolTip.ShowAlways = true;
            m_ToolTip.Show(positionDescrition, this, location.X, location.Y - fontSize.Height - 30);
        }

        /// <summary>
        /// Disposes the tooltip created by the last px_MouseEnter, so it relies on that handler
        /// having run first to set m_ToolTip.
        /// </summary>
        void px_MouseLeave(object sender, ObjectMouseEventArgs e)
        {
            m_ToolTip.Dispose();
        }

        /// <summary>
        /// An organization link's Tag holds its id, and links with a null or empty Tag are ignored.
        /// </summary>
        void linkButton_Click(object sender, ObjectMouseEventArgs e)
        {
            string id = e.Control.Tag as string;
            if (!string.IsNullOrEmpty(id))
            {
                AddOrgSelectedItem(id, e.Control.Text);
            }
        }

        /// <summary>
        /// Moving the mouse over the concept content div moves keyboard focus to the drawing board.
        /// </summary>
        private void kConceptContentDiv_MouseMove(object sender, ObjectMouseEventArgs e)
        {
            this.kDrawingBoard.Focus();
        }

        /// <summary>
        /// 点击新财富按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void authorGroupLinkButton_Click(object sender, ObjectMouseEventArgs e)
        {
            // The shared ClickLinekButtonLogic does the work, with the group's Tag as the id and
            // its text as the name. authorSelectedLocation is passed by ref, so group chips and
            // AddAuthor's chips share one cursor and flow together in kSelectedAuthorRegion.
            ClickLinekButtonLogic(this.selectedAuthorGroup, this.kSelectedAuthorRegion, new SelectedButtonClickDelegate(authorGroupSelectedButton_Click), e.Control.Tag as string, e.Control.Text, ref authorSelectedLocation);
            SetAuthorTabSubText();
        }

        /// <summary>
        /// 新财富按钮点击
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void authorGroupSelectedButton_Click(object sender, ObjectMouseEventArgs e)
        {
            // The clicked group chip's event goes to ClickSelectedButtonLogic with the same
            // dictionary, region and shared cursor, and the author tab caption is refreshed
            // afterwards.
            ClickSelectedButtonLogic(this.selectedAuthorGroup, this.kSelectedAuthorRegion, e, ref authorSelectedLocation);
            SetAuthorTabSubText();
        }

        /// <summary>
        /// Adds an organization chip only when the id is new and fewer than 50 are selected. At
        /// exactly 50 it shows an alert instead, and a duplicate id below the limit only triggers
        /// the redraw.
        /// </summary>
        private void AddOrgSelectedItem(string id,string text)
        {
            // selectedOrgID maps id to display text; the close handler removes entries by the id
            // stored in the chip's Tag.
            if (!selectedOrgID.ContainsKey(id) && selectedOrgID.Count<50)
            {
                selectedOrgID.Add(id, text);
                
                KSelectedButton SelectedButton = new KSelectedButton();
                SelectedButton.Text = text;
                SelectedButton.BackColor = Color.White;
                SelectedButton.BorderColor = Color.Gray;
                SelectedButton.Tag = id;
                this.fontSize = this.kDrawingBoard.MyBuffer.Graphics.MeasureString(SelectedButton.Text, this.defaultContentFont).ToSize();

                // Wraps when the chip (text width + 25) would pass the client's right edge. With
                // the right edge at 700, the cursor at x=650 and 40px of text, 650+65=715>700, so
                // the chip moves to (18, y+23). The region's ActualHeight and scrollbar layout are
                // then updated to the new row.
                if (orgSelectedLocation.X + this.fontSize.Width + 25 > this.kSelectedOrgRegion.ClientRectangle.Right)
                {
                    orgSelectedLocation = new Point(18, orgSelectedLocation.Y + 23);
                    this.kSelectedOrgRegion.ActualHeight = orgSelectedLocation.Y;
                    this.kSelectedOrgRegion.VScrollBar.ResetLayout(this.kSelectedOrgRegion.AutoScroll);
                }
                SelectedButton.Rectangle = new Rectangle(orgSelectedLocation.X, orgSelectedLocation.Y,
                 this.fontSize.Width + 25, 20);
                
                SelectedButton.CloseClick += new SelectedButtonCloseEventHandle(kSelectedButton_CloseClick);
                this.kSelectedOrgRegion.AddControl(SelectedButton);
                orgSelectedLocation = new Point(SelectedButton.Rectangle.Right + 8, orgSelectedLocation.Y);

                Rectangle selectedRec = SelectedButton.Rectangle;
                // Scrolling is switched on once a chip's top falls below the client area; this
                // path never switches it off.
                if (selectedRec.Y > this.kSelectedOrgRegion.ClientRectangle.Bottom && !this.kSelectedOrgRegion.AutoScroll)
                {
                    this.kSelectedOrgRegion.AutoScroll = true;
                }
                SetOrgTabSubText();
            }
            else if (selectedOrgID.Count == 50)
            {
                // The alert is modal, and the finally block disposes it even if showing it throws.
                AlertForm form = new AlertForm(false);
                try
                {
                    form.ShowInTaskbar = false;
                    form.AlertMessage = "机构已经选择最大50条, 不可再添加。";
                    form.ShowDialog();
                }
                finally
                {
                    if (form != null)
                        form.Dispose();
                }
            }
            // The redraw runs on every path, including a duplicate or a full list.
            kDrawingBoard.Draw();
        }

        /// <summary>
        /// 行业点击
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void industrylinkButton_Click(object sender, ObjectMouseEventArgs e)
        {
            AddIndustry(e.Control.Tag as string, e.Control.Text);
        }

        /// <summary>
        /// Adds an industry chip keyed by id, ignoring ids already selected. Unlike organizations,
        /// there is no 50-item limit, no alert and no redraw call here.
        /// </summary>
        private void AddIndustry(string id, string name)
        {
            string key = id;
            if (!selectedIndustryID.ContainsKey(key))
            {
                KSelectedButton SelectedButton = new KSelectedButton();
                SelectedButton.Text = name;
                SelectedButton.Tag = id;
                SelectedButton.BackColor = Color.White;
                SelectedButton.BorderColor = Color.Gray;
                this.fontSize = this.kDrawingBoard.MyBuffer.Graphics.MeasureString(SelectedButton.Text, this.defaultContentFont).ToSize();
                // Uses the same wrap rule as organizations: next row at x=18, 23px lower, with
                // ActualHeight set to the new row's y.
                if (industrySelectedLocation.X + this.fontSize.Width + 25 > this.kSelectedIndustryRegion.ClientRectangle.Right)
                {
                    industrySelectedLocation = new Point(18, industrySelectedLocation.Y + 23);
                    this.kSelectedIndustryRegion.ActualHeight = industrySelectedLocation.Y;
                    this.kSelectedIndustryRegion.Rectangle = this.kSelectedIndustryRegion.Rectangle;
                }
                SelectedButton.Rectangle = new Rectangle(industrySelectedLocation.X, industrySelectedLocation.Y,
                 this.fontSize.Width + 25, 20);
                SelectedButton.CloseClick += new SelectedButtonCloseEventHandle(industrySelectedButton_CloseClick);
                this.kSelectedIndustryRegion.AddControl(SelectedButton);

                // The dictionary stores the id with the chip text, the same id the close handler
                // reads back from Tag.
                selectedIndustryID.Add(key, SelectedButton.Text);

                industrySelectedLocation = new Point(SelectedButton.Rectangle.Right + 8, industrySelectedLocation.Y);
                Rectangle selectedRec = SelectedButton.Rectangle;
                if (selectedRec.Y > this.kSelectedIndustryRegion.ClientRectangle.Bottom && !this.kSelectedIndustryRegion.AutoScroll)
                {
                    this.kSelectedIndustryRegion.AutoScroll = true;
                }

                // Both the industry tab and the news-industry tab captions are refreshed, since
                // both are updated from this one selection.
                SetIndustryTabSubText();
                SetNewsIndustryTabSubText();
            }
        }

        /// <summary>
        /// Authors are stored by name in selectedAuthor, and empty names, duplicates and anything
        /// past 50 are skipped. At exactly 50 an alert is shown, and the board is redrawn on every
        /// path.
        /// </summary>
        private void AddAuthor(string name)
        {
            string key = name;
            if (!string.IsNullOrEmpty(key) && !selectedAuthor.Contains(key) && selectedAuthor.Count < 50)
            {
                KSelectedButton SelectedButton = new KSelectedButton();
                // An author chip has no Tag; its text is the only thing that identifies it.
                SelectedButton.Text = key;
                SelectedButton.BackColor = Color.White;
                SelectedButton.BorderColor = Color.Gray;
                this.fontSize = this.kDrawingBoard.MyBuffer.Graphics.MeasureString(SelectedButton.Text, this.defaultContentFont).ToSize();
                if (authorSelectedLocation.X + this.fontSize.Width + 25 > this.kSelectedAuthorRegion.ClientRectangle.Right)
                {
                    // Uses the same wrap rule as the other regions, on the cursor shared with the
                    // group chips.
                    authorSelectedLocation = new Point(18, authorSelectedLocation.Y + 23);
                    this.kSelectedAuthorRegion.ActualHeight = authorSelectedLocation.Y;
                    this.kSelectedAuthorRegion.Rectangle = this.kSelectedAuthorRegion.Rectangle;
                }
                SelectedButton.Rectangle = new Rectangle(authorSelectedLocation.X, authorSelectedLocation.Y,
                 this.fontSize.Width + 25, 20);
                SelectedButton.CloseClick += new SelectedButtonCloseEventHandle(authorSelectedButton_CloseClick);
                this.kSelectedAuthorRegion.AddControl(SelectedButton);

                // The name goes into the list only after the chip is in the region, and right
                // after it the cursor moves past the chip.
                selectedAuthor.Add(key);

                authorSelectedLocation = new Point(SelectedButton.Rectangle.Right + 8, authorSelectedLocation.Y);
                Rectangle selectedRec = SelectedButton.Rectangle;
                if (selectedRec.Y > this.kSelectedAuthorRegion.ClientRectangle.Bottom && !this.kSelectedAuthorRegion.AutoScroll)
                {
                    this.kSelectedAuthorRegion.AutoScroll = true;
                }
                SetAuthorTabSubText();
            }
            else if (selectedAuthor.Count == 50)
            {
                AlertForm form = new AlertForm(false);
                try
                {
                    form.ShowInTaskbar = false;
                    form.AlertMessage = "作者已经选择50条, 不可再添加。";
                    form.ShowDialog();
                }
                finally
                {
                    if (form != null)
                        form.Dispose();
                }
            }
            kDrawingBoard.Draw();
        }

        /// <summary>
        /// 概念点击
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void conceptlinkButton_Click(object sender, ObjectMouseEventArgs e)
        {
            AddConcept(e.Control.Tag as string, e.Control.Text);
        }

        /// <summary>
        /// Adds a concept chip keyed by id, up to 50, with an alert at exactly 50; unlike
        /// AddAuthor, it does not redraw the board at the end.
        /// </summary>
        private void AddConcept(string id, string name)
        {
            string key = id;
            if (!selectedConceptID.ContainsKey(key)  && selectedConceptID.Count <50)
            {
                KSelectedButton SelectedButton = new KSelectedButton();
                SelectedButton.Text = name;
                SelectedButton.Tag = id;
                SelectedButton.BackColor = Color.White;
                SelectedButton.BorderColor = Color.Gray;
                this.fontSize = this.kDrawingBoard.MyBuffer.Graphics.MeasureString(SelectedButton.Text, this.defaultContentFont).ToSize();
                // Uses the same wrap rule as organizations: the chip moves to x=18 on the next row
                // once text width + 25 would pass the client's right edge.
                if (conceptSelectedLocation.X + this.fontSize.Width + 25 > this.kSelectedConceptRegion.ClientRectangle.Right)
                {
                    conceptSelectedLocation = new Point(18, conceptSelectedLocation.Y + 23);
                    this.kSelectedConceptRegion.ActualHeight = conceptSelectedLocation.Y;
                    this.kSelectedConceptRegion.Rectangle = this.kSelectedConceptRegion.Rectangle;
                }
                SelectedButton.Rectangle = new Rectangle(conceptSelectedLocation.X, conceptSelectedLocation.Y,
                 this.fontSize.Width + 25, 20);
                SelectedButton.CloseClick += new SelectedButtonCloseEventHandle(conceptSelectedButton_CloseClick);
                this.kSelectedConceptRegion.AddControl(SelectedButton);

                // The id key here is the same value the close handler later reads from the chip's
                // Tag to remove the entry.
                selectedConceptID.Add(key, SelectedButton.Text);

                conceptSelectedLocation = new Point(SelectedButton.Rectangle.Right + 8, conceptSelectedLocation.Y);
                Rectangle selectedRec = SelectedButton.Rectangle;

                if (selectedRec.Y > this.kSelectedConceptRegion.ClientRectangle.Bottom && !this.kSelectedConceptRegion.AutoScroll)
                {
                    this.kSelectedConceptRegion.AutoScroll = true;
                }

                SetConceptTabSubText();
            }
            else if (selectedConceptID.Count == 50)
            {
                AlertForm form = new AlertForm(false);
                try
                {
                    form.ShowInTaskbar = false;
                    form.AlertMessage = "概念已经选择50条, 不可再添加。";
                    form.ShowDialog();
                }
                finally
                {
                    if (form != null)
                        form.Dispose();
                }
            }
        }

        /// <summary>
        /// Removes the industry chip and its dictionary entry, keyed by Tag, then lays out the
        /// remaining chips again from (18,110) with wrapping. Scrolling is switched on only when
        /// more than two rows are in use, and both related tab captions are refreshed.
        /// </summary>
        private void industrySelectedButton_CloseClick(object sender, ObjectMouseEventArgs args)
        {
            this.kSelectedIndustryRegion.RemoveControl(args.Control);
            selectedIndustryID.Remove(args.Control.Tag as string);
            industrySelectedLocation = new Point(18, 110);

            // line counts the rows used; it starts at 1 and goes up on each wrap, so three rows
            // give line=3 and turn scrolling on.
            int line = 1;
            foreach (KControlBase control in kSelectedIndustryRegion.GetObjectsNeedToBeDraw())
            {
                if (control is KSelectedButton)
                {
                    // The wrap check uses the chip's stored width, which already includes the 25px
                    // padding; the 8px gap is added only after placement.
                    if (industrySelectedLocation.X + control.Rectangle.Width > kSelectedIndustryRegion.ClientRectangle.Right)
                    {
                        industrySelectedLocation = new Point(18, industrySelectedLocation.Y + 23);
                        line++;
                    }
                    control.Rectangle = new Rectangle(industrySelectedLocation.X, industrySelectedLocation.Y, control.Rectangle.Width, control.Rectangle.Height);
                    industrySelectedLocation = new Point(control.Rectangle.Right + 8, industrySelectedLocation.Y);
                }
            }
            if (line > 2)
            {
                kSelectedIndustryRegion.AutoScroll = true;
            }
            else
            {
                kSelectedIndustryRegion.AutoScroll = false;
            }
            SetIndustryTabSubText();
            SetNewsIndustryTabSubText();
            
        }

        /// <summary>
        /// Same removal and layout as for industries, for concept chips: start at (18,110), wrap
        /// rows 23px apart, scroll when more than two rows.
        /// </summary>
        private void conceptSelectedButton_CloseClick(object sender, ObjectMouseEventArgs args)
        {
            this.kSelectedConceptRegion.RemoveControl(args.Control);
            this.selectedConceptID.Remove(args.Control.Tag as string);
            conceptSelectedLocation = new Point(18, 110);

            int line = 1;
            foreach (KControlBase control in kSelectedConceptRegion.GetObjectsNeedToBeDraw())
            {
                if (control is KSelectedButton)
                {
                    if (conceptSelectedLocation.X + control.Rectangle.Width > kSelectedConceptRegion.ClientRectangle.Right)
                    {
                        conceptSelectedLocation = new Point(18, conceptSelectedLocation.Y + 23);
                        line++;
                    }
                    control.Rectangle = new Rectangle(conceptSelectedLocation.X, conceptSelectedLocation.Y, control.Rectangle.Width, control.Rectangle.Height);
                    conceptSelectedLocation = new Point(control.Rectangle.Right + 8, conceptSelectedLocation.Y);
                }
            }
            if (line > 2)
            {
                kSelectedConceptRegion.AutoScroll = true;
            }
            else
            {
                kSelectedConceptRegion.AutoScroll = false;
            }

            SetConceptTabSubText();
        }

        /// <summary>
        /// Removes an organization chip, lays out the rest again from (18,110) with wrapping, and
        /// sets AutoScroll from the final row count before refreshing the tab caption.
        /// </summary>
        private void kSelectedButton_CloseClick(object sender, ObjectMouseEventArgs e)
        {
            this.kSelectedOrgRegion.RemoveControl(e.Control);
            string key = e.Control.Tag as string;
            // The key is checked first because Dictionary.Remove throws on a null key.
            if (!string.IsNullOrEmpty(key))
            {
                selectedOrgID.Remove(key);
            }
            orgSelectedLocation = new Point(18, 110);

            int line = 1;
            foreach (KControlBase control in kSelectedOrgRegion.GetObjectsNeedToBeDraw())
            {
                if (control is KSelectedButton)
                {
                    if (orgSelectedLocation.X + control.Rectangle.Width > kSelectedOrgRegion.ClientRectangle.Right)
                    {
                        orgSelectedLocation = new Point(18, orgSelectedLocation.Y + 23);
                        line++;
                    }
                    control.Rectangle = new Rectangle(orgSelectedLocation.X, orgSelectedLocation.Y, control.Rectangle.Width, control.Rectangle.Height);
                    orgSelectedLocation = new Point(control.Rectangle.Right + 8, orgSelectedLocation.Y);
                }
            }

            // With at most two rows, scrolling is switched off again; adding chips only ever
            // switches it on.
            if (line > 2)
            {
                this.kSelectedOrgRegion.AutoScroll = true;
            }
            else
            {
                this.kSelectedOrgRegion.AutoScroll = false;
            }
            SetOrgTabSubText();
        }
    }
}
