/*
 * Carries three strings, a reserve number, a macro name and a macro ID, and moves them to and from
 * a binary stream in one fixed order.
 */
using System;
using ZalroVo.Utility;
using System.IO;

namespace ZalroVo.Model.Entity.Formula
{
    [Serializable]
    public class OptionSetting : BaseFormula, ZalroVo.Entity.IRetrive<OptionSetting>
    {
        private string reserveNo;
        private string macroName;
        private string macroID;

        public OptionSetting(string reserveNo, string macroName, string macroID)
        {
            this.reserveNo = reserveNo;
            this.macroName = macroName;
            this.macroID = macroID;
        }

        public string ReserveNo
        {
            get { return reserveNo; }
            set { reserveNo = value; }
        }

        public string MacroName
        {
            get { return macroName; }
            set { macroName = value; }
        }

        public string MacroID
        {
            get { return macroID; }
            set { macroID = value; }
        }

        /// <summary>
        /// Writes the fields in the order ReserveNo, MacroName, MacroID. DeSerialize reads them
        /// back in that same order, so a change to either method must be made in both.
        /// </summary>
        public void Serialize(BinaryWriter bw)
        {
            CommonHelper.WriteString(bw, this.ReserveNo);
            CommonHelper.WriteString(bw, this.MacroName);
            CommonHelper.WriteString(bw, this.MacroID);
        }

        /// <summary>
        /// Leaves this instance untouched: it reads three strings from the reader's current
        /// position and returns a new OptionSetting built from them.
        /// </summary>
        public OptionSetting DeSerialize(BinaryReader br)
        {
            var stream = br;
            var ReserveNo = CommonHelper.ReadStringFromStream(stream);
            var MacroName = CommonHelper.ReadStringFromStream(stream);
            var MacroID = CommonHelper.ReadStringFromStream(stream);
            return new OptionSetting(ReserveNo, MacroName, MacroID);
        }
    }
}
