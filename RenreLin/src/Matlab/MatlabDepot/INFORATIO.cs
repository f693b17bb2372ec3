/*
 * Returns only the Ratio from INFORMATION.information, the mean over the population standard
 * deviation of param[0] minus param[1], under the key InformationRatio.
 */
using System.Collections;

namespace RenreLin.Matlab.MatlabDepot
{
    public class INFORATIO : IAlgorithm
    {
        public Hashtable Run(object[] param)
        {
            return inforatio(param);
        }

        private Hashtable inforatio(object[] param)
        {
            INFORMATION inf = new INFORMATION();
            Hashtable hashIE = inf.information(param);
            return new Hashtable() { { "InformationRatio", hashIE["Ratio"] } };
        }
    }
}
