/*
 * Three global-namespace delegates, each returning nothing, that take indicator lists or a
 * DevExpress TreeListNode.
 */
using DevExpress.XtraTreeList.Nodes;
using ZalroVo.Entity;
using System.Collections.Generic;

public delegate void AddIndicator2CustomTree(List<MacroIndicator> indicators);

public delegate void BindIndicator2Grid(IEnumerable<MacroIndicator> indicators);

public delegate void GetTemptesFileIndicators(TreeListNode currentSelectedNode);
