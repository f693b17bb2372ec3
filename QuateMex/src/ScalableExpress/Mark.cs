/*
 * Defines the tokens of an expression: an abstract base holding text, kind and priority, and
 * subclasses whose constructors fix the kind and sometimes the text. No subclass changes priority,
 * so all keep 100.
 */
namespace ScalableExpress
{
    /// <summary>
    /// 表达式中的一个元素,抽象类
    /// </summary>
    public abstract class Mark
    {
        /// <summary>
        /// 这个标记的值
        /// </summary>
        public string value;

        /// <summary>
        /// 标记的类型
        /// </summary>
        public MarkType type;

        /// <summary>
        /// 标记的优先级,优先级越小，越后计算,
        /// </summary>
        public int priority=100;
    }

    public class Comma : Mark
    {
        public Comma()
        {
            this.type = MarkType.COMMA;
            this.value = ",";
        }
    }

    public class Number : Mark
    {
        public Number(double value)
        {
            this.type = MarkType.NUM;
            // Formatting uses the current culture, so 1.5 may be stored as "1,5".
            this.value = value.ToString();
        }
    }

    public class STRING : Mark
    {
        public STRING()
        {
            // Value stays null until a caller assigns it.
            this.type = MarkType.STRING;
        }
    }

    public class DATETIME : Mark
    {
        public DATETIME()
        {
            this.type = MarkType.DATETIME;
        }
    }

    public class BOOL : Mark
    {
        public BOOL()
        {
            this.type = MarkType.BOOL;
        }
    }

    public class Parenthesis : Mark
    {
        public Parenthesis(string value)
        {
            // The type is LRP whatever text is passed in.
            this.type = MarkType.LRP;
            this.value = value;
        }
    }


}
