/*
 * Packs all saved templates into one string and unpacks such a string back into storage.
 * GetCommand writes the JSON list of template names, a "|" separator and a JSON map of templates.
 * SetCommand finds that separator with IndexOfSeparator, which skips any "|" inside JSON strings,
 * then deserializes and saves both halves.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace IxreBex.Utils
{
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
            StringBuilder strBuilder = new StringBuilder();
            // Failures are swallowed, so the result can be empty, or end right after the names and
            // separator if the template lookup throws.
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
                // The command is split at the first separator outside a JSON string; a command that
                // is empty or has nothing on one side of the separator is not saved.
                int index = IndexOfSeparator(command);
                string[] tempArray = index < 0 ? new string[0] : new string[] { command.Substring(0, index), command.Substring(index + 1) };
                if (tempArray.Length == 2 && tempArray[0].Length > 0 && tempArray[1].Length > 0)
                {
                    // Names are saved before the templates are parsed, so a bad second half still
                    // leaves the new names stored while the call returns false.
                    List<TemplateName> nameList = LanraVel.JSONHelper.DeserializeObject<List<TemplateName>>(tempArray[0]);
                    FilesHelper.SaveTemplateNames(nameList);
                    Dictionary<string, string> matchTemplate = LanraVel.JSONHelper.DeserializeObject<Dictionary<string, string>>(tempArray[1]);
                    FilesHelper.SaveAllTemplates(matchTemplate);
                }
            }
            catch (Exception)
            {
                return false;
            }

            // Also true when no usable separator was found and nothing was saved; false only when
            // parsing or saving threw, which includes a null command.
            return true;
        }

        /// <summary>
        /// Scans left to right, toggling a flag at each double quote and skipping the character
        /// after a backslash inside strings. For ["a|b"]|{} the "|" at index 3 lies inside quotes,
        /// so 7 is returned; -1 means there is no separator outside strings.
        /// </summary>
        private static int IndexOfSeparator(string command)
        {
            bool inString = false;
            for (int i = 0; i < command.Length; i++)
            {
                char c = command[i];
                if (inString)
                {
                    if (c == '\\') i++;
                    else if (c == '"') inString = false;
                }
                else if (c == '"') inString = true;
                else if (c == Spit1[0]) return i;
            }
            return -1;
        }
    }
}
