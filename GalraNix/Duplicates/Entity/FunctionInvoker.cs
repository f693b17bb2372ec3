/*
 * Delegate mapping one string argument to a list of ObjectParamter.
 */
using System.Collections.Generic;
using LanraVel;

namespace GalraNix.Entity
{
    public delegate List<ObjectParamter> FunctionInvoker(string arg);
}
