using System;
using System.Drawing;
using System.Windows.Forms;
using DraviNix;
using CyriTo;
using DorsaTec;
using Newtonsoft.Json;
using System.Web;

namespace LorreLio
{
    public partial class AdvancedSearchForm
    {
        /// <summary>
        /// 初始化机构页元素
        /// </summary>
        private void InitializeOrganizationObject()
        {
            //1.初始化机构页母层
            kDrawingBoard.KOrganizationForm = new KDiv(kDrawingBoard);
            kDrawingBoard.KOrganizationForm.Rectangle = new Rectangle(10, 107, this.ClientSize.Width - 20, this.ClientSize.Height - 139);
            kDrawingBoard.KOrganizationForm.BackColor = Color.FromArgb(245, 245, 245);
            kDrawingBoard.AddControl(kDrawingBoard.KOrganizationForm);

            //2.初始化分割线为机构(组)
            var kOrgRegionFromTopLine = new KLine();
            kOrgRegionFromTopLine.FirstPoint = new Point(10, 166);
            kOrgRegionFromTopLine.SecondPoint = new Point(kDrawingBoard.KOrganizationForm.Rectangle.Right, 166);
            kDrawingBoard.KOrganizationForm.AddControl(kOrgRegionFromTopLine);

            var kOrgRegionFromBottomLine = new KLine();
            kOrgRegionFromBottomLine.FirstPoint = new Point(10, 166 + 30);
            kOrgRegionFromBottomLine.SecondPoint = new Point(kDrawingBoard.KOrganizationForm.Rectangle.Right, 166 + 30);
            kDrawingBoard.KOrganizationForm.AddControl(kOrgRegionFromBottomLine);

            var kOrgCaptionLabel = new KLabel();
            kOrgCaptionLabel.Text = "请选择机构(组)";
            kOrgCaptionLabel.Font = defaultTitleFont;
            fontSize = g.MeasureString(kOrgCaptionLabel.Text, defaultTitleFont).ToSize();
            kOrgCaptionLabel.Rectangle = new Rectangle(orgXLocation[0], kOrgRegionFromTopLine.FirstPoint.Y + 10, fontSize.Width + 1, fontSize.Height);
            kDrawingBoard.KOrganizationForm.AddControl(kOrgCaptionLabel);

            //3.初始化已选择的机构区
            kSelectedOrgRegion = new KDiv(kDrawingBoard);
            kSelectedOrgRegion.Rectangle = new Rectangle(10, 107, this.ClientSize.Width - 20, 59);
            kSelectedOrgRegion.ClientRectangle = new Rectangle(orgSelectedLocation.X, orgSelectedLocation.Y, kSelectedOrgRegion.Rectangle.Width - 30, 44);
            kDrawingBoard.KOrganizationForm.AddControl(kSelectedOrgRegion);

            //4.初始化机构内容区
            kOrgContentRegion = new KDiv(kDrawingBoard);
            kOrgContentRegion.Rectangle = new Rectangle(11, 197, 766, 341);
            kOrgContentRegion.BackColor = Color.FromArgb(255, 255, 255);
            kOrgContentRegion.ClientRectangle = new Rectangle(25, yLocation, 728, 300);
            kDrawingBoard.KOrganizationForm.AddControl(kOrgContentRegion);

            //4.1新财富内容
            var kNewwealthLabel = new KLabel();
            kNewwealthLabel.Text = "机构组";
            kNewwealthLabel.Font = defaultTitleFont;
            fontSize = g.MeasureString(kNewwealthLabel.Text, defaultTitleFont).ToSize();
            kNewwealthLabel.Rectangle = new Rectangle(orgXLocation[0], yLocation, fontSize.Width + 1, fontSize.Height);
            kOrgContentRegion.AddControl(kNewwealthLabel);

            var kNewWealthSeparatorLine = new KLine();
            kNewWealthSeparatorLine.FirstPoint = new Point(orgXLocation[1], yLocation + 5);
            kNewWealthSeparatorLine.SecondPoint = new Point(this.ClientRectangle.Width - 35, yLocation + 5);
            kNewWealthSeparatorLine.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
            kOrgContentRegion.AddControl(kNewWealthSeparatorLine);

            var kNewwealthContentLabel = new KLabel();
            kNewwealthContentLabel.Text = "新财富";
            kNewwealthContentLabel.ForeColor = Color.Gray;
            fontSize = g.MeasureString(kNewwealthContentLabel.Text, defaultContentFont).ToSize();
            yLocation += 20;
            kNewwealthContentLabel.Rectangle = new Rectangle(orgXLocation[0] - 1, yLocation, fontSize.Width + 1, fontSize.Height);
            kOrgContentRegion.AddControl(kNewwealthContentLabel);

            KLinkButton linkButton;

            int k = 0;
            linkButton = new KLinkButton();
            linkButton.Text = "本届新财富最佳研究机构";
            linkButton.Tag = "T013002001";
            linkButton.MouseUp += linkButton_Click;
            fontSize = g.MeasureString(linkButton.Text, defaultContentFont).ToSize();
            linkButton.Rectangle = new Rectangle(orgXLocation[1], yLocation, fontSize.Width + 1, fontSize.Height);
            kOrgContentRegion.AddControl(linkButton);

            linkButton = new KLinkButton();
            linkButton.Text = "近两届新财富最佳研究机构";
            linkButton.Tag = "T013002002";
            linkButton.MouseUp += linkButton_Click;
            fontSize = g.MeasureString(linkButton.Text, defaultContentFont).ToSize();
            linkButton.Rectangle = new Rectangle(orgXLocation[2], yLocation, fontSize.Width + 1, fontSize.Height);
            kOrgContentRegion.AddControl(linkButton);

            //4.2机构内容

            yLocation += 20;
            var kBrokerOrginstitution = new KLabel();
            kBrokerOrginstitution.Text = "机构";
            kBrokerOrginstitution.Font = defaultTitleFont;
            fontSize = g.MeasureString(kBrokerOrginstitution.Text, defaultTitleFont).ToSize();
            kBrokerOrginstitution.Rectangle = new Rectangle(orgXLocation[0], yLocation, fontSize.Width + 1, fontSize.Height);
            kOrgContentRegion.AddControl(kBrokerOrginstitution);

            var kBrokerOrginstitutionSeparatorLine = new KLine();
            kBrokerOrginstitutionSeparatorLine.FirstPoint = new Point(orgXLocation[1], yLocation + 5);
            kBrokerOrginstitutionSeparatorLine.SecondPoint = new Point(this.ClientRectangle.Width - 35, yLocation + 5);
            kBrokerOrginstitutionSeparatorLine.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
            kOrgContentRegion.AddControl(kBrokerOrginstitutionSeparatorLine);
            yLocation += 20;

            k = 0;
            KLabel itemLabel;
            KLinkButton itemLinkButton;
            KPictureBox px;
            foreach (var item in this.orgDatas)
            {
                itemLabel = new KLabel();
                itemLabel.Text = item.Key;
                itemLabel.ForeColor = Color.Gray;
                fontSize = g.MeasureString(itemLabel.Text, defaultContentFont).ToSize();
                itemLabel.Rectangle = new Rectangle(orgXLocation[0] + 1, yLocation, fontSize.Width + 1, fontSize.Height);
                kOrgContentRegion.AddControl(itemLabel);

                #region 内容
                k = 0;
                for (int p = 0; p < item.Value.Count; p++)
                {
                    k++;
                    itemLinkButton = new KLinkButton();
                    itemLinkButton.Text = item.Value[p].Name.Trim();
                    itemLinkButton.Tag = item.Value[p].ID;
                    itemLinkButton.MouseUp += new ObjectMouseEventHandle(linkButton_Click);
                    fontSize = g.MeasureString(itemLinkButton.Text, defaultContentFont).ToSize();
                    itemLinkButton.Rectangle = new Rectangle(orgXLocation[k], yLocation, fontSize.Width + 1, fontSize.Height);
                    kOrgContentRegion.AddControl(itemLinkButton);

                    //奖项按钮
                    if (item.Value[p].Prize != string.Empty)
                    {
                        px = new KPictureBox();
                        px.MouseEnter += px_MouseEnter;
                        px.MouseLeave += px_MouseLeave;
                        px.Image = DraviNix.ClientCallBack.GetInstance().UIService.GetImage("AdvancedSearch\\Prize.png", new Point(0, 0), new Size(16, 16));
                        px.Rectangle = new Rectangle(itemLinkButton.Rectangle.Right + 2, yLocation - 1, 15, 15);
                        px.Text = item.Value[p].Prize;
                        kOrgContentRegion.AddControl(px);
                    }

                    if (k == 4 && p != item.Value.Count - 1)
                    {
                        yLocation += 20;
                        k = 0;
                    }
                }
                #endregion
                yLocation += 35;
            }
            kOrgContentRegion.ActualHeight = yLocation;
            kSelectedOrgRegion.Parent = kDrawingBoard.KOrganizationForm;
            kOrgContentRegion.Parent = kDrawingBoard.KOrganizationForm;
            kSelectedOrgRegion.BringToFront();
            kOrgContentRegion.BringToFront();
            if (yLocation > kOrgContentRegion.Rectangle.Bottom)
            {
                kOrgContentRegion.AutoScroll = true;
            }
        }

        /// <summary>
        /// 初始化行业页元素
        /// </summary>
        private void InitializeIndustryObject()
        {
            //1.初始化行业页母层
            kDrawingBoard.KIndustryForm = new KDiv(kDrawingBoard);
            kDrawingBoard.KIndustryForm.Visible = false;
            kDrawingBoard.KIndustryForm.Rectangle = new Rectangle(10, 107, this.ClientSize.Width - 20, this.ClientSize.Height - 139);
            kDrawingBoard.KIndustryForm.BackColor = Color.FromArgb(245, 245, 245);
            kDrawingBoard.AddControl(kDrawingBoard.KIndustryForm);

            //2.行业内容区界底部分割线
            KRectangle kindustryContentRegion = new KRectangle();
            kindustryContentRegion.Rectangle = new Rectangle(10, 166, 768, 376);
            kindustryContentRegion.BackColor = Color.White;
            kDrawingBoard.KIndustryForm.AddControl(kindustryContentRegion);

            KRectangle kindustryContentRegion1 = new KRectangle();
            kindustryContentRegion1.Rectangle = new Rectangle(20, 191, 748, 310);
            kDrawingBoard.KIndustryForm.AddControl(kindustryContentRegion1);

            var kindustryCaptionLabel = new KLabel();
            kindustryCaptionLabel.Text = "东财一级行业";
            fontSize = g.MeasureString(kindustryCaptionLabel.Text, defaultContentFont).ToSize();
            kindustryCaptionLabel.Rectangle = new Rectangle(25, 186, fontSize.Width + 1, fontSize.Height);
            kindustryCaptionLabel.BackColor = Color.White;
            kDrawingBoard.KIndustryForm.AddControl(kindustryCaptionLabel);

            //3.初始化已选择的行业区
            kSelectedIndustryRegion = new KDiv(kDrawingBoard);
            kSelectedIndustryRegion.Rectangle = new Rectangle(10, 107, this.ClientSize.Width - 20, 59);
            kSelectedIndustryRegion.ClientRectangle = new Rectangle(orgSelectedLocation.X, orgSelectedLocation.Y, kSelectedOrgRegion.Rectangle.Width - 30, 44);
            kDrawingBoard.KIndustryForm.AddControl(kSelectedIndustryRegion);


            //4.初始化行业内容区
            var kindustryContent = new KDiv(kDrawingBoard);
            kindustryContent.Rectangle = new Rectangle(20, 191, 748, 310);
            kindustryContent.ClientRectangle = new Rectangle(70, 211, 648, 260);
            kDrawingBoard.KIndustryForm.AddControl(kindustryContent);
            yLocation = 201;
            int i = 0;
            KLinkButton itemLinkButton;
            int round;
            foreach (var item in this.industryDic)
            {
                round = i % 4;
                itemLinkButton = new KLinkButton();
                itemLinkButton.Tag = item.Key;
                itemLinkButton.Text = item.Value;
                if (round == 0)
                {
                    yLocation += 23;
                    if (yLocation + 20 > kindustryContent.Rectangle.Bottom)
                    {
                        kindustryContent.ActualHeight = yLocation;
                    }
                }

                fontSize = g.MeasureString(itemLinkButton.Text, defaultContentFont).ToSize();
                itemLinkButton.Rectangle = new Rectangle(industryAndConceptXLocation[round], yLocation, fontSize.Width + 1, fontSize.Height + 10);
                itemLinkButton.Click += new ObjectMouseEventHandle(industrylinkButton_Click);
                kindustryContent.AddControl(itemLinkButton);
                i++;

                if (itemLinkButton.Rectangle.Bottom > kindustryContent.Rectangle.Bottom)
                {
                    kindustryContent.AutoScroll = true;
                }
            }
        }

        /// <summary>
        /// 初始化概念页元素
        /// </summary>
        private void InitializeConceptObject()
        {
            //1.初始化概念页母层
            kDrawingBoard.KConceptForm = new KDiv(kDrawingBoard);
            kDrawingBoard.KConceptForm.Visible = false;
            kDrawingBoard.KConceptForm.Rectangle = new Rectangle(10, 107, this.ClientSize.Width - 20, this.ClientSize.Height - 139);
            kDrawingBoard.KConceptForm.BackColor = Color.FromArgb(245, 245, 245);
            kDrawingBoard.AddControl(kDrawingBoard.KConceptForm);

            //2.概念内容区底部分割线
            KRectangle kConceptContentRegion = new KRectangle();
            kConceptContentRegion.Rectangle = new Rectangle(10, 166, 768, 376);
            kConceptContentRegion.BackColor = Color.White;
            kDrawingBoard.KConceptForm.AddControl(kConceptContentRegion);

            KRectangle kConceptContentRegion1 = new KRectangle();
            kConceptContentRegion1.Rectangle = new Rectangle(20, 191, 748, 310);
            kDrawingBoard.KConceptForm.AddControl(kConceptContentRegion1);

            var kConceptCaptionLabel = new KLabel();
            kConceptCaptionLabel.Text = "概念";
            fontSize = g.MeasureString(kConceptCaptionLabel.Text, defaultContentFont).ToSize();
            kConceptCaptionLabel.Rectangle = new Rectangle(25, 186, fontSize.Width + 1, fontSize.Height);
            kConceptCaptionLabel.BackColor = Color.White;
            kDrawingBoard.KConceptForm.AddControl(kConceptCaptionLabel);

            //3.初始化已选择的概念区
            kSelectedConceptRegion = new KDiv(kDrawingBoard);
            kSelectedConceptRegion.Rectangle = new Rectangle(10, 107, this.ClientSize.Width - 20, 59);
            kSelectedConceptRegion.ClientRectangle = new Rectangle(orgSelectedLocation.X, orgSelectedLocation.Y, kSelectedOrgRegion.Rectangle.Width - 30, 44);
            kDrawingBoard.KConceptForm.AddControl(kSelectedConceptRegion);


            //4.初始化概念内容区
            var kConceptContent = new KDiv(kDrawingBoard);
            kConceptContent.Rectangle = new Rectangle(20, 191, 748, 310);
            kConceptContent.ClientRectangle = new Rectangle(70, 211, 648, 260);
            kConceptContent.MouseMove += new ObjectMouseEventHandle(kConceptContentDiv_MouseMove);
            kDrawingBoard.KConceptForm.AddControl(kConceptContent);
            yLocation = 201;
            int i = 0;
            KLinkButton itemLinkButton;
            int round;
            foreach (var item in this.conceptDic)
            {
                round = i % 4;
                itemLinkButton = new KLinkButton();
                itemLinkButton.Tag = item.Key;
                itemLinkButton.Text = item.Value;
                if (round == 0)
                {
                    yLocation += 23;
                }

                fontSize = g.MeasureString(itemLinkButton.Text, defaultContentFont).ToSize();
                itemLinkButton.Rectangle = new Rectangle(industryAndConceptXLocation[round], yLocation, fontSize.Width + 1, fontSize.Height + 10);
                itemLinkButton.Click += new ObjectMouseEventHandle(conceptlinkButton_Click);
                kConceptContent.AddControl(itemLinkButton);
                i++;
            }
            kConceptContent.ActualHeight = yLocation;
            if (yLocation > kConceptContent.Rectangle.Bottom)
            {
                kConceptContent.AutoScroll = true;
            }
        }

        /// <summary>
        /// 初始化评级页元素
        /// </summary>
        private void InitializeRatingObject()
        {
            //1.初始化评级页母层
            kDrawingBoard.KRatingForm = new KDiv(kDrawingBoard);
            kDrawingBoard.KRatingForm.Visible = false;
            kDrawingBoard.KRatingForm.Rectangle = new Rectangle(10, 107, this.ClientSize.Width - 20, this.ClientSize.Height - 139);
            kDrawingBoard.KRatingForm.BackColor = Color.FromArgb(245, 245, 245);
            kDrawingBoard.AddControl(kDrawingBoard.KRatingForm);



            //2.股票或行业评级
            kStockIndustryRating = new KDiv(kDrawingBoard);
            kStockIndustryRating.Rectangle = new Rectangle(25, 110, 738, 23);
            kStockIndustryRating.ClientRectangle = new Rectangle(25, 110, 738, 23);
            kDrawingBoard.KRatingForm.AddControl(kStockIndustryRating);

            var kStockIndustryRA = new KLabel();
            kStockIndustryRA.Text = "股票或行业评级:";
            fontSize = g.MeasureString(kStockIndustryRA.Text, defaultContentFont).ToSize();
            kStockIndustryRA.Rectangle = new Rectangle(kStockIndustryRating.Rectangle.X, kStockIndustryRating.Rectangle.Y + 5, fontSize.Width + 1, fontSize.Height);
            kStockIndustryRating.AddControl(kStockIndustryRA);
            kStockIndustryRating.SendToBack();

            //3.行业评级变化
            var kind = new KLine();
            kind.FirstPoint = new Point(25, 138);
            kind.SecondPoint = new Point(this.ClientRectangle.Width - 25, 138);
            kind.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
            kDrawingBoard.KRatingForm.AddControl(kind);

            stockIndustryRatingChange = new KDiv(kDrawingBoard);
            stockIndustryRatingChange.Rectangle = new Rectangle(25, 141, 738, 23);
            stockIndustryRatingChange.ClientRectangle = new Rectangle(25, 141, 738, 23);
            kDrawingBoard.KRatingForm.AddControl(stockIndustryRatingChange);
            stockIndustryRatingChange.SendToBack();

            var stockIndustryRAChange = new KLabel();
            stockIndustryRAChange.Text = "股票或行业评级变化:";
            fontSize = g.MeasureString(stockIndustryRAChange.Text, defaultContentFont).ToSize();
            stockIndustryRAChange.Rectangle = new Rectangle(stockIndustryRatingChange.Rectangle.X,
                stockIndustryRatingChange.Rectangle.Y + 5, fontSize.Width + 1, fontSize.Height);
            stockIndustryRatingChange.AddControl(stockIndustryRAChange);

            //4.分割线
            var kin = new KLine();
            kin.FirstPoint = new Point(10, 166);
            kin.SecondPoint = new Point(778, 166);
            kDrawingBoard.KRatingForm.AddControl(kin);

            var rRegion = new KDiv(kDrawingBoard);
            rRegion.Rectangle = new Rectangle(10, 166, 768, 376);
            rRegion.ClientRectangle = new Rectangle(10, 166, 768, 376);
            rRegion.BackColor = Color.White;
            kDrawingBoard.KRatingForm.AddControl(rRegion);
            rRegion.SendToBack();

            KRectangle kcontenrIndustryRatingRegion = new KRectangle();
            kcontenrIndustryRatingRegion.Rectangle = new Rectangle(25, 190, 360, 262);
            kDrawingBoard.KRatingForm.AddControl(kcontenrIndustryRatingRegion);

            var kAllRA = new KLabel();
            kAllRA.Text = "股票或行业评级";
            fontSize = g.MeasureString(kAllRA.Text, defaultContentFont).ToSize();
            kAllRA.Rectangle = new Rectangle(160, 186, fontSize.Width + 1, fontSize.Height);
            kAllRA.BackColor = Color.White;
            kDrawingBoard.KRatingForm.AddControl(kAllRA);

            int y = 235;

            foreach (var item in this.stockIndustryRatingDic)
            {
                var item1 = new KCheckBox();
                item1.Text = item.Key;
                item1.Tag = item.Value;
                fontSize = g.MeasureString(item1.Text, defaultContentFont).ToSize();
                item1.Rectangle = new Rectangle(180, y, fontSize.Width + 26, fontSize.Height + 2);
                item1.MouseUp += checkbox_MouseUp;
                kDrawingBoard.KRatingForm.AddControl(item1);
                y += 25;
            }

            {
                KRectangle kstockIndustryRatingChangeRegion = new KRectangle();
                kstockIndustryRatingChangeRegion.Rectangle = new Rectangle(kcontenrIndustryRatingRegion.Rectangle.Right + 10, 190, 360, 262);
                kDrawingBoard.KRatingForm.AddControl(kstockIndustryRatingChangeRegion);

                var kAllRA1 = new KLabel();
                kAllRA1.Text = "股票或行业评级变化";
                fontSize = g.MeasureString(kAllRA1.Text, defaultContentFont).ToSize();
                kAllRA1.Rectangle = new Rectangle(525, 186, fontSize.Width + 1,
                    fontSize.Height);
                kAllRA1.BackColor = Color.White;
                kDrawingBoard.KRatingForm.AddControl(kAllRA1);

                y = 235;
                foreach (var item in this.stockIndustryRatingChangeDic)
                {
                    var item1 = new KCheckBox();
                    item1.Text = item.Key;
                    item1.Tag = item.Value;
                    fontSize = g.MeasureString(item1.Text, defaultContentFont).ToSize();
                    item1.Rectangle = new Rectangle(545, y, fontSize.Width + 26, fontSize.Height + 2);
                    item1.MouseUp += ratingChangeCheckbox_MouseUp;
                    kDrawingBoard.KRatingForm.AddControl(item1);
                    y += 25;
                }
            }
        }
    }
}
