/*
 * Plain record of one industry beta row, exposed as public mutable fields with no validation or
 * behaviour.
 */
namespace SolvaNo.Model
{
    /// <summary>
    /// IndustryBetaRecord
    /// </summary>
    public class IndustryBetaRecord
    {
        public int _no;
        public string _securityCode;
        public string _securityName;
        public double _close;
        public double _originBeta;
        /// <summary>
        /// These explicit zero initializers match the language default. Fields without one, such as
        /// _securityCode, start as null.
        /// </summary>
        public double _alpha = 0;
        public double _rSquare = 0;
        public double _deviation = 0;
        public double _betaDeviation = 0;
        public double _adjustedBeta;
        public int _periodNo;
        public double _volume;
        public double _liqaVolume;
        public double _unlevBeta;
        public double _unlevAdjBeta;
        public double _marketValue;
        public string _avgValues;
    }
}
