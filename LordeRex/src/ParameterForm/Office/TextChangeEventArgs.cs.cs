/*
 * Event data carrying a text string that is set once at construction and then only read.
 */
using System;

namespace LordeRex.ParameterForm.Office
{
    public class TextChangeEventArgs : EventArgs
    {
        string text;
        public TextChangeEventArgs(string message)
        {
            text = message;
        }

        public string Text
        {
            get { return text; }
        }
    }
}
