/*
 * Declares two private delegate types for this partial control class, grouped under a threading
 * region: one takes a URL string, the other an untyped data object.
 */
using System.Windows.Forms;
using CyriTo;
using PriroVel;
using SolveZa;
using EmGraph;
using TorroVan;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Views.Grid;

namespace RenmeDor
{
    public partial class QuotedPricesOfBonds : ControlBase, ISecurityCallBack
    {
        #region "multi theading"
        private delegate void OpenPageDelegate(string url);
        /// <summary>
        /// Data is typed as object, so a bound method must cast it itself.
        /// </summary>
        private delegate void SetDataForControl(object data);
        #endregion
    }
}
