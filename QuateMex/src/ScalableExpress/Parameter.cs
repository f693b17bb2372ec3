/*
 * Carries a typed string value; a new one defaults to BOOL "false".
 */
namespace ScalableExpress
{
    public class Parameter
    {
        public ParaType type = ParaType.BOOL;

        public string operName = string.Empty;

        public string value = "false";
    }
}
