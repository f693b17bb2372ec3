/*
 * Keeps one in-memory record of custom indicator JSON text, with one string for each of the stock,
 * bond, fund and future categories. The record is loaded once from a file under the user info
 * directory, the first time the class is used. SaveCustomIndexJson replaces one category's text
 * and then rewrites the whole record to disk. GetCustomIndexJson reads only from memory and never
 * rereads the file. The state is static, so every caller shares it.
 */
using System.IO;
using CyriTo;
using LanraVel;
using QuateMex.Util;

namespace QuateMex
{
    public class CustomIndexStorage
    {
        public const string SAVEFILENAME = "customindex.dat";

        public static CustomIndexUserInfo CustomIndex
        {
            get { return CustomIndexStorage.customIndex; }
            set { CustomIndexStorage.customIndex = value; }
                
        }
        private static CustomIndexUserInfo customIndex;
        static CustomIndexStorage()
        {
            // The folder name is appended straight onto UserInfoDir, so that value is expected to
            // end with a path separator.
            string path = Authentication.UserInfoDir + @"CustomIndex\";
            if (File.Exists(path + SAVEFILENAME))
            {
                try
                {
                    // A file that fails to read or parse is ignored and leaves customIndex null.
                    // The first save then starts from an empty record.
                    customIndex = LanraVel.JSONHelper.DeserializeObject<CustomIndexUserInfo>(File.ReadAllText(path + SAVEFILENAME)); 
                }
                catch
                {

                }
            }
        }


        public static void SaveCustomIndexJson(string json, EnumIndicatorCategory indexType)
        {
            // Creating the record here lets a save work even when no file was loaded at startup.
            if (customIndex == null)
                customIndex = new CustomIndexUserInfo();
            // A category outside the four cases changes nothing, but the current record is still
            // serialized and written below.
            switch (indexType)
            {
                case EnumIndicatorCategory.STOCK:
                    customIndex.StockIndexData = json;
                    break;
                case EnumIndicatorCategory.BOND:
                    customIndex.BondIndexData = json;
                    break;
                case EnumIndicatorCategory.FUND:
                    customIndex.FundIndexData = json;
                    break;
                case EnumIndicatorCategory.FUTURE:
                    customIndex.FutureIndexData = json;
                    break;

            }
            string data = LanraVel.JSONHelper.SerializeObject(customIndex);
            string path = Authentication.UserInfoDir + @"CustomIndex\";
            // The folder is created on the first save. File.WriteAllText replaces any existing
            // file completely.
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
            File.WriteAllText(path + SAVEFILENAME, data);
        }
        /// <summary>
        /// Never returns null. It returns empty when nothing is loaded, when the category was never
        /// saved, or when the category is not one of the four handled.
        /// </summary>
        public static string GetCustomIndexJson(EnumIndicatorCategory indexType)
        {
            string retJson = string.Empty;
            if (customIndex != null)
            {
                switch (indexType)
                {
                    case EnumIndicatorCategory.STOCK:
                        retJson = customIndex.StockIndexData;
                        break;
                    case EnumIndicatorCategory.BOND:
                        retJson = customIndex.BondIndexData;
                        break;
                    case EnumIndicatorCategory.FUND:
                        retJson = customIndex.FundIndexData;
                        break;
                    case EnumIndicatorCategory.FUTURE:
                        retJson = customIndex.FutureIndexData;
                        break;
                }
            }
            if (retJson == null)
                retJson = string.Empty;
            return retJson;
        }
    }
}
