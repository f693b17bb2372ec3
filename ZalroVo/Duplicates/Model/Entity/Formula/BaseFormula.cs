/*
 * An empty serializable class; FuncRunFormula takes it as the type of its parameters argument.
 */
namespace ZalroVo.Model.Entity.Formula
{
    using System;

    [Serializable]
    public class BaseFormula
    {
    }
}
