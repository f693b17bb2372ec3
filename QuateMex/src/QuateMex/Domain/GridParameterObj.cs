using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Xml.Serialization;

namespace QuateMex.Domain
{
    /// <summary>
    /// grid参数对象
    /// </summary>
    [Serializable]
    public class GridParameterObj : CsmParameterObj, IEditableObject
    {
        private string _CategoryAndIndName;
        /// <summary>
        /// 所属类别
        /// </summary>
        public string CategoryAndIndName
        {
            get { return _CategoryAndIndName; }
            set { _CategoryAndIndName = value; }
        }
        private string _MarginParameter;
        /// <summary>
        /// 边际化参数
        /// </summary>
        public string MarginParameter
        {
            get { return _MarginParameter; }
            set { _MarginParameter = value; }
        }
        /// <summary>
        /// Filled by GridParameterObjs as "#n". Records created through AddNew keep null here.
        /// </summary>
        private string _No;
        /// <summary>
        /// 序号
        /// </summary>
        public string No
        {
            get { return _No; }
            set { _No = value; }
        }
        private string _IndicatorName;
        /// <summary>
        /// 指标名称
        /// </summary>
        public string IndicatorName
        {
            get { return _IndicatorName; }
            set { _IndicatorName = value; }
        }
        private string _ParameterSet;
        /// <summary>
        /// 参数集
        /// </summary>
        public string ParameterSet
        {
            get { return _ParameterSet; }
            set { _ParameterSet = value; }
        }
        private string _ShowParameterSet;
        /// <summary>
        /// 显示参数集
        /// </summary>
        public string ShowParameterSet
        {
            get { return _ShowParameterSet; }
            set { _ShowParameterSet = value; }
        }
        private string _ShowNewParameterName;
        /// <summary>
        /// 显示新参数名称
        /// </summary>
        public string ShowNewParameterName
        {
            get { return _ShowNewParameterName; }
            set { _ShowNewParameterName = value; }
        }
        private string _ShowMarginParameter;
        /// <summary>
        /// 边际化参数
        /// </summary>
        public string ShowMarginParameter
        {
            get { return _ShowMarginParameter; }
            set { _ShowMarginParameter = value; }
        }
        private string _ShowDefaultValue;
        /// <summary>
        /// 参数值
        /// </summary>
        public string ShowDefaultValue
        {
            get { return _ShowDefaultValue; }
            set { _ShowDefaultValue = value; }
        }
        private string _IndexDescription;
        /// <summary>
        /// 说明
        /// </summary>
        public string IndexDescription
        {
            get { return _IndexDescription; }
            set { _IndexDescription = value; }
        }
        /// <summary>
        /// 合并所有上级参考绩效参数
        /// </summary>
        private string mergedRefParam;
        /// <summary>
        /// Holds the merged reference parameters of all parent records as one string. Nothing here
        /// builds or checks it.
        /// </summary>
        public string MergedRefParam
        {
            get { return mergedRefParam; }
            set { mergedRefParam = value; }
        }

        /// <summary>
        /// 默认构造
        /// </summary>
        public GridParameterObj()
        {
            // Rows built here are added through GridParameterObjs.Add and count as committed, so
            // cancelling an edit leaves them in the list.
            this.committed = true;
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="fRecords"></param>
        public GridParameterObj(GridParameterObjs fRecords)
        {
            // Links the record to its owning collection so CancelEdit can remove it. It starts
            // uncommitted, so cancelling before EndEdit drops the row.
            this._records = fRecords;
            this.committed = false;
        }
        /// <summary>
        /// 用于实现“取消”操作的类记录
        /// </summary>
        private GridParameterObj RecordCache
        {
            get
            {
                if (this.fRecordCache == null)
                {
                    this.fRecordCache = new GridParameterObj();
                }
                return this.fRecordCache;
            }
        }
        /// <summary>
        /// 开始编辑
        /// </summary>
        public void BeginEdit()
        {
            // Only sets a flag. No values are snapshotted, so cancelling does not restore earlier
            // field values.
            this.editing = true;
        }
        /// <summary>
        /// 取消编辑
        /// </summary>
        public void CancelEdit()
        {
            // Only a row from AddNew that has not had EndEdit yet is removed; the removal goes
            // through the collection and raises ItemDeleted.
            if (!this.committed)
            {
                ((IList)this._records).Remove(this);
            }
        }
        /// <summary>
        /// 结束编辑
        /// </summary>
        public void EndEdit()
        {
            // committed is never reset, so later cancels on this record never remove it.
            this.committed = true;
            this.editing = false;
        }
        #region 声  明
        private bool committed;	// 是否已经提交到集合里
        private bool editing;
        private GridParameterObjs _records;
        private GridParameterObj fRecordCache;	// 实现“取消”操作用的类记录
        #endregion
    }
}
