// Stand-in for the Microsoft Script Control (COM msscript.ocx), which cannot be had here.
// Only the JavaScript language is served; Eval runs the text with the Jint interpreter.
using System;
using Jint;

namespace MSScriptControl
{
    /// <summary>The script engine: Language, UseSafeSubset, Eval and the last Error.</summary>
    public class ScriptControlClass
    {
        private readonly Error error = new Error();

        /// <summary>Script language; "JavaScript" (or "JScript").</summary>
        public string Language { get; set; }

        /// <summary>Only objects marked safe for scripting may be created; the stand-in creates none anyway.</summary>
        public bool UseSafeSubset { get; set; }

        /// <summary>Error of the last Eval (Number 0 when it succeeded).</summary>
        public Error Error
        {
            get { return error; }
        }

        /// <summary>
        /// Evaluates an expression and returns its value (double, bool, string, or null for undefined/null).
        /// A script error sets Error and throws, as the COM control does.
        /// </summary>
        public object Eval(string expression)
        {
            error.Clear();
            if (!string.Equals(Language, "JavaScript", StringComparison.OrdinalIgnoreCase)
                && !string.Equals(Language, "JScript", StringComparison.OrdinalIgnoreCase))
            {
                error.Set(1004, "不支持的脚本语言: " + Language);
                throw new InvalidOperationException(error.Description);
            }
            try
            {
                return new Engine().Execute(expression ?? string.Empty).GetCompletionValue().ToObject();
            }
            catch (Exception ex)
            {
                error.Set(1002, ex.Message);
                throw new InvalidOperationException(ex.Message, ex);
            }
        }
    }

    /// <summary>The last script error.</summary>
    public class Error
    {
        public int Number { get; private set; }

        public string Description { get; private set; }

        internal void Set(int number, string description)
        {
            Number = number;
            Description = description;
        }

        internal void Clear()
        {
            Number = 0;
            Description = string.Empty;
        }
    }
}
