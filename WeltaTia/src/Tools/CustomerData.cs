/*
 * Packs all saved templates into one command string and restores templates from such a string. The
 * format is "name:length;" for each template, then the "#CONTENT" marker, then all contents joined
 * in the same order. SetCommand splits on the marker, slices the contents by the listed lengths,
 * saves the result and sets the shared sync flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using WeltaTia.Component;
using CyriTo;
using DraviNix;
using LanraVel;
namespace WeltaTia.Tools
{
    public class CustomerData
    {
        /// <summary>
        /// Computed when the object is created, from the user info directory and the template
        /// folder.
        /// </summary>
        string templatePath = Authentication.UserInfoDir + Entity.Const.TemplatePath;
        string delimiter1 = ":";
        string delimiter2 = ";";
        string contDelimiter = "#CONTENT";
         public CustomerData()
         {

         }

         public string GetCommand()
         {

             var dictionaryAll = FilesHelper.GetAllTemplate(templatePath);
             StringBuilder sbTemplateName = new StringBuilder();
             foreach (string key in dictionaryAll.Keys)
             {
                 // Two templates "A.FCT" with 5 characters and "B.FCT" with 3 give
                 // "A.FCT:5;B.FCT:3;#CONTENT" followed by 8 characters of content. Both loops walk
                 // the same keys in the same order, so each length lines up with its content.
                 string value = key + delimiter1 + dictionaryAll[key].Length.ToString() + delimiter2;
                 sbTemplateName.Append(value);
             }
             sbTemplateName.Append(contDelimiter);
             foreach (string key in dictionaryAll.Keys)
             {
                 sbTemplateName.Append(dictionaryAll[key]);
             }
             return sbTemplateName.ToString();

         }
        public bool SetCommand(string command)
        {
            // A reply that starts with "false", in any letter case, returns false and saves
            // nothing.
            if (!command.ToLower().StartsWith("false"))
            {
                string nameAndLength = string.Empty;
                string xmlTemplate = string.Empty;


                // More than two parts means the content itself contained the marker; the branch
                // below joins those parts back together.
                string[] arrTemp = command.Split(new string[] { contDelimiter }, StringSplitOptions.None);

                if (arrTemp.Length == 1)
                {
                    nameAndLength = arrTemp[0];
                    xmlTemplate = string.Empty;
                }
                else if (arrTemp.Length == 2)
                {
                    nameAndLength = arrTemp[0];
                    xmlTemplate = arrTemp[1];
                }
                else if (arrTemp.Length > 2)
                {
                    //支持自定义报表上的“内容”等关键字保存。
                    nameAndLength = arrTemp[0];
                    StringBuilder sbTemp = new StringBuilder();
                    for (int i = 1; i < arrTemp.Length; i++)
                    {
                        sbTemp.Append(arrTemp[i]);
                        sbTemp.Append(contDelimiter);
                    }
                    // Drops the marker that the loop appended after the last part.
                    sbTemp.Remove(sbTemp.Length - contDelimiter.Length, contDelimiter.Length);
                    xmlTemplate = sbTemp.ToString();
                }
                else
                {
                    nameAndLength = string.Empty;
                    xmlTemplate = string.Empty;
                }

                Dictionary<string, string> dictionaryAll = null;

                // Saves only when both the header and the content are non-empty. Otherwise it
                // still sets the flag and returns true.
                if (nameAndLength != string.Empty && xmlTemplate != string.Empty)
                {
                    dictionaryAll = new Dictionary<string, string>();
                    // The trailing ";" leaves a last empty piece, which fails the two-part check
                    // and is skipped.
                    string[] arrOne = nameAndLength.Split(new string[] { delimiter2 }, StringSplitOptions.None);
                    int startIndex = 0;
                    foreach (string temOne in arrOne)
                    {
                        string[] arrTwo = temOne.Split(new string[] { delimiter1 }, StringSplitOptions.None);
                        if (arrTwo.Length == 2)
                        {
                            string templateName = arrTwo[0];
                            int valueLength = 0;
                            string value = string.Empty;
                            // A length that does not parse gives an empty value and leaves
                            // startIndex where it is. A length running past the end of the content
                            // makes Substring throw.
                            if (int.TryParse(arrTwo[1], out valueLength))
                            {
                                value = xmlTemplate.Substring(startIndex, valueLength);
                                startIndex += valueLength;
                            }
                            else
                            {
                                value = string.Empty;
                            }
                            string temp = string.Empty;
                            // The first occurrence of a name wins, and entries with empty content
                            // are not kept.
                            if (!dictionaryAll.TryGetValue(templateName, out temp) && value != string.Empty)
                            {
                                dictionaryAll.Add(templateName, value);
                            }
                        }
                    }

                    //保存Template数据
                    FilesHelper.SaveTemplate(dictionaryAll, templatePath);
                }
               

                // Set on the shared sync object whenever the command is not a "false" reply.
                ClientCallBack.GetInstance().UserDataSync.IsUpdateResult = true;
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
