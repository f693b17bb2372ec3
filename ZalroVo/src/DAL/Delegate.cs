/*
 * Delegate shape for a callback that receives a DataSet and returns nothing.
 */
namespace ZalroVo.DAL
{
    using System.Data;

    public delegate void DealWithReturnData(DataSet ds);
}
