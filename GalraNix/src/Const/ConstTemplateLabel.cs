/*
 * Holds the brace-wrapped placeholder tokens that template text uses for a function's description,
 * category, signature and body, and for a class's name and its list of functions. Each field is
 * public static but neither const nor readonly, so any code can reassign a token at run time, and
 * every later use would then see the new text.
 */
namespace GalraNix.Const
{
    public static class ConstTemplateLabel
    {
        /// <summary>
        /// 替换函数信息中的简介{DESCRIPTION}
        /// </summary>
        public static string FunctiontemplateDescription = "{DESCRIPTION}";
        /// <summary>
        /// 替换函数信息中的分类{CATEGORY}
        /// </summary>
        public static string FunctiontemplateCategory = "{CATEGORY}";
        /// <summary>
        /// 替换函数信息中的函数及传入参数{FUNCTIONNAMEANDPARAMETERS}
        /// </summary>
        public static string FunctiontemplateFunctionnameandparameters = "{FUNCTIONNAMEANDPARAMETERS}";
        /// <summary>
        /// 替换函数信息中的函数实现代码{FUNCTIONSCRIPT}
        /// </summary>
        public static string FunctiontemplateFunctionscript = "{FUNCTIONSCRIPT}";

        /// <summary>
        /// 替换类模板中的类名{CLASSNAME}
        /// </summary>
        public static string ClasstemplateClassname = "{CLASSNAME}";
        /// <summary>
        /// 替换类模板中的类下所有函数{FUNCTIONS}
        /// </summary>
        public static string ClasstemplateFunctions = "{FUNCTIONS}";
    }
}
