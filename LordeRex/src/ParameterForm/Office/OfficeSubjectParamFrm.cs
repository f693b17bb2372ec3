/*
 * Offers a drop-down of indicator items for one parameter and writes the chosen item's number into
 * the parameter's default value. InitializeData builds the list through SetData, which reads
 * indicator mappings from a shared cache or, on a cache miss, from an XML file under the
 * application config directory. SetData keeps only the mappings whose ParameterName matches
 * DataType.Name and sorts them numerically. The item matching the current default is then
 * preselected, and each selection change is pushed to DataType.DefaultValue, DefaultValue and
 * _chengedEvent.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using LordeRex.Entity;
using LanraVel;
using CyriTo;

namespace LordeRex.ParameterForm.Office
{
    public partial class OfficeSubjectParamFrm : BaseUserControl
    {

        private List<DropDownItem> _DropDownItemList;
        public List<DropDownItem> DropDownItemList
        {
            get { return _DropDownItemList; }
            set { _DropDownItemList = value; }
        }
        public OfficeSubjectParamFrm()
        {
            InitializeComponent();
        }

        public override void InitializeData(LanraVel.ObjectParamter _objParam)
        {
            
            if (DataType != null)
            {
                DataType = _objParam;
            }
            // A new list is created before SetData, because SetData appends to DropDownItemList.
            DropDownItemList = new List<DropDownItem>();
            lblText.Text = DataType.Description;
            SetData();
            cbList.Properties.Items.AddRange(DropDownItemList);
            DropDownItem dropDown = null;
            // The first item whose Value equals the default's string form is selected. If none
            // matches, nothing is selected and DataType keeps its value.
            for (int i = 0; i < DropDownItemList.Count; i++)
            {
                if (DropDownItemList[i].Value == _objParam.DefaultValue.ToString())
                {
                    dropDown = DropDownItemList[i];
                    break;
                }
          
            }
            if (dropDown != null)
            {
                cbList.SelectedItem = dropDown;
            }
        }

        private void DropDownParamFrm_Load(object sender, EventArgs e)
        {
            
        }

        private void SetData()
        {
            
            DictionaryCache cache = new DictionaryCache();
            // The mapping list is cached under a fixed key, so every instance reads the same list.
            IList<IndicatorFunctionMap> indicatorFunctionMaplist = cache.Get("IndicatorFunctionMapping") as List<IndicatorFunctionMap>;
            if (indicatorFunctionMaplist == null)
            {
                IApp app = CyriTo.ServiceHelper.GetService<IApp>();
                string path = System.IO.Path.Combine(app.ConfigDir, @"Office\Schema\IndicatorFunctionMapping.xml");
                indicatorFunctionMaplist = XmlHelper<IndicatorFunctionMap> .XmlToEntityListByPath(path);
                // The expiry is sliding, so the cached list stays alive as long as it is read at
                // least once every five minutes.
                TimeSpan ts = new TimeSpan(0, 5, 0);
                cache.Set("IndicatorFunctionMapping", indicatorFunctionMaplist, CacheOptions.SlidingExpiration(ts));
            }

            foreach (IndicatorFunctionMap item in indicatorFunctionMaplist)
            {
                // Names are matched ignoring case.
                if (item.ParameterName.Equals(DataType.Name,StringComparison.OrdinalIgnoreCase))
                {
                    DropDownItem dropDown = new DropDownItem();
                    // The display text is the number and the item name, separated by two spaces.
                    dropDown.Name = string.Format("{0}  {1}", item.WindNumber, item.ItemName);
                    dropDown.Value = item.WindNumber;
                    DropDownItemList.Add(dropDown);
                }
            }

            // Values are compared as integers, so "9" sorts before "10". A value that is not an
            // integer makes int.Parse throw.
            DropDownItemList.Sort(new Comparison<DropDownItem>((item1, item2) =>
            {
                return int.Parse(item1.Value).CompareTo(int.Parse(item2.Value));
            }));

        }

        private void InitializeData()
        {
        }

        private void cbList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A cleared selection leaves the stored values unchanged but still raises
            // _chengedEvent.
            if (cbList.SelectedItem != null)
            {
                string value = (cbList.SelectedItem as DropDownItem).Value;
                DataType.DefaultValue = value;
                DefaultValue.Value = value;
            }
            if (_chengedEvent != null)
            {
                _chengedEvent(sender, e);
            }
        }
    }
}
