/*
 * Declares callback delegate types for pushing refreshed data to views: Office tables with their
 * captions, grid tab pages to add or to refresh by tab key, and a table with a property list for
 * drawing a chart.
 */
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.Utils;
using System.Drawing.Drawing2D;
using DevExpress.XtraEditors.Drawing;

namespace TalreRo.Controls
{
    public delegate void RefreshOfficeData(System.Data.DataTable data, System.Data.DataTable captions);
    internal delegate void AddTabPages(SCGridTabControl.SCGridTabPage[] pages);
    internal delegate void RefreshTabPage(System.Collections.Generic.List<string> tabkeys, SCGridTabControl.SCGridTabPage tabpage);
    public delegate void DelegateDrawChart(System.Data.DataTable dt, System.Collections.Generic.List<TalreRo.SpecialAttribute.PropertiyName> propertyList);

}
