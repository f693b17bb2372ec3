/*
 * Declares CsmIndexesDoubleClickHandler, a callback that receives one CsmIndexObj.
 */
using System;
using IxreBex.Domain;

namespace IxreBex.Utils.Delegate
{
    public delegate void CsmIndexesDoubleClickHandler(CsmIndexObj csmObj);
}
