/*
 * Shows a feed's properties in a dialog and writes the user's edits back to the same
 * EssayGroupBase object. That object is passed to the constructor and stored before the form
 * loads. The Load handler skins the buttons and copies the object's fields into the controls,
 * selecting one of three update-mode radio buttons. The OK handler checks the custom name, then
 * writes the name, the update mode and, for custom mode, the interval back to that object. Cancel
 * leaves the object untouched.
 */
using System;
using LorreLio;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using CyriTo;

namespace RaltaZa
{
    public partial class FeedProperty : EMBaseForm
    {
        ImgHelper imgHelper = new ImgHelper();
        public FeedProperty()
        {
            InitializeComponent();

            // Load is hooked here so the handler runs after the parameterized constructor has
            // assigned feedBase, which the handler reads.
            this.Load += new EventHandler(FeedProperty_Load);
        }

        public FeedProperty(EssayGroupBase feedBase)
            : this()
        {
            // Because ": this()" runs first, the controls already exist when feedBase is set. The
            // default constructor leaves feedBase null, so Load fills nothing in.
            this.feedBase = feedBase;
        }

        EssayGroupBase feedBase;

        private void FeedProperty_Load(object sender, EventArgs e)
        {
            LoadImg();

            if (feedBase != null)
            {
                if (feedBase.IsSystem)
                {
                    // System feeds keep their name: the box still shows it, but it cannot be
                    // edited.
                    txtCustomName.Properties.ReadOnly = true;
                }

                txtCustomName.Text = feedBase.DisplayName;
                labFeedName.Text = feedBase.FeedTitle;
                labUri.Text = feedBase.Url;
                txtDescription.Text = feedBase.Description;
                labDateTime.Text = feedBase.PrevUpdateTime.ToString("yyyy-MM-dd HH:mm:ss");
                switch (feedBase.UpdateType)
                {
                    case UpdateCategory.ProviderSuggestion:
                        checkEditAdviceUpdate.Checked = true;
                        break;
                    case UpdateCategory.Custom:
                        checkEditCustomUpdate.Checked = true;
                        break;
                    // Any other UpdateType, including NoUpdate, selects the no-update radio
                    // button.
                    default:
                        checkEditNoUpdate.Checked = true;
                        break;
                }

                // A TTL of 0 is treated as "not supplied by the feed", so the text "未提供" is shown
                // instead of the number.
                if (feedBase.TTL == 0)
                {
                    labUpdateTimeFromRSS.Text = "未提供";
                }
                else
                {
                    labUpdateTimeFromRSS.Text = feedBase.TTL.ToString();
                }

                spinEditCustomUpdate.Value = feedBase.UpdateInterval;
            }
        }

        private void LoadImg()
        {
            rssButtonOK.BackgroundImage = imgHelper.DicBtnManageBookImgPick[ImageState.Normal];
            rssButtonOK.BtnMouseDownBackgroundImage = imgHelper.DicBtnManageBookImgPick[ImageState.MouserDown];
            rssButtonOK.BtnMouseHoverBackgroundImage = imgHelper.DicBtnManageBookImgPick[ImageState.MouserOver];
            rssButtonOK.BtnMouseLeaveBackgroundImage = imgHelper.DicBtnManageBookImgPick[ImageState.Normal];

            rssButtonCancel.BackgroundImage = imgHelper.DicBtnManageBookImgPick[ImageState.Normal];
            rssButtonCancel.BtnMouseDownBackgroundImage = imgHelper.DicBtnManageBookImgPick[ImageState.MouserDown];
            rssButtonCancel.BtnMouseHoverBackgroundImage = imgHelper.DicBtnManageBookImgPick[ImageState.MouserOver];
            rssButtonCancel.BtnMouseLeaveBackgroundImage = imgHelper.DicBtnManageBookImgPick[ImageState.Normal];
        }

        private void rssButtonOK_Click(object sender, EventArgs e)
        {
            // Whitespace-only names count as empty. The red error label appears, the dialog stays
            // open and feedBase is unchanged.
            if (string.IsNullOrEmpty(txtCustomName.Text.Trim()))
            {
                labErrorMessage.Visible = true;
                return;
            }

            feedBase.DisplayName = txtCustomName.Text.Trim();
            if (checkEditAdviceUpdate.CheckState == CheckState.Checked)
            {
                feedBase.UpdateType = UpdateCategory.ProviderSuggestion;
            }
            else if (checkEditCustomUpdate.CheckState == CheckState.Checked)
            {
                feedBase.UpdateType = UpdateCategory.Custom;
                // Only custom mode stores the spinner's interval, which the designer limits to
                // 1–1000 minutes. The other modes keep the previous UpdateInterval.
                feedBase.UpdateInterval = Convert.ToInt32(spinEditCustomUpdate.Value);
            }
            else if (checkEditNoUpdate.CheckState == CheckState.Checked)
            {
                feedBase.UpdateType = UpdateCategory.NoUpdate;
            }

            // When the form is shown with ShowDialog, setting DialogResult closes it, so no Close
            // call is needed here.
            this.DialogResult = DialogResult.OK;
        }

        private void rssButtonCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
    }
}
