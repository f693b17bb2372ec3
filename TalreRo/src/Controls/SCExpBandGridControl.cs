using System;

namespace TalreRo.Controls
{
    public class SCExpBandGridControl : SCExpGridControl
    {
    }
}
