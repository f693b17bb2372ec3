/*
 * Declares an empty internal class with no members or behavior.
 */
using ZalroVo.DAL;
using ZalroVo.Entity;

namespace ZalroVo.BLL
{
    class MyTempleteTreeBLL
    {
    }
}
