/*
 * Returns only the TE entry from INFORMATION.information, the population standard deviation of
 * param[0] minus param[1], passing param through unchanged.
 */
using System.Collections;

namespace RenreLin.Matlab.MatlabDepot
{
    public class TE : IAlgorithm
    {
        public Hashtable Run(object[] param)
        {
            return te(param);
        }

        private Hashtable te(object[] param)
        {
            INFORMATION inf = new INFORMATION();
            Hashtable hashIE = inf.information(param);
            Hashtable hashnew = new Hashtable() { { "TE", hashIE["TE"] } };
            return hashnew;
        }
    }
}
