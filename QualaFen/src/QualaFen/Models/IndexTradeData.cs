/*
 * Carries one index's trading record for a single date: price points, change figures, volume and
 * value, plus three optional figures. Every property passes straight through to its backing field,
 * with no validation and no derived values, so callers must keep the values consistent themselves.
 */
namespace QualaFen.Models
{
    using System;

    public class IndexTradeData
    {
        // Fields
        private string _indexCode;
        /// <summary>
        /// Stays DateTime.MinValue until it is set.
        /// </summary>
        private DateTime _tDate;
        /// <summary>
        /// The price fields default to 0 when unset, so a 0 cannot be told apart from a missing
        /// value.
        /// </summary>
        private double _open;
        private double _high;
        private double _low;
        private double _new;
        private double _uad;
        private double _chg;
        private double _tVol;
        private double _tVal;
        /// <summary>
        /// Unlike the other numbers, these three are nullable and stay null until assigned, so an
        /// absent figure is distinguishable from 0.
        /// </summary>
        private double? _zongzhishi;
        private double? _chengsz;
        private double? _chengliu;

        // Properties
        public string IndexCode
        {
            get
            {
                return this._indexCode;
            }
            set
            {
                this._indexCode = value;
            }
        }
        /// <summary>
        /// The public names differ in case and spelling from their fields, and anything that binds
        /// by name sees only these property names.
        /// </summary>
        public System.DateTime TDATE
        {
            get
            {
                return this._tDate;
            }
            set
            {
                this._tDate = value;
            }
        }

        public double OPEN
        {
            get
            {
                return this._open;
            }
            set
            {
                this._open = value;
            }
        }
        public double HIGH
        {
            get
            {
                return this._high;
            }
            set
            {
                this._high = value;
            }
        }

        public double LOW
        {
            get
            {
                return this._low;
            }
            set
            {
                this._low = value;
            }
        }
        public double NEW
        {
            get
            {
                return this._new;
            }
            set
            {
                this._new = value;
            }
        }
        /// <summary>
        /// UAD and CHG are stored as given; nothing here computes them from NEW and OPEN or keeps
        /// them in step.
        /// </summary>
        public double UAD
        {
            get
            {
                return this._uad;
            }
            set
            {
                this._uad = value;
            }
        }
        public double CHG
        {
            get
            {
                return this._chg;
            }
            set
            {
                this._chg = value;
            }
        }
        /// <summary>
        /// TVOL and TVAL are independent values, and neither is derived from the other.
        /// </summary>
        public double TVOL
        {
            get
            {
                return this._tVol;
            }
            set
            {
                this._tVol = value;
            }
        }
        public double TVAL
        {
            get
            {
                return this._tVal;
            }
            set
            {
                this._tVal = value;
            }
        }
        /// <summary>
        /// Check HasValue or null before reading the number.
        /// </summary>
        public double? DEC_ZONGZHISHI
        {
            get
            {
                return this._zongzhishi;
            }
            set
            {
                this._zongzhishi = value;
            }
        }
        public double? DEC_CHENGSZ
        {
            get
            {
                return this._chengsz;
            }
            set
            {
                this._chengsz = value;
            }
        }
        public double? DEC_CHENGLIU
        {
            get
            {
                return this._chengliu;
            }
            set
            {
                this._chengliu = value;
            }
        }
    }
}
