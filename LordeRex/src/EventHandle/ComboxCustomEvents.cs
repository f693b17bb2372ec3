/*
 * Declares a delegate for combo-box selection-change handlers that also receive an industry type
 * code.
 */
using System;
using LordeRex.Entity;
using LanraVel;

namespace LordeRex.EventHandle
{
   public class ComboxCustomEvents  
   {
       //when comboBox selected index changed
       public delegate void ComboxSelectIndexChangedEventHandle(object sender, EventArgs e,Object industryTypeCode);
    }
}
