// Stand-in for Excel's part in loading COM add-ins: the Application and its workbooks, the add-ins (OnConnection,
// ribbon, task-pane factory, OnStartupComplete; OnBeginShutdown and OnDisconnection on close), RTD, and what the
// add-in's VBA companion (FenmeVan.xla, not in the first commit) provides: its worksheet functions and macros are
// answered here the way those formulas would, through RTD and the add-in's own COM object (COMAddIn.Object).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ExcelStandIn;
using Extensibility;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Excel;

namespace ExcelHost
{
    public sealed class HostSession
    {
        public sealed class LoadedAddIn
        {
            public string ProgId;
            public object Instance;
            public AddInRecord Record;
            public RibbonHost Ribbon;
        }

        readonly ComRegistry registry;
        public readonly ApplicationClass App;
        public readonly HostWindow Window;
        public readonly RtdHost Rtd;
        public readonly List<LoadedAddIn> AddIns = new List<LoadedAddIn>();
        UdfLibrary udfs;
        bool closed;

        public HostSession(ComRegistry registry, string version)
        {
            this.registry = registry;
            App = new ApplicationClass(version);
            Window = new HostWindow(App);
            App.Hwnd = Window.Handle.ToInt32();
            Rtd = new RtdHost(registry, App, Window);
            Rtd.Refreshed += delegate { Window.RefreshView(); };
            Rtd.Failed += Window.ShowMessage;
            App.FunctionHandler = Function;
            App.MacroHandler = Macro;
            App.QuitRequested += delegate { if (!closed) Window.BeginInvoke((MethodInvoker)Window.Close); };
            Window.FormClosing += delegate { Shutdown(); };
        }

        /// <summary>Opens the given workbook (or a new one) and loads the add-ins (those of the registry when null).</summary>
        public void Start(string file, IList<string> addIns)
        {
            if (file != null) App.Workbooks.Open(file, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
            else App.Workbooks.Add(Type.Missing);
            udfs = new UdfLibrary(registry, Window.ShowMessage);
            foreach (string progId in addIns ?? registry.AddIns) Load(progId);
            Window.RefreshView();
        }

        /// <summary>Loads one COM add-in as Excel does at start; a failure is shown in the status bar (Excel disables the add-in).</summary>
        public LoadedAddIn Load(string progId)
        {
            var a = new LoadedAddIn { ProgId = progId, Record = new AddInRecord(progId) };
            try
            {
                a.Instance = registry.Create(progId);
                var ext = (IDTExtensibility2)a.Instance;
                Array custom = new object[0];
                ext.OnConnection(App, ext_ConnectMode.ext_cm_Startup, a.Record, ref custom);
                var ui = a.Instance as IRibbonExtensibility;
                if (ui != null)
                {
                    string xml = ui.GetCustomUI("Microsoft.Excel.Workbook");
                    if (!string.IsNullOrEmpty(xml))
                    {
                        a.Ribbon = new RibbonHost(a.Instance, Window.RibbonTabs);
                        a.Ribbon.CallbackFailed += Window.ShowMessage;
                        a.Ribbon.Load(xml);
                    }
                }
                var panes = a.Instance as ICustomTaskPaneConsumer;
                if (panes != null) panes.CTPFactoryAvailable(new PaneFactory(registry, Window));
                ext.OnStartupComplete(ref custom);
                AddIns.Add(a);
                Window.ShowMessage("加载项 " + progId + " 已加载");
            }
            catch (Exception ex)
            {
                Window.ShowMessage("加载项 " + progId + " 未能加载: " + (ex is TargetInvocationException ? ex.InnerException : ex).Message);
            }
            return a;
        }

        /// <summary>Presses a ribbon control of a loaded add-in.</summary>
        public bool Click(string controlId)
        {
            foreach (LoadedAddIn a in AddIns)
                if (a.Ribbon != null && a.Ribbon.Click(controlId)) return true;
            Window.ShowMessage("没有控件 " + controlId);
            return false;
        }

        /// <summary>Worksheet functions Excel leaves to add-ins: RTD, and the VBA add-in's EM_* functions.</summary>
        object Function(string name, object[] args, Range caller)
        {
            switch (name.ToUpperInvariant())
            {
                case "RTD":
                    return Rtd.Rtd(args, caller);
                case "EM_REALTIMEQUOT":
                    // the VBA add-in's real-time quote function: =RTD("EM.RTQ",,code,field)
                    if (args.Length < 2) return -2146826273;
                    return Rtd.Rtd(new object[] { "EM.RTQ", "", Scalar(args[0]), Scalar(args[1]) }, caller);
                case "EM_ST":
                    // the VBA add-in's special-topic function: the add-in's COM object fills the topic's table below the cell
                    return CallAddInObject("QuerySpecialTopic", caller, Array.ConvertAll(args, Scalar));
            }
            if (IxtaLio.EmFinancialFunction.Has(name))
                // the VBA add-in's statement functions (=EM_S_BALANCESTATEMENT(code,item,date,type) ...): the add-in's EM function engine
                return IxtaLio.EmFinancialFunction.Evaluate(name, Array.ConvertAll(args, a => a is Range ? ((Range)a).get_Value(Type.Missing) : a)) ?? -2146826246;
            if (name.StartsWith("EM_", StringComparison.OrdinalIgnoreCase) && IxtaLio.EmIndicatorFunction.Has(name))
                // the VBA add-in's indicator functions (=EM_CLOSE(code,date) ...): the add-in's EM function engine fetches the value
                return IxtaLio.EmIndicatorFunction.Evaluate(name, Array.ConvertAll(args, Scalar)) ?? -2146826246;
            if (udfs != null && udfs.Has(name)) return udfs.Call(name, args);
            return ApplicationClass.UnknownFunction;
        }

        /// <summary>A method of a loaded add-in's COM object (COMAddIn.Object), called late-bound as VBA does.</summary>
        object CallAddInObject(string method, params object[] args)
        {
            foreach (LoadedAddIn a in AddIns)
            {
                object o = a.Record.Object;
                if (o != null && o.GetType().GetMethod(method) != null)
                    return o.GetType().InvokeMember(method, BindingFlags.InvokeMethod, null, o, args);
            }
            return ApplicationClass.UnknownFunction;
        }

        static object Scalar(object a)
        {
            var r = a as Range;
            return r != null ? r.Value2 : a;
        }

        /// <summary>Application.Run of the VBA add-in's macros.</summary>
        object Macro(string name, object[] args)
        {
            string bare = name.Contains("!") ? name.Substring(name.LastIndexOf('!') + 1) : name;
            switch (bare)
            {
                case "FillRange":
                    // FillRange(target, formulas): the formula matrix goes into the target range
                    ((Range)args[0]).Formula = args[1];
                    return null;
            }
            throw new COMException("Cannot run the macro '" + name + "'. The macro may not be available in this workbook or all macros may be disabled.", unchecked((int)0x800A03EC));
        }

        /// <summary>Excel closing: the add-ins are told and disconnected, RTD servers end.</summary>
        public void Shutdown()
        {
            if (closed) return;
            closed = true;
            foreach (LoadedAddIn a in AddIns)
            {
                var ext = (IDTExtensibility2)a.Instance;
                Array custom = new object[0];
                try { ext.OnBeginShutdown(ref custom); } catch (Exception) { }
                try { ext.OnDisconnection(ext_DisconnectMode.ext_dm_HostShutdown, ref custom); } catch (Exception) { }
            }
            Rtd.Terminate();
        }
    }
}
