/*
 * Holds the inputs for one index calculation as a serializable parameter object: a set of codes, a
 * date range, enum choices for index type, circle, calculation type and block, and optional values
 * such as an index code, rate, sample count, eliminate type and user-defined rate. Each of the
 * five constructors fills a different subset of fields, and any field it skips keeps its default:
 * null for references and nullables, the zero value for enums and numbers. Three constructors
 * apply fallbacks for empty or invalid arguments. The properties are plain get/set with no checks,
 * so values assigned after construction skip those fallbacks.
 */
using System;
namespace LanraVel
{
    [Serializable]
    public class CalIndexArgument
    {
        DateTime _startDate;
        public DateTime StartDate
        {
            get
            {
              
                return _startDate;
            }
            set
            {
                _startDate = value;
            }
        }
        DateTime _endDate;
        public DateTime EndDate
        {
            get
            {
                
                return _endDate;
            }
            set
            {
                _endDate = value;
            }
        }
        IndexType _indexType;
        public IndexType IndexType
        {
            get
            {
                return _indexType;
            }
            set
            {
                _indexType = value;
            }
        }
        /// <summary>
        /// The constructors store the caller's array reference without copying it, so later changes
        /// to that array show through Codes.
        /// </summary>
        string[] _codes;
        public string[] Codes
        {
            get
            {
                return _codes;
            }
            set
            {
                _codes = value;
            }
        }
        CircleType _circle;
        public CircleType Circle
        {
            get
            {
                return _circle;
            }
            set
            {
                _circle = value;
            }
        }

        CalType _calType;
        public CalType CalType
        {
            get
            {
                return _calType;
            }
            set
            {
                _calType = value;
            }
        }
        BlockType _block;
        public BlockType Block
        {
            get
            {
                return _block;
            }
            set
            {
                _block = value;
            }
        }
        string _indexCode;
        public string IndexCode
        {
            get
            {
                return _indexCode;
            }
            set
            {
                _indexCode = value;
            }
        }
        EliminateLeverType _eliminateType;
        /// <summary>
        /// 19-7-18增加基金消毒限定参数
        /// </summary>
        public EliminateLeverType EliminateType
        {
            get
            {
                return _eliminateType;
            }
            set
            {
                _eliminateType = value;
            }
        }
        /// <summary>
        /// Defaults to 0 and is set only by the last constructor; unlike the rate arguments, it
        /// gets no NaN or infinity fallback.
        /// </summary>
        double _userDefineRate;
        public double UserDefineRate
        {
            get
            {
                return _userDefineRate;
            }
            set
            {
                _userDefineRate = value;
            }
        }
        /// <summary>
        /// Nullable, so "no rate given" differs from 0; it stays null unless the property or one of
        /// the two rate-taking constructors sets it, and those constructors always store a finite
        /// value.
        /// </summary>
        double? _rate;
        public double? Rate
        {
            get
            {
                return _rate;
            }
            set
            {
               _rate= value;
            }
        }


        /// <summary>
        /// Stays null unless the property or the sampleNum constructor sets it.
        /// </summary>
        int ? _sampleNum;
        /// <summary>
        /// 样本数
        /// </summary>
        public int? SampleNum
        {
            get
            {
                return _sampleNum;
            }
            set
            {
                _sampleNum = value;
            }
        }

        /// <summary>
        /// IndexCode, Rate and SampleNum are left unset here: IndexCode is null and the two
        /// nullables are null.
        /// </summary>
        public CalIndexArgument(IndexType indexType, string[] codes, DateTime startDate, DateTime endDate, CircleType circle, CalType calType, BlockType block)
        {
            _indexType = indexType;
            _codes = codes;
            _startDate = startDate;
            _endDate = endDate;
            _circle = circle;
            _calType = calType;
            _block = block;
        }
        /// <summary>
        /// Stores indexcode exactly as given, null or empty included; the "000001" fallback applies
        /// only in the constructors below.
        /// </summary>
        public CalIndexArgument(IndexType indexType, string[] codes, DateTime startDate, DateTime endDate, CircleType circle, CalType calType, BlockType block,string indexcode)
        {
            _indexType = indexType;
            _codes = codes;
            _startDate = startDate;
            _endDate = endDate;
            _circle = circle;
            _calType = calType;
            _block = block;
            _indexCode = indexcode;
        }

        public CalIndexArgument(IndexType indexType, string[] codes, DateTime startDate, DateTime endDate, CircleType circle, CalType calType, BlockType block, string indexcode, double rate)
        {
            _indexType = indexType;
            _codes = codes;
            _startDate = startDate;
            _endDate = endDate;
            _circle = circle;
            _calType = calType;
            _block = block;
            _indexCode = indexcode;
            // Checked after the assignment, so a null or "" argument is replaced. For example,
            // indexcode "" gives IndexCode "000001".
            if (string.IsNullOrEmpty(indexcode))
                _indexCode = "000001";
            // Only NaN and the infinities are replaced. For example, rate = double.NaN gives Rate
            // 3.5, while finite values such as 0 or -1 are kept unchanged.
            if (double.IsNaN(rate) || double.IsInfinity(rate))
                rate = 3.5;
            _rate = rate;
        }
        /// <summary>
        /// 20160506新增接口改变调用
        /// </summary>
        /// <param name="codes"></param>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <param name="circle"></param>
        /// <param name="calType"></param>
        /// <param name="block"></param>
        /// <param name="indexcode"></param>
        /// <param name="rate"></param>
        /// <param name="sampleNum"></param>
        public CalIndexArgument(string[] codes, DateTime startDate, DateTime endDate, CircleType circle, CalType calType, BlockType block, string indexcode, double rate, int sampleNum)
        {
            // No indexType parameter here, so IndexType stays at its enum default.
            _codes = codes;
            _startDate = startDate;
            _endDate = endDate;
            _circle = circle;
            _calType = calType;
            _block = block;
            _indexCode = indexcode;
            if (string.IsNullOrEmpty(indexcode))
                _indexCode = "000001";
            if (double.IsNaN(rate) || double.IsInfinity(rate))
                rate = 3.5;
            // Only exactly 0 is treated as "not given". For example, sampleNum 0 gives SampleNum
            // 52, while negative counts are kept.
            if (sampleNum == 0)
                sampleNum = 52;
            _rate = rate;
            _sampleNum = sampleNum;

        }

     
        /// <summary>
        /// 19-7-18增加基金消毒限定参数
        /// </summary>
        /// <param name="codes"></param>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <param name="circle"></param>
        /// <param name="calType"></param>
        /// <param name="indexCode"></param>
        /// <param name="eliminateType"></param>
        /// <param name="userDefineRate"></param>
        public CalIndexArgument(string[] codes, DateTime startDate, DateTime endDate, CircleType circle, CalType calType, string indexCode, EliminateLeverType eliminateType, double userDefineRate)
        {
            // Takes no block, rate or sample count, so Block stays at its enum default and Rate
            // and SampleNum stay null; indexCode is stored without the "000001" fallback.
            _codes = codes;
            _startDate = startDate;
            _endDate = endDate;
            _circle = circle;
            _calType = calType;
            _indexCode = indexCode;
            _eliminateType = eliminateType;
            _userDefineRate = userDefineRate;
        }
    }
}
