using System.IO;
using CyriTo;
using LanraVel;
using LordeRex;
using LordeRex.Unit;
using LordeRex.Util;

namespace Client.Tests.LordeRex
{
    /// <summary>An install folder with the part's data files (data/mdata, data/sdata), registered as the program's paths.</summary>
    static class LordeRexApp
    {
        public static string Use(bool withData = true)
        {
            string dir = TestFiles.NewDir();
            if (withData) Copy(TestFiles.BinPath("data"), Path.Combine(dir, "data"));
            ServiceHelper.Register<IPathHelper>(new PathHelper { AppDir = dir + Path.DirectorySeparatorChar });
            if (ServiceHelper.GetService<IApp>() == null) AppHost.InitializeForOffice();
            ParameterTypeHelper.ParamTypeList = null;
            CreateParameter.ParamType = null;
            UnitDataHandle.UnitItems = null;
            return dir;
        }

        static void Copy(string from, string to)
        {
            Directory.CreateDirectory(to);
            foreach (string f in Directory.GetFiles(from)) File.Copy(f, Path.Combine(to, Path.GetFileName(f)));
            foreach (string d in Directory.GetDirectories(from)) Copy(d, Path.Combine(to, Path.GetFileName(d)));
        }
    }
}
