/*
 * Pairs an integer parameter-type code with a list of FuncParameter values; both are plain
 * settable properties, and the list stays null until assigned.
 */
using System.Collections.Generic;

namespace BrisaTia.Entity.FunctionLib
{
    public class FuncParameterJson
    {
        private int parameterType;
        public int ParameterType
        {
            get { return parameterType; }
            set { parameterType = value; }
        }
        private List<FuncParameter> parameterValue;
        public List<FuncParameter> ParameterValue
        {
            get { return parameterValue; }
            set { parameterValue = value; }
        }
    }
}
