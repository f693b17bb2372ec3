/*
 * Each load-in rebuilds the page's state from the navigation parameters: a security code, a block
 * id, a '|'-separated list of info types and a title. The raw code and info-type texts are
 * remembered, so they are parsed again only when they change. The block id, when present, is
 * handed to the news list control instead of the code, and the parsed info-type list goes with
 * either one. The title feeds SetPageTitle, which falls back to its own default when the title is
 * empty.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using LorreNor;
using SolveZa;
using DalsaVexDataCore;
using SolveZa.Controls;
using DraviNix;


namespace AlnoRa
{
    /// <summary>
    /// News list page for one security code or for one block, filtered by info types.
    /// </summary>
    public class QuoteNewsListView : QuoteBaseView
    {
        #region var members

        /// <summary>
        /// Holds the last raw "code" text, so repeating the same text skips parsing; _Code is the
        /// number parsed from it.
        /// </summary>
        string _CodeStr = string.Empty;
        int _Code;

        string _BlockID = string.Empty;
        /// <summary>
        /// Holds the last raw "infotype" text; _InfoTypes is the list parsed from it.
        /// </summary>
        string _InfoMineOrgStrArray = string.Empty;
        List<InfoMineOrg> _InfoTypes;
        string _Title = string.Empty;
        CtrlNewsListView _newsListView;
        private System.ComponentModel.IContainer components;

        #endregion

        public QuoteNewsListView()
        {
            InitializeComponent();
            // Created once and cleared in place when the info-type text changes, so the same list
            // object goes to the control on every load-in.
            _InfoTypes = new List<InfoMineOrg>();
            _newsListView = new CtrlNewsListView();
            _newsListView.Dock = DockStyle.Fill;
            this.Controls.Add(_newsListView);
        }

        #region Override Methods

        public override void OnViewLoadIn(Hashtable parameters)
        {
            if (parameters.ContainsKey("code"))
            {
                // The code is re-parsed only when its text changes. Text that is not numeric
                // leaves _Code at 0.
                string tempCodeStr = parameters["code"].ToString();
                if (!string.Equals(tempCodeStr, _CodeStr))
                {
                    _CodeStr = tempCodeStr;
                    int.TryParse(_CodeStr, out _Code);
                }
            }
            else
            {
                // Clearing the remembered text means a later table that has the same code again is
                // parsed afresh.
                _CodeStr = string.Empty;
                _Code = 0;
            }

            if (parameters.ContainsKey("blockid"))
            {
                string tempBlockID = parameters["blockid"].ToString();
                // Customer block ids are normalized before comparing, so equivalent ids do not
                // count as a change.
                if (DataCenterCore.IsCustomerBlock(tempBlockID))
                {
                    tempBlockID = Dc.CheckCustomerBlockID(parameters["blockid"].ToString());
                }
                if (!string.Equals(tempBlockID, _BlockID))
                {
                    _BlockID = tempBlockID;
                }
            }
            else
            {
                // With no block id, the code branch below is the one taken.
                _BlockID = string.Empty;
            }

            if (parameters.ContainsKey("infotype"))
            {
                string tempInfoMineOrgStrArray = parameters["infotype"].ToString();
                if (!string.Equals(tempInfoMineOrgStrArray, _InfoMineOrgStrArray))
                {
                    _InfoMineOrgStrArray = tempInfoMineOrgStrArray;
                    _InfoTypes.Clear();
                    // Types are '|'-separated enum names, matched case-insensitively. Unparseable
                    // entries are dropped. Without "infotype", the previous filter list stays in
                    // effect.
                    string[] strInfoTypes = _InfoMineOrgStrArray.Split(new Char[] {'|'});
                    foreach (string strInfoType in strInfoTypes)
                    {
                        try
                        {
                            // Empty entries fail here too, so "A||B" yields at most two types.
                            InfoMineOrg infoType = (InfoMineOrg) Enum.Parse(typeof (InfoMineOrg), strInfoType, true);
                            _InfoTypes.Add(infoType);
                        }
                            //if its illegal, nothing just continue.
                        catch (Exception)
                        {
                        }
                    }
                }
            }
            if (parameters.ContainsKey("title"))
            {
                // A "title" key with empty text leaves _Title empty, and SetPageTitle then shows
                // its own fallback instead of the default set below.
                _Title = parameters["title"].ToString();
            }
            else
            {
                _Title = "滚动新闻";
            }
            // A block id takes precedence over the code.
            if (string.IsNullOrEmpty(_BlockID))
            {
                _newsListView.SetCode(_Code, _InfoTypes);
            }
            else
            {
                _newsListView.SetBlockID(_BlockID, _InfoTypes);
            }
            // The base load-in runs only after the control already has its code or block id and
            // its filter.
            base.OnViewLoadIn(parameters);
        }

        public override void OnViewLoadOut()
        {
            base.OnViewLoadOut();
        }

        #endregion

        protected override void SetPageTitle()
        {
            // Only an empty "title" parameter reaches this fallback, because a missing title is
            // replaced during load-in.
            string SetTitle = string.IsNullOrEmpty(_Title) ? "滚动资讯" : _Title;
            if (AppControlBase != null)
            {
                AppControlBase.SetPageTitle(GetControlBaseHandle(), SetTitle);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
    }
}
