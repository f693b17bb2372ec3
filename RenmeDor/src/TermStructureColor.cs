/*
 * Holds five shared colours as public static fields that any code can read or reassign; instances
 * carry no state.
 */
using System;
using System.Drawing;

namespace RenmeDor
{
    [Serializable]
    public class TermStructureColor
    {
        public TermStructureColor()
        {
        }

        public static Color FirstColor = Color.Blue;
        public static Color SecondColor = Color.FromArgb(192, 0, 0);
        public static Color ThirdColor = Color.FromArgb(0, 192, 0);
        public static Color FourthColor = Color.Red;
        public static Color FifthColor = Color.FromArgb(64, 64, 64);
    }
}
