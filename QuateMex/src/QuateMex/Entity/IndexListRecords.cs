/*
 * Defines one row type and a bindable collection for a grid of indicator rows. IndexListRecord
 * holds one row's settings: mostly trimmed strings, plus parameter tables and lists. It implements
 * IEditableObject, so a bound grid can begin, cancel and end edits using a private snapshot
 * record. IndexListRecords stores rows through CollectionBase and numbers new rows "#n" in Add. It
 * raises ListChanged for inserts and deletes. It fires deleteListOneEvent when a row is removed
 * through Remove or RemoveByNo. A row keeps a reference to its collection so that CancelEdit can
 * take an unfinished new row back out.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using LanraVel;
using System.Windows.Forms;
using System.Xml.Serialization;
using QuateMex.Util;
using QuateMex.Domain;

namespace QuateMex.Entity
{
    [Serializable()]
    public class IndexListRecord : IEditableObject
    {
        /// <summary>
        /// Set by every constructor except the parameterless one. CancelEdit uses it to remove an
        /// uncommitted row.
        /// </summary>
        private IndexListRecords _records;
        /// <summary>
        /// False only for rows built by the parameterless or the one-argument constructor, which is
        /// the one AddNew uses. The other constructors and EndEdit set it to true.
        /// </summary>
        private bool committed;
        /// <summary>
        /// Set by BeginEdit and cleared only by EndEdit. CancelEdit leaves it as it is.
        /// </summary>
        private bool editing;
        private double _showUnitCoff;
        private double _sourceUnitCoff;
        private Indicator _Index;

        public IndexListRecord()
        {
        }

        public IndexListRecord(IndexListRecords fRecords)
        {
            _records = fRecords;
            committed = false;
        }

        public IndexListRecord(IndexListRecords records,
            string indexname,
            string indexCode,
            string showParam,
            string unitType,
            Hashtable pt,
            List<ObjectParamter> listParams,
            string filedName,
            string dataSourceEngName,
            string showUnitTypeName,
            string sourceUnitCode,
            string showUnitCode,
            string showFormat,
            Indicator index )
        {
            _records = records;
            _indexName = indexname;
            _showParameter = showParam;
            _unitType = unitType;
            // The caller's table is copied entry by entry into a new Hashtable, so later changes
            // to pt do not reach this row. Every key must be a string, or the foreach cast throws.
            _parameterValue = new Hashtable();
            if (pt != null)
            {
                foreach (string keys in pt.Keys)
                {
                    _parameterValue.Add(keys, pt[keys]);
                }
            }
            // The parameter list is stored as given, not copied, so the caller and this row share
            // it.
            _listParams = listParams;
            _fieldName = filedName;
            _dataSourceEngName = dataSourceEngName;
            _showUnitDesc = showUnitTypeName;
            _sourceUnitCode = sourceUnitCode;
            _showUnitCode = showUnitCode;

            _indexCode = indexCode;
            committed = true;
            _showFormat = showFormat;
            _Index = index;
        }

        public IndexListRecord(IndexListRecords records,
            string indexname,
            string indexCode,
            string showParam,
            string unitType,
            Hashtable pt,
            List<CsmParameterObj> csmListParams,
            string filedName,
            string dataSourceEngName,
            string showUnitTypeName,
            string sourceUnitCode,
            string showUnitCode,
             Indicator index
            )
        {
            _records = records;
            _indexName = indexname;
            _showParameter = showParam;
            _unitType = unitType;
            // Unlike the constructor above, this one keeps pt itself, so the row and the caller
            // share one table. It also leaves ShowFormat null.
            _parameterValue = pt;
            _csmListParams = csmListParams;
            _fieldName = filedName;
            _dataSourceEngName = dataSourceEngName;
            _showUnitDesc = showUnitTypeName;
            _sourceUnitCode = sourceUnitCode;

            _indexCode = indexCode;
            _showUnitCode = showUnitCode;
            committed = true;
            _Index = index;
        }

        public IndexListRecord(IndexListRecords records,
            string indexname,
            string indexCode,
            string showParam,
            string unitType,
            Hashtable pt,
            List<ObjectParamter> listParams,
            string filedName,
            string dataSourceCode,
            string showUnitTypeName,
            string sourceUnitCode,
            string opSign,
            string opValue,
            string showUnitCode,
            List<CsmParameterObj> listCsmParameter,
            string showFormat,
            Indicator index,
            Hashtable gridHeader
            )
            : this(records, indexname, indexCode, showParam, unitType, pt, listParams, filedName, dataSourceCode, showUnitTypeName, sourceUnitCode, showUnitCode, showFormat, index )
        {
            _opsign = opSign;
            _operationValue = opValue;
            _csmListParams = listCsmParameter;
            _Index = index;
            // When gridHeader is null, _gridHeader stays null. The GridHeader getter creates an
            // empty table on first read.
            if (gridHeader != null)
            {
                _gridHeader = new Hashtable();
                foreach (string keys in gridHeader.Keys)
                {
                    _gridHeader.Add(keys, gridHeader[keys]);
                }

            }
        }

        private void OnListChanged()
        {
            
        }
        public IndexListRecord Copy()
        {
            // The copy gets its own ParameterValue and GridHeader tables and its own clone of the
            // Indicator, but shares both parameter lists. No, Tag, IsOperation, IsShow, OpResult
            // and IsCsmIndex are not passed, so they return to their defaults. With No null,
            // IndexListRecords.Add numbers the copy afresh without touching the original.
            return new IndexListRecord(_records, _indexName, _indexCode, _showParameter,_unitType, _parameterValue, _listParams, _fieldName, _dataSourceEngName, _showUnitDesc, _sourceUnitCode, _opsign, _operationValue, _showUnitCode, _csmListParams, _showFormat, _Index == null ? null : (Indicator)_Index.Clone(),_gridHeader );
        }


        private string _no;
        public Indicator Indicator { get { return _Index; } set { _Index = value; } }
        /// <summary>
        /// The setter also writes the value into Indicator.NO, so a row needs a non-null Indicator
        /// before No is assigned. This applies to Add, SortNo and direct sets alike.
        /// </summary>
        public string No
        {
            get { return _no; }
            set
            {
                // Non-empty text is trimmed, while null and empty are stored unchanged. The other
                // trimmed setters follow the same rule, so "  #3 " becomes "#3".
                if (string.IsNullOrEmpty(value) == false) value = value.Trim();
                _no = value;
                this.Indicator.NO = value;
                OnListChanged();
            }
        }

        private string _Tag;
        public string Tag
        {
            get { return _Tag; }
            set { _Tag = value; }
        }
        /// <summary>
        /// 指标ID
        /// </summary>
        private string _indexCode;
        public string IndexCode
        {
            get { return _indexCode; }
            set
            {
                if (string.IsNullOrEmpty(value) == false) value = value.Trim();
                _indexCode = value;
                OnListChanged();
            }
        }
        private string _indexName;
        public string IndexName
        {
            get { return _indexName; }
            set
            {
                if (string.IsNullOrEmpty(value) == false) value = value.Trim();
                _indexName = value;
                OnListChanged();
            }
        }
        private string _fieldName;
        public string FieldName
        {
            get { return _fieldName; }
            set
            {
                if (string.IsNullOrEmpty(value) == false) value = value.Trim();
                _fieldName = value;
                OnListChanged();
            }
        }

        private string _sourceUnitCode;
        public string SourceUnitCode
        {
            get { return _sourceUnitCode; }
            set
            {
                if (string.IsNullOrEmpty(value) == false) value = value.Trim();
                _sourceUnitCode = value;
                OnListChanged();
            }
        }

        private string _showUnitCode;
        public string ShowUnitCode
        {
            get { return _showUnitCode; }
            set
            {
                if (string.IsNullOrEmpty(value) == false) value = value.Trim();
                _showUnitCode = value;
                OnListChanged();
            }
        }

        // 记录本表达式是不是运算列
        private bool _isOperation;
        public bool IsOperation
        {
            get { return _isOperation; }
            set
            {
                _isOperation = value;
                OnListChanged();
            }
        }

        private string _dataSourceEngName;
        public string DataSourceEngName
        {
            get { return _dataSourceEngName; }
            set
            {
                if (string.IsNullOrEmpty(value) == false) value = value.Trim();
                _dataSourceEngName = value;
                OnListChanged();
            }
        }
        private Hashtable _gridHeader;
        /// <summary>
        /// The getter never returns null: it creates an empty table on first read. The setter may
        /// store null, which the next read replaces with an empty table.
        /// </summary>
        public Hashtable GridHeader
        {
            get
            {
                if (_gridHeader == null)
                {
                    _gridHeader = new Hashtable();
                }
                return _gridHeader;
            }
            set
            {
                _gridHeader = value;
                OnListChanged();
            }
        }
        private Hashtable _parameterValue;
        /// <summary>
        /// Works like GridHeader: reading never yields null, and a null that was set is replaced by
        /// an empty table on the next read.
        /// </summary>
        public Hashtable ParameterValue
        {
            get
            {
                if (_parameterValue == null)
                {
                    _parameterValue = new Hashtable();
                }
                return _parameterValue;
            }
            set
            {
                _parameterValue = value ;
                OnListChanged();
            }
        }

        /// <summary>
        /// 自定义指标值
        /// </summary>
        private string _operationValue = "";
        public string OperationValue
        {
            get { return _operationValue; }
            set
            {
                if (string.IsNullOrEmpty(value) == false) value = value.Trim();
                _operationValue = value;
                OnListChanged();
            }
        }
        /// <summary>
        /// 自定义显示参数
        /// </summary>
        private string _showParameter;
        public string ShowParameter
        {
            get { return _showParameter; }
            set
            {
                if (string.IsNullOrEmpty(value) == false) value = value.Trim();
                _showParameter = value;
                OnListChanged();
            }
        }


        /// <summary>
        /// 单位显示名称
        /// </summary>
        private string _unitType;
        public string UnitType
        {
            get { return _unitType; }
            set
            {
                if (string.IsNullOrEmpty(value) == false) value = value.Trim();
                _unitType = value;
                OnListChanged();
            }
        }


        /// <summary>
        /// 单位显示名称
        /// </summary>
        private string _showUnitDesc;
        public string ShowUnitDesc
        {
            get { return _showUnitDesc; }
            set
            {
                if (string.IsNullOrEmpty(value) == false) value = value.Trim();
                _showUnitDesc = value;
                OnListChanged();
            }
        }
        /// <summary>
        /// 计算公式运算符
        /// </summary>
        private string _opsign = "";
        public string Opsign
        {
            get { return _opsign; }
            set
            {
                if (string.IsNullOrEmpty(value) == false) value = value.Trim();
                _opsign = value;
                OnListChanged();
            }
        }
        // 记录本行是否显示
        private Boolean _boolselect = true;
        public Boolean IsShow
        {
            get { return _boolselect; }
            set
            {
                _boolselect = value;
                OnListChanged();
            }
        }
        /// <summary>
        /// 参数列表
        /// </summary>
        private   List<ObjectParamter> _listParams;
        public   List<ObjectParamter> ListParameter
        {
            get { return _listParams; }
            set
            {

                _listParams = value;
                OnListChanged();
            }
        }
        /// <summary>
        /// csm参数列表
        /// </summary>
        private List<CsmParameterObj> _csmListParams;
        public List<CsmParameterObj> CsmListParameter
        {
            get { return _csmListParams; }
            set
            {

                _csmListParams = value;
                OnListChanged();
            }
        }

        /// <summary>
        /// 其他类型计算结果
        /// </summary>
        private string _opResult = null;
        public string OpResult
        {
            get { return _opResult; }
            set
            {
                if (string.IsNullOrEmpty(value) == false) value = value.Trim();
                _opResult = value;
                OnListChanged();
            }
        }



        private bool _isCsmIndex;
        public bool IsCsmIndex
        {
            get { return _isCsmIndex; }
            set
            {
                _isCsmIndex = value;
                OnListChanged();
            }
        }

        private string _showFormat;
        public string ShowFormat
        {
            get { return _showFormat; }
            set
            {
                _showFormat = value;
                OnListChanged();
            }

        }
        #region 拷贝记录
        /// <summary>
        /// Copies only the name, the show parameter and the unit type. These three are the only
        /// values CancelEdit can restore; every other change survives a cancel. UnitType goes
        /// through its setter and is trimmed.
        /// </summary>
        public void Assign(IndexListRecord rec)
        {
            _indexName = rec._indexName;
            _showParameter = rec._showParameter;
            UnitType = rec.UnitType;
        }
        #endregion

        #region 接口IEditableObject成员

        /// <summary>
        /// Created on first use by RecordCache and reused for every edit of this row, so each
        /// BeginEdit overwrites the previous snapshot.
        /// </summary>
        IndexListRecord fRecordCache;

        private IndexListRecord RecordCache
        {
            get
            {
                if (fRecordCache == null)
                {
                    fRecordCache = new IndexListRecord();
                }
                return fRecordCache;
            }
        }

        /// <summary>
        /// Calling BeginEdit twice without ending the edit takes a new snapshot, which replaces the
        /// first.
        /// </summary>
        public void BeginEdit()
        {
            editing = true;
            RecordCache.Assign(this);
        }

        /// <summary>
        /// The removal goes through CollectionBase's IList.Remove rather than
        /// IndexListRecords.Remove. It raises ItemDeleted but not deleteListOneEvent.
        /// </summary>
        public void CancelEdit()
        {
            // remove a newly added row
            if (committed == false)
            {
                ((System.Collections.IList)_records).Remove(this);
            }

            if (editing == true)
                // restore original value
                // note - even after a Remove, this code may still get hit
                //        because this item remains in the binding list for a short while
                Assign(RecordCache);
        }

        /// <summary>
        /// Once committed, the row is no longer removed by a later CancelEdit. The snapshot is kept
        /// for the next edit.
        /// </summary>
        public void EndEdit()
        {
            committed = true;
            editing = false;
        }
        #endregion
    }

    // 自定义集合类
    [Serializable()]
    public class IndexListRecords:System.Collections.CollectionBase,
  System.ComponentModel.IBindingList
    {
        // 设置集合中记录是否重编号 
        private int listNum;
	    #region 集合基本操作：集合加入记录
        /// <summary>
        /// Finds the highest number among existing rows by parsing each No after its first
        /// character. The new record gets "#" plus one more than that, but only if its No is null.
        /// For example, rows "#1", "#4" and "#x" give a maximum of 4, so the new row becomes "#5".
        /// Every existing row needs a No of at least one character, or Substring throws. A record
        /// that already has a No keeps it, even if another row uses the same No.
        /// </summary>
        public void Add(IndexListRecord record)
	    {
            int maxnum = 0;
            
            foreach (IndexListRecord officeRecord in List)
            {
                int num;
                if (int.TryParse(officeRecord.No.Substring(1), out num))
                {
                    maxnum = maxnum < num ? num : maxnum;
                }
            }
            if (record.No == null)
                record.No = "#" + (maxnum + 1);
            // Adding through List goes through CollectionBase, which calls OnInsertComplete and
            // raises ItemAdded.
            List.Add(record);
	    }
	    #endregion
	    #region 集合基本操作： 下标索引指定集合具体元素
	    public IndexListRecord this[int idx]
	    {
		    get {return (IndexListRecord)List[idx];}
		    set {List[idx] = value;}
	    }
        /// <summary>
        /// Returns the first row whose No equals idx, or whose FieldName equals idx once every
        /// "_NEW" and "_1" is removed. For example, "CLOSE_NEW" matches "CLOSE". Replace removes
        /// every occurrence, so "X_10" is compared as "X0". Returns null when nothing matches.
        /// </summary>
        public IndexListRecord this[string idx]
        {
            get
            {
                foreach (IndexListRecord indexListRecords in List)
                {
                    if (indexListRecords.No == idx || indexListRecords.FieldName.Replace("_NEW", string.Empty).Replace("_1", string.Empty) == idx)
                    {
                        return indexListRecords;
                    }
                }
                return null;
            }
        }
	    #endregion


        /// <summary>
        /// 得到集合
        /// </summary>
        public System.Collections.IList GetList()
        {
            // Returns the live list rather than a copy. Changes made through it still trigger the
            // CollectionBase hooks and ListChanged.
            return List;
        }

	    #region 集合基本操作： 是否包含某个记录
	    public bool Contains(IndexListRecord glr)
	    {
		    if(IndexOf(glr) >= 0){
			    return true;
		    }
		    return false;
	    }

        /// <summary>
        /// 是否包含某个字段的指标
        /// </summary>
        /// <param name="fieldName"></param>
        public bool Contains(string fieldName)
        { 
            foreach(IndexListRecord iListRecord in List)
            {
                if (iListRecord.FieldName == fieldName)
                {
                    return true;
                }
            }
            return false;
        }
	    #endregion

        #region 集合基本操作： 集合查找某个记录

	    public int IndexOf(IndexListRecord record)
	    {
		    return List.IndexOf(record);
		}
	    #endregion

        public delegate void DeleteListOne(IndexListRecord glr);
        public event DeleteListOne deleteListOneEvent;
	    #region 集合基本操作： 集合删除记录
	    /// <summary>
	    /// A null row or a row not in the list is ignored. deleteListOneEvent fires after the row
	    /// is gone and ItemDeleted has been raised.
	    /// </summary>
	    public void Remove(IndexListRecord glr)
	    {
		    if(glr != null && Contains(glr)){
			    RemoveAt(IndexOf(glr));
                if (deleteListOneEvent != null)
                {
                    deleteListOneEvent(glr);
                }
		    }
	    }
        /// <summary>
        /// 通过编号删除菜单
        /// </summary>
        /// <param name="name"></param>
        public void RemoveByNo(string name)
        {
            // Only the first row with a matching No is removed. Returning right away also stops
            // the foreach from going on over a list it has just changed.
            foreach (IndexListRecord record in List)
            {
                if (record.No == name)
                {
                    List.Remove(record);
                    if (deleteListOneEvent != null)
                    {
                        deleteListOneEvent(record);
                    }
                    return;
                }
            }
        }
	    #endregion
        #region 按编号排序
        /// <summary>
        /// Renumbers rows "#1" to "#n" in their current order without moving them. Each assignment
        /// also updates that row's Indicator.NO.
        /// </summary>
        public void SortNo()
        {
            for (int i = 0; i < List.Count; i++)
            {
                this[i].No = "#" + (i + 1).ToString();

            }
        }
        #endregion

	    #region 实现IBindingList
	    /// <summary>
	    /// This bypasses Add, so the new record has no No and no Indicator. It still raises
	    /// ItemAdded.
	    /// </summary>
	    public object AddNew()
	    {
		    // The row is built with committed false, so a CancelEdit from the grid removes it
		    // again.
		    IndexListRecord record = new IndexListRecord(this);
		    List.Add(record);
		    return record;
	    }
  
	    public bool AllowEdit
	    {
		    get {return true;}
	    }
  
	    public bool AllowNew
	    {
		    get {return true;}
	    }
  
	    public bool AllowRemove
	    {
		    get {return true;}
	    }
  
	    /// <summary>
	    /// Backs the ListChanged event with an explicit delegate so that OnListChanged can invoke
	    /// it.
	    /// </summary>
	    ListChangedEventHandler listChangedHandler;
  
	    public event ListChangedEventHandler ListChanged
	    {
		    add {listChangedHandler += value;}
		    remove {listChangedHandler -= value;}
	    }
  
	    internal void OnListChanged(ListChangedEventArgs args){
		    if(listChangedHandler != null){
			    listChangedHandler(this, args);
		    }
	    }
  
	    /// <summary>
	    /// CollectionBase calls these after each single removal or insert made through List. Clear
	    /// and indexed replacement use other hooks that are not overridden, so they raise no
	    /// ListChanged.
	    /// </summary>
	    protected override void OnRemoveComplete(int index, object value){
		    OnListChanged(new ListChangedEventArgs(ListChangedType.ItemDeleted, index));
	    }
  
	    protected override void OnInsertComplete(int index, object value){
		    OnListChanged(new ListChangedEventArgs(ListChangedType.ItemAdded, index));
	    }
	    #endregion

	    #region 暂时用不上的IBindingList成员实现
	    /// <summary>
	    /// Sorting, searching and indexing are not offered. The Supports flags below report false,
	    /// and IsSorted is always false.
	    /// </summary>
	    public void AddIndex(PropertyDescriptor pd){
		    throw new NotSupportedException();
	    }
  
	    public void ApplySort(PropertyDescriptor pd, ListSortDirection dir) {
			    throw new NotSupportedException();
	    }
  
	    public int Find(PropertyDescriptor property, object key) {		
		    throw new NotSupportedException();
	    }
  
	    public bool IsSorted {
		    get {return false;}
	    }
  
	    public void RemoveIndex(PropertyDescriptor pd){	
		    throw new NotSupportedException();
	    }
  
	    public void RemoveSort(){
		    throw new NotSupportedException();
	    }
  
	    public ListSortDirection SortDirection {
		    get {throw new NotSupportedException();}
	    }

	    public PropertyDescriptor SortProperty {
		    get {throw new NotSupportedException();}
	    }

	    /// <summary>
	    /// Reports change notification, which covers only the ItemAdded and ItemDeleted events
	    /// raised above.
	    /// </summary>
	    public bool SupportsChangeNotification {
		    get {return true;}
	    }

	    public bool SupportsSearching {
		    get {return false;}
	    }

	    public bool SupportsSorting {
		    get {return false;}
	    }
	    #endregion
    }
  
	
}
