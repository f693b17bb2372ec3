using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Threading;
using CyriTo;
using LanraVel;
using LordeRex;
using LordeRex.Util;
using QuateMex.DataService;
using QuateMex.Entity;
using QuateMex.Util;

namespace Client.Tests.QuateMex
{
    /// <summary>
    /// An install folder as the program has it after sign-in: the global data package's catalogue files in
    /// data/sdata/NecessaryData (the ones the data stand-in ships), LordeRex's parameter types in data/mdata.
    /// </summary>
    static class QuateMexApp
    {
        /// <summary>The main window (registered as IApp) over a fresh install folder; dispose it at the end.</summary>
        public static ControlBaseForm Start(bool withCatalogue = true)
        {
            string dir;
            ControlBaseForm main = Client.Tests.CyriTo.CyriToApp.Start(out dir);
            Copy(TestFiles.BinPath("data"), Path.Combine(dir, "data"));
            if (withCatalogue)
            {
                Copy(TestFiles.BinPath(Path.Combine("stubdata", "globaldata", "NecessaryData")), Path.Combine(dir, "data", "sdata", "NecessaryData"));
            }
            ParameterTypeHelper.ParamTypeList = null;
            CreateParameter.ParamType = null;
            return main;
        }

        /// <summary>The catalogue's indicator with this code (as the indicator trees hand it out).</summary>
        public static Indicator Catalogue(EnumIndicatorCategory type, string code)
        {
            foreach (BindingType b in IndexStartService.GetIndexByModeType(type))
            {
                if (b.ID == code) return (Indicator)((Indicator)b.Entity).Clone();
            }
            throw new ArgumentException(code);
        }

        static void Copy(string from, string to)
        {
            Directory.CreateDirectory(to);
            foreach (string f in Directory.GetFiles(from)) File.Copy(f, Path.Combine(to, Path.GetFileName(f)), true);
            foreach (string d in Directory.GetDirectories(from)) Copy(d, Path.Combine(to, Path.GetFileName(d)));
        }
    }

    /// <summary>A grid's side of IndexDataService: keeps what comes back.</summary>
    class GridCallBack : IndexDataCallBack
    {
        public readonly List<GridBindingData> Results = new List<GridBindingData>();
        public readonly List<string> Errors = new List<string>();
        private readonly ManualResetEvent done = new ManualResetEvent(false);

        public GridCallBack(EnumIndicatorCategory type) { IndexType = type; IndexData = new DataTable(); }

        public DataTable IndexData { get; set; }
        public EnumIndicatorCategory IndexType { get; private set; }

        public void GetIndexDataCompleted(GridBindingData gbd)
        {
            lock (Results) Results.Add(gbd);
            done.Set();
        }

        public void AfterReceiveIndexData(int requestID) { }

        public void ShowIndexDataError(string msg, int requestID)
        {
            lock (Errors) Errors.Add(msg);
            done.Set();
        }

        public bool Wait() { return done.WaitOne(20000); }
    }
}
