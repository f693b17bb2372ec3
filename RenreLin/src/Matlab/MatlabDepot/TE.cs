/*
 * Runs INFORMATION.information on the same parameters and returns a table holding only its "TE"
 * entry, so both take one input format.
 */
using System.Collections;

namespace RenreLin.Matlab.MatlabDepot
{
  public  class TE:IAlgorithm
    {
        public Hashtable Run(object[] param)
        {
            return te(param);
        }
        //https://www.mathworks.com/help/finance/te.html?requestedDomain=www.mathworks.com
        private Hashtable te(object[] param)
        {
            Hashtable ht=new INFORMATION().information(param);//计算信息比率
            return new Hashtable() { 
                { "TE", ht["TE"]}
            };
        }

    }
}
