/*
 * Loads reference tables from JSON files on disk, parsing each file as a DataSet and returning its
 * first table. For the index tree, a missing file or any exception gives an empty DataTable. The
 * two special-topic queries return null in those cases instead. The two static tree loaders return
 * null without reading anything.
 */
namespace GalraNix.Helper
{
    using LanraVel;
    using GalraNix.Const;
    using GalraNix.Globals;
    using System;
    using System.Data;
    using System.IO;

    public class IndicatorDataHelper
    {
        public static DataTable LoadIndexTreeData()
        {
            DataTable table = new DataTable();
            try
            {
                // The path is built from the application folder, and the file is read whole into
                // memory before parsing.
                string path = Path.Combine(AppGlobal.App.AppDir, ConstPath.Sdata_IndextreeFolder);
                if (File.Exists(path))
                {
                    using (StreamReader reader = new StreamReader(path))
                    {
                        string data = reader.ReadToEnd();
                        DataSet set = JSONHelper.DeserializeObject<DataSet>(data);
                        // A DataSet with no tables, or a null result from parsing, throws here.
                        // The exception is logged and the empty table is returned.
                        table = set.Tables[0];
                        data = null;
                    }
                }
                return table;
            }
            catch (Exception exception)
            {
                LogHelper.Error(exception);
            }
            return table;
        }

        public static DataTable LoadSpecialStaticCategoryTreeData()
        {
            return null;
        }

        public static DataTable LoadSpecialStaticDetailTreeData()
        {
            return null;
        }

        public static DataTable QuerySpecialTopic()
        {
            try
            {
                var app = CyriTo.ServiceHelper.GetService<CyriTo.IApp>();
                var path = app.SdataDir + @"\NecessaryData\MOD_SS";
                // File.Exists returns false rather than throwing for an unreadable or invalid
                // path, so those cases also yield null.
                if (File.Exists(path))
                {
                    return JSONHelper.DeserializeObject<DataSet>(File.ReadAllText(path)).Tables[0];
                }
                return null;
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
                return null;
            }
        }

        public static DataTable QuerySpeicalTopicCatory()
        {
            try
            {
                var app = CyriTo.ServiceHelper.GetService<CyriTo.IApp>();
                var path = app.SdataDir + @"\NecessaryData\MOD_STC_ALL";
                if (File.Exists(path))
                {
                    return JSONHelper.DeserializeObject<DataSet>(File.ReadAllText(path)).Tables[0];
                }
                return null;
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
                return null;
            }
        }
    }
}
