/*
 * Defines the cos, tan and cot functions as sealed Function subclasses. Each constructor sets the
 * symbol, an argument count of one and priority 40. CalCulate reads only pars[0], parses its
 * string value as a double and returns a new Parameter named after the function. A NUM argument
 * yields a NUM result holding the computed value as text. Any other type yields an ERROR whose
 * value is the text from GetErrorMessage followed by a line meaning "cannot" plus the function
 * name.
 */
using System;
using System.Text;

namespace ScalableExpress
{
    public sealed class Cos : Function
    {
        public Cos()
        {
            value = "cos";
            // Only pars[0] is read, so an empty array throws IndexOutOfRangeException.
            factorCount = 1;
            priority = 40;
        }

        public override Parameter CalCulate(params Parameter[] pars)
        {
            var isOk = new Parameter();
            isOk.operName = "cos";
            double pars0;

            if (pars[0].type == ParaType.NUM)
            {
                // If a NUM value fails to parse, isOk keeps Parameter's defaults, type BOOL and
                // value "false".
                if (double.TryParse(pars[0].value, out pars0))
                {
                    isOk.type = ParaType.NUM;
                    // Math.Cos takes radians: an input of 0 gives "1" and Math.PI gives "-1".
                    isOk.value = Math.Cos(pars0).ToString();
                }
            }
            else
            {
                StringBuilder builder = new StringBuilder();
                GetErrorMessage(pars[0], builder);
                builder.AppendLine("不能cos");
                isOk.type = ParaType.ERROR;
                isOk.value = builder.ToString();
            }
            return isOk;
        }
    }


    public sealed class Tan : Function
    {
        public Tan()
        {
            value = "tan";
            factorCount = 1;
            priority = 40;
        }

        public override Parameter CalCulate(params Parameter[] pars)
        {
            var isOk = new Parameter();
            isOk.operName = "tan";

            double pars0;

            if (pars[0].type == ParaType.NUM)
            {
                if (double.TryParse(pars[0].value, out pars0))
                {
                    isOk.type = ParaType.NUM;
                    // Also in radians; near π/2 Math.Tan returns a very large finite number,
                    // because the double closest to π/2 is not exact.
                    isOk.value = Math.Tan(pars0).ToString();
                }
            }
            else
            {
                StringBuilder builder = new StringBuilder();
                GetErrorMessage(pars[0], builder);
                builder.AppendLine("不能tan");
                isOk.type = ParaType.ERROR;
                isOk.value = builder.ToString();
            }
            return isOk;
        }
    }

    public sealed class Cot : Function
    {
        public Cot()
        {
            value = "cot";
            factorCount = 1;
            priority = 40;
        }

        public override Parameter CalCulate(params Parameter[] pars)
        {
            var isOk = new Parameter();
            isOk.operName = "cot";

            double pars0;

            if (pars[0].type == ParaType.NUM)
            {
                if (double.TryParse(pars[0].value, out pars0))
                {
                    isOk.type = ParaType.NUM;
                    // Cotangent is taken as 1 / tan, so an input of 0 makes Math.Tan return 0 and
                    // the double division yields positive infinity rather than an ERROR.
                    isOk.value = (1 / Math.Tan(pars0)).ToString();

                }
            }
            else
            {
                StringBuilder builder = new StringBuilder();
                GetErrorMessage(pars[0], builder);
                builder.AppendLine("不能cot");
                isOk.type = ParaType.ERROR;
                isOk.value = builder.ToString();
            }
            return isOk;
        }
    }


}
