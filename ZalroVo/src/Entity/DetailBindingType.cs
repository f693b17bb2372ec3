/*
 * A serializable extension of LanraVel.BindingType that adds string fields for data format, macro
 * ID, update frequency, unit, start and end dates, data source and region, plus an integer image
 * index. BindingComparer sits beside it so collections of these objects, such as a HashSet or a
 * Distinct call, can treat two instances as the same entry when their ID values compare equal.
 */
using LanraVel;
using System;
using System.Collections.Generic;

namespace ZalroVo.Entity
{
    [Serializable]
    public class DetailBindingType : LanraVel.BindingType
    {
        public DetailBindingType() { }
        private string dataFormate;

        public string DataFormate
        {
            get { return dataFormate; }
            set { dataFormate = value; }
        }
        private string macroID;

        public string MacroID
        {
            get { return macroID; }
            set { macroID = value; }
        }
        private string updateFrequency;

        public string UpdateFrequency
        {
            get { return updateFrequency; }
            set { updateFrequency = value; }
        }
        private string unit;

        public string Unit
        {
            get { return unit; }
            set { unit = value; }
        }

        private string startDate;

        public string StartDate
        {
            get { return startDate; }
            set { startDate = value; }
        }

        private string endDate;

        public string EndDate
        {
            get { return endDate; }
            set { endDate = value; }
        }

        private string dataSource;

        public string DataSource
        {
            get { return dataSource; }
            set { dataSource = value; }
        }

        private string region;

        public string Region
        {
            get { return region; }
            set { region = value; }
        }

        /// <summary>
        /// Starts at -10 rather than 0, so it keeps that value until a caller assigns an index.
        /// </summary>
        private int _imgIndex = -10;

        public int ImgIndex
        {
            get { return _imgIndex; }
            set { _imgIndex = value; }
        }
    }

    /// <summary>
    /// Equality depends only on ID, so two bindings with different metadata but the same ID count
    /// as duplicates.
    /// </summary>
    public class BindingComparer : IEqualityComparer<DetailBindingType>
    {
        #region IEqualityComparer<BindingType> 成员

        bool IEqualityComparer<DetailBindingType>.Equals(DetailBindingType x, DetailBindingType y)
        {
            if (object.ReferenceEquals(x, y)) return true;
            // Both-null was already handled by the reference check above, so reaching here with
            // one null argument means unequal.
            if (object.ReferenceEquals(x, null) || object.ReferenceEquals(y, null)) return false;
            return x.ID == y.ID;
        }

        int IEqualityComparer<DetailBindingType>.GetHashCode(DetailBindingType binding)
        {
            // The hash is taken straight from binding.ID, so the binding passed in must not be
            // null.
            return binding.ID.GetHashCode();
        }

        #endregion
    }
}
