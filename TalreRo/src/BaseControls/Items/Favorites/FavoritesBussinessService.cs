/*
 * Converts the favorites binding list to and from a flat text command, and saves an edited list to
 * the favorites file. GetCommand loads the list through FavoritesBussiness and joins seven fields
 * per entry with commas, separating entries with pipes. SetCommand splits such text back into
 * BindingType objects and writes their serialized form to CommonContant.FavoritesDir. The two
 * methods share only the separator constants, so the field order in both must stay the same.
 */
using System;
using System.Collections.Generic;
using LanraVel;
using TalreRo.Controls.Items.Favorites;
using TalreRo.SpecialCommon;
using System.IO;
using System.Text;


namespace TalreRo.BaseControls.Items.Favorites
{
    public class FavoritesBussinessService
    {
        private const string Spit1 = "|";
        private const string Spit2 = ",";

        /// <summary>
        /// 获取收藏命令信息
        /// </summary>
        /// <returns></returns>
        public string GetCommand()
        {
            FavoritesBussiness fb = new FavoritesBussiness();
            fb.InitGetObject(); //获取报表集合
            List<BindingType> lbt = fb.BindingTypes;

            // Starting from null lets the first entry go in without a leading pipe, and an empty
            // list returns an empty string.
            StringBuilder sb = null;
            foreach (var bt in lbt)
            {
                if (sb == null)
                {
                    sb = new StringBuilder();
                }
                else
                {
                    sb.Append(Spit1);
                }

                sb.Append(bt.ID);
                sb.Append(Spit2);
                sb.Append(bt.Name);
                sb.Append(Spit2);
                sb.Append(bt.ParentID);
                sb.Append(Spit2);
                sb.Append(bt.Category);
                sb.Append(Spit2);
                sb.Append(bt.CategoryCode);
                sb.Append(Spit2);
                sb.Append(bt.QuotoTemplateType);
                sb.Append(Spit2);
                sb.Append(bt.OrderNum);
                // Every field, the last included, is followed by a comma, so two entries give
                // "1,A,0,C,CC,T,3,|2,B,1,C,CC,T,4,".
                sb.Append(Spit2);
            }

            return sb == null ? string.Empty : sb.ToString();
        }

        /// <summary>
        /// 设置文件
        /// </summary>
        /// <returns></returns>
        public bool SetCommand(string command)
        {
            try
            {
                List<BindingType> lbt = new List<BindingType>();

                var vars = command.Split(new string[] { Spit1 }, StringSplitOptions.RemoveEmptyEntries);
                foreach (var v in vars)
                {
                    // None keeps empty fields so each value stays at its position, and the
                    // trailing comma only adds an unused eighth element.
                    var var = v.Split(new string[] { Spit2 }, StringSplitOptions.None);
                    if (var.Length > 0)
                    {
                        BindingType bt = new BindingType();

                        bt.ID = var[0];
                        bt.Name = var[1];
                        bt.ParentID = var[2];
                        bt.Category = var[3];
                        bt.CategoryCode = var[4];
                        bt.QuotoTemplateType = var[5];
                        // An entry with fewer than seven fields or a non-numeric order number
                        // throws, which is caught below, so nothing is written.
                        bt.OrderNum = Convert.ToInt32(var[6]);

                        lbt.Add(bt);
                    }
                }

                // The file is written only after every entry has parsed, replacing the whole
                // favorites file.
                File.WriteAllText(CommonContant.FavoritesDir, FavoritesBussiness.Serialize(lbt));
            }
            catch
            {
                // A null command, a short entry or a write failure all report false instead of
                // throwing.
                return false;
            }

            return true;
        }
    }
}
