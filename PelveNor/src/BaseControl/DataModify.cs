/*
 * Declares two namespace-level delegate types: one taking a list of strings, the other taking no
 * arguments.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList.Nodes;
using QuateMex;
using System.Collections.Generic;
using System.Windows.Forms;
namespace PelveNor.BaseControl
{
    public delegate void PLModifyParams2(IList<string> modifyParams);

    public delegate void ReflashAccountDataHandler();
}
