/*
 * Both overrides only call the base class, so this control behaves exactly like QuoteControlBase.
 */
using System.Collections.Generic;
using LorreNor;
using SolveZa.Base;

namespace SolveZa.InfoPanel
{
    class IfFenBi : QuoteControlBase
    {
        public override List<DataPacket> AddSubscribePacket()
        {
            return base.AddSubscribePacket();
        }

        public override void Cm_DoCMReceiveData(object sender, EmQTCP.CMRecvDataEventArgs e)
        {
            base.Cm_DoCMReceiveData(sender, e);
        }

    }
}
