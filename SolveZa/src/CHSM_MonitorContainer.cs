/*
 * A QuoteControlBase subclass that adds no members; all of its behavior comes from the base.
 */
using SolveZa.Base;

namespace SolveZa
{
    class CHSM_MonitorContainer:QuoteControlBase
    {
        public CHSM_MonitorContainer()
            : base()
        {           

        }
    }
}
