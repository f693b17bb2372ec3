using System;
using System.Collections.Generic;
using System.Text;

namespace IxreBex.Utils
{
    /// <summary>
    /// Packs all saved screening templates into one text command and restores them from it; the
    /// command is the JSON name list, the separator, then the JSON name-to-template map.
    /// </summary>
    class CustomerData
    {
        /// <summary>
        /// 去转分割符
        /// </summary>
        private const string Spit1 = "|";

        /// <summary>
        /// 得到命令
        /// </summary>
        public string GetCommand()
        {
            // Any failure while reading or serializing is swallowed, so a partial command (for
            // example only the name list and separator) can be returned.
            StringBuilder strBuilder = new StringBuilder();
            try
            {
                List<TemplateName> nameList = FilesHelper.GetAllNamesToList();
                strBuilder.AppendFormat("{0}{1}", LanraVel.JSONHelper.SerializeObject(nameList), Spit1);
                Dictionary<string, string> matchTemplate = FilesHelper.GetAllTemplates(nameList);
                strBuilder.Append(LanraVel.JSONHelper.SerializeObject(matchTemplate));
            }
            catch (Exception)
            {
            }

            return strBuilder.ToString();
        }

        /// <summary>
        /// 设置命令
        /// </summary>
        public bool SetCommand(string command)
        {
            try
            {
                // Empty entries are dropped, so a command that is empty or has nothing on one side
                // of the separator gives fewer than two parts and nothing is saved.
                string[] tempArray = command.Split(new string[] { Spit1 }, StringSplitOptions.RemoveEmptyEntries);
                // A separator inside either JSON part yields more than two parts; the command is
                // then ignored but the method still returns true.
                if (tempArray.Length == 2)
                {
                    List<TemplateName> nameList = LanraVel.JSONHelper.DeserializeObject<List<TemplateName>>(tempArray[0]);
                    // Names are saved before the templates; if the template part fails to parse,
                    // the names are already written and the method returns false.
                    FilesHelper.SaveTemplateNames(nameList);
                    Dictionary<string, string> matchTemplate = LanraVel.JSONHelper.DeserializeObject<Dictionary<string, string>>(tempArray[1]);
                    FilesHelper.SaveAllTemplates(matchTemplate);
                }
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }
    }
}
