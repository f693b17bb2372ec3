/*
 * Describes one macro indicator for display in a tree and for calculation: identity, names, dates,
 * source, table name, data frequencies, tree display fields and a list of formulas. Clone builds a
 * copy of every property, giving the copy its own formula list but sharing the formula objects
 * inside it. Serialize and DeSerialize are a pair that write and read a fixed sequence of fields
 * with a BinaryWriter and BinaryReader, so both must keep the same order and widths. Fields
 * outside that sequence are not stored and come back at their defaults, with Flag set to "0".
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace ZalroVo.Entity
{
    /// <summary>
    /// MircroIndicator数据实体对象
    /// </summary>
    [System.Serializable()]
    public class MacroIndicator : ICloneable
    {
        /// <summary>
        /// 索引
        /// </summary>
        private string _macroID;

        /// <summary>
        /// Clone copies this value, so a clone and its source carry the same MacroID; nothing in
        /// this class keeps ids unique.
        /// </summary>
        public string MacroID
        {
            get { return _macroID; }
            set { _macroID = value; }
        }

        /// <summary>
        /// CODE
        /// </summary>
        private string _macroCode;

        public string MacroCode
        {
            get { return _macroCode; }
            set { _macroCode = value; }
        }

        /// <summary>
        /// 名称
        /// </summary>
        private string _macroName;

        public string MacroName
        {
            get { return _macroName; }
            set { _macroName = value; }
        }

        /// <summary>
        /// 单位
        /// </summary>
        private string _unit;

        public string Unit
        {
            get { return _unit; }
            set { _unit = value; }
        }

        /// <summary>
        /// 起始时间
        /// </summary>
        private string _startDate;

        /// <summary>
        /// Kept as a string; no date parsing or format check happens in this class.
        /// </summary>
        public string StartDate
        {
            get { return _startDate; }
            set { _startDate = value; }
        }

        /// <summary>
        /// 最后更新时间
        /// </summary>
        private string _endDate;

        public string EndDate
        {
            get { return _endDate; }
            set { _endDate = value; }
        }

        /// <summary>
        /// 数据来源
        /// </summary>
        private string _dataSource;

        public string DataSource
        {
            get { return _dataSource; }
            set { _dataSource = value; }
        }

        /// <summary>
        /// 区间
        /// </summary>
        private string _region;

        public string Region
        {
            get { return _region; }
            set { _region = value; }
        }

        /// <summary>
        /// 对应的数据表名
        /// </summary>
        private string _tableName;

        public string TableName
        {
            get { return _tableName; }
            set { _tableName = value; }
        }

        /// <summary>
        /// 用户备注
        /// </summary>
        private string _userComment;

        public string UserComment
        {
            get { return _userComment; }
            set { _userComment = value; }
        }

        /// <summary>
        /// 标记备用
        /// </summary>
        private string _oldMacroID;

        public string OldMacroID
        {
            get { return _oldMacroID; }
            set { _oldMacroID = value; }
        }

        /// <summary>
        /// 备用
        /// </summary>
        private string _resverNo = "N2";

        /// <summary>
        /// Every new instance starts with "N2", including one built by DeSerialize, where the
        /// stored value then replaces it.
        /// </summary>
        public string ResverNo
        {
            get { return _resverNo; }
            set { _resverNo = value; }
        }
        /// <summary>
        /// 树节点类型
        /// </summary>
        private ZalroVo.Model.Enum.MacroDataType _treeType;

        public ZalroVo.Model.Enum.MacroDataType TreeType
        {
            get { return _treeType; }
            set { _treeType = value; }
        }

        /// <summary>
        /// 原始数据周期
        /// </summary>
        private ZalroVo.Model.Enum.DataFrequency _originalFrequency;

        public ZalroVo.Model.Enum.DataFrequency OriginalFrequency
        {
            get { return _originalFrequency; }
            set { _originalFrequency = value; }
        }

        /// <summary>
        /// 当前数据周期
        /// </summary>
        private ZalroVo.Model.Enum.DataFrequency _currFrequency;

        public ZalroVo.Model.Enum.DataFrequency CurrFrequency
        {
            get { return _currFrequency; }
            set { _currFrequency = value; }
        }
        /// <summary>
        /// 公式
        /// </summary>
        private List<Model.Entity.Formula.BaseFormula> _formulas;
        public List<Model.Entity.Formula.BaseFormula> Formulas
        {
            get { return _formulas; }
            set { _formulas = value; }
        }
        /// <summary>
        /// 在树中是否已选中
        /// </summary>
        private string _flag;
        /// <summary>
        /// DeSerialize sets this to "0" on every restored object, and Serialize never writes it, so
        /// any selected state is lost across a save and load.
        /// </summary>
        public string Flag
        {
            get { return _flag; }
            set { _flag = value; }
        }
        /// <summary>
        /// 父节点Code
        /// </summary>
        private string _parentCode;

        public string ParentCode
        {
            get { return _parentCode; }
            set { _parentCode = value; }
        }
        /// <summary>
        /// 显示当前数据周期
        /// </summary>
        private string _currentFrequencyText;
        
        public string CurrentFrequencyText
        {
            get { return _currentFrequencyText; }
            set { _currentFrequencyText = value; }
        }
        /// <summary>
        /// 备注
        /// </summary>
        private string _desc;

        public string Desc
        {
            get { return _desc; }
            set { _desc = value; }
        }

        /// <summary>
        /// Each new instance starts at -2; DeSerialize does not read this field, so restored
        /// objects keep -2, while Clone copies the current value.
        /// </summary>
        private int _imgIndex = -2;

        public int ImgIndex
        {
            get { return _imgIndex; }
            set { _imgIndex = value; }
        }

        /// <summary>
        /// 更新时间
        /// </summary>
        private string _updateTime;
        public string UpdateTime
        {
            get { return _updateTime; }
            set { _updateTime = value; }
        }
        #region ICloneable 成员

        /// <summary>
        /// Copies each property through its setter one at a time, so a newly added property must
        /// also be added here or the clone will hold its default.
        /// </summary>
        public object Clone()
        {
            MacroIndicator newMacroIndicator = new MacroIndicator();
            newMacroIndicator.CurrFrequency = this.CurrFrequency;
            newMacroIndicator.CurrentFrequencyText = this.CurrentFrequencyText;
            newMacroIndicator.DataSource = this.DataSource;
            newMacroIndicator.Desc = this.Desc;
            newMacroIndicator.EndDate = this.EndDate;
            newMacroIndicator.Flag = this.Flag;
            newMacroIndicator.ImgIndex = this.ImgIndex;
            newMacroIndicator.MacroCode = this.MacroCode;
            newMacroIndicator.MacroID = this.MacroID;
            newMacroIndicator.MacroName = this.MacroName;
            newMacroIndicator.OldMacroID = this.OldMacroID;
            newMacroIndicator.OriginalFrequency = this.OriginalFrequency;
            newMacroIndicator.ParentCode = this.ParentCode;
            newMacroIndicator.Region = this.Region;
            newMacroIndicator.ResverNo = this.ResverNo;
            newMacroIndicator.StartDate = this.StartDate;
            newMacroIndicator.TableName = this.TableName;
            newMacroIndicator.TreeType = this.TreeType;
            newMacroIndicator.Unit = this.Unit;
            newMacroIndicator.UserComment = this.UserComment;
            newMacroIndicator.UpdateTime = this.UpdateTime;
            // The new list holds the same BaseFormula references, so adding or removing formulas
            // on the copy leaves the source's list alone, but a change to a formula object shows
            // in both. A null list stays null on the copy.
            if (Formulas != null)
            {
                newMacroIndicator.Formulas = new List<Model.Entity.Formula.BaseFormula>(this.Formulas);
            }
            return newMacroIndicator;
        }

        /// <summary>
        /// Writes twelve strings through CommonHelper.WriteString, then the three enums as one byte
        /// each, then the formula list through CommonHelper.WriteObject. Flag, ParentCode,
        /// CurrentFrequencyText, Desc, ImgIndex and UpdateTime are not written. DeSerialize reads
        /// in exactly this order, so any change here needs the matching change there.
        /// </summary>
        public void Serialize(BinaryWriter bw)
        {
            ZalroVo.Utility.CommonHelper.WriteString(bw,this.MacroID);
            ZalroVo.Utility.CommonHelper.WriteString(bw, this.MacroCode);
            ZalroVo.Utility.CommonHelper.WriteString(bw, this.MacroName);
            ZalroVo.Utility.CommonHelper.WriteString(bw, this.Unit);
            ZalroVo.Utility.CommonHelper.WriteString(bw, this.StartDate);
            ZalroVo.Utility.CommonHelper.WriteString(bw, this.EndDate);
            ZalroVo.Utility.CommonHelper.WriteString(bw, this.DataSource);
            ZalroVo.Utility.CommonHelper.WriteString(bw, this.Region);
            ZalroVo.Utility.CommonHelper.WriteString(bw, this.TableName);
            ZalroVo.Utility.CommonHelper.WriteString(bw, this.UserComment);
            ZalroVo.Utility.CommonHelper.WriteString(bw, this.OldMacroID);
            ZalroVo.Utility.CommonHelper.WriteString(bw, this.ResverNo);
            // Each enum takes one byte, and the unchecked cast keeps only the low eight bits, so
            // values must stay within 0 to 255 to read back unchanged; 257, for example, would
            // come back as 1.
            bw.Write((byte)this.TreeType);
            bw.Write((byte)this.OriginalFrequency);
            bw.Write((byte)this.CurrFrequency);
            // Written last; DeSerialize reads it back with ReadObjectFromStream after the three
            // enum bytes and casts the result to the formula list type.
            ZalroVo.Utility.CommonHelper.WriteObject(bw, this.Formulas);
        }

        /// <summary>
        /// C# runs object initializer assignments in the order they are written, which is what
        /// makes these reads consume the stream in the same sequence Serialize wrote it. Members
        /// not read keep their defaults: ImgIndex stays -2, and ParentCode, CurrentFrequencyText,
        /// Desc and UpdateTime stay null.
        /// </summary>
        public static MacroIndicator DeSerialize(BinaryReader br)
        {
            return new MacroIndicator()
            {
                MacroID = ZalroVo.Utility.CommonHelper.ReadStringFromStream(br),
                MacroCode = ZalroVo.Utility.CommonHelper.ReadStringFromStream(br),
                MacroName = ZalroVo.Utility.CommonHelper.ReadStringFromStream(br),
                Unit = ZalroVo.Utility.CommonHelper.ReadStringFromStream(br),
                StartDate = ZalroVo.Utility.CommonHelper.ReadStringFromStream(br),
                EndDate = ZalroVo.Utility.CommonHelper.ReadStringFromStream(br),
                DataSource = ZalroVo.Utility.CommonHelper.ReadStringFromStream(br),
                Region = ZalroVo.Utility.CommonHelper.ReadStringFromStream(br),
                TableName = ZalroVo.Utility.CommonHelper.ReadStringFromStream(br),
                UserComment = ZalroVo.Utility.CommonHelper.ReadStringFromStream(br),
                OldMacroID = ZalroVo.Utility.CommonHelper.ReadStringFromStream(br),
                ResverNo = ZalroVo.Utility.CommonHelper.ReadStringFromStream(br),
                TreeType = (ZalroVo.Model.Enum.MacroDataType)br.ReadByte(),
                OriginalFrequency = (ZalroVo.Model.Enum.DataFrequency)br.ReadByte(),
                CurrFrequency = (ZalroVo.Model.Enum.DataFrequency)br.ReadByte(),
                Formulas = (List<ZalroVo.Model.Entity.Formula.BaseFormula>)ZalroVo.Utility.CommonHelper.ReadObjectFromStream(br),
                Flag = "0",
            };
        }
        #endregion

        
    }
}
