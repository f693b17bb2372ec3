/*
 * Holds one price level's figures: a serial number, a single-precision price, and buy, sell and
 * total volumes as doubles, each behind a plain get/set property with no checks or derived values.
 */
namespace SolveZa.Fenjia
{
    public class OnePriceDataStru
    {
        private int _serialNum;
        private float _price;
        private double _buyVolume;
        private double _sellVolume;
        /// <summary>
        /// Stored apart from the buy and sell volumes; nothing here keeps it equal to their sum, so
        /// whoever fills the record sets it on its own.
        /// </summary>
        private double _totalVolume;
        public int SerialNum
        {
            get
            {
                return this._serialNum;
            }
            set
            {
                this._serialNum = value;
            }
        }
        public float Price
        {
            get
            {
                return this._price;
            }
            set
            {
                this._price = value;
            }
        }
        public double BuyVolume
        {
            get
            {
                return this._buyVolume;
            }
            set
            {
                this._buyVolume = value;
            }
        }
        public double SellVolume
        {
            get
            {
                return this._sellVolume;
            }
            set
            {
                this._sellVolume = value;
            }
        }
        public double TotalVolume
        {
            get
            {
                return this._totalVolume;
            }
            set
            {
                this._totalVolume = value;
            }
        }
        /// <summary>
        /// All fields start at zero.
        /// </summary>
        public OnePriceDataStru()
        {
        }
    }
}
