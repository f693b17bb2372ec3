/*
 * Defines the tokens an expression is split into. The abstract Mark gives every token a kind, a
 * text form and a priority. Subclasses cover operators, numbers, parentheses, algebra names,
 * strings and booleans. Only Operator ever changes the inherited priority, and it does so when its
 * value property is assigned; every other subclass reports the default of 100.
 */
using System;

namespace IxreBex.Utils
{
    /// <summary>
    /// 标记类型
    /// </summary>
    public enum MarkType
    {
        /// <summary>
        /// 代数
        /// </summary>
        ALGEBRA,
        /// <summary>
        /// 操作符
        /// </summary>
        OPER,
        /// <summary>
        /// 数字
        /// </summary>
        NUM,
        /// <summary>
        /// 左右括号
        /// </summary>
        LRP,
        /// <summary>
        /// 字符串
        /// </summary>
        STRING,
        /// <summary>
        /// 布尔值
        /// </summary>
        BOOL
    }
    /// <summary>
    /// 指标标记抽象类
    /// </summary>
    public abstract class Mark
    {
        public abstract MarkType Type();
        public abstract string Value();
        /// <summary>
        /// Reads _priority in every shown subclass. A higher number means a higher operator
        /// priority, for example MUL at 4 above ADD at 3.
        /// </summary>
        public abstract int Priority();

        /// <summary>
        /// 操作符优先级
        /// </summary>
        protected int _priority = 100;
    }

    /// <summary>
    /// 运算符类
    /// </summary>
    class Operator : Mark
    {
        /// <summary>
        /// Backing text for the operator. Assign through the value property rather than this field,
        /// since only the property setter recomputes _priority.
        /// </summary>
        private string _value;

        public override MarkType Type()
        {
            return MarkType.OPER;
        }

        public override string Value()
        {
            // Returns the property, which is the same text stored in _value.
            return value;
        }

        public override int Priority()
        {
            return _priority;
        }

        public string value
        {
            get { return _value; }
            set
            {                
                // The text is stored before the priority is looked up, so both always describe the
                // same symbol.
                _value = value;
                // The match is an exact, case-sensitive string comparison. "AND" gives 1, "<="
                // gives 2, "-" gives 3, "/" gives 4 and "CONTAIN" gives 5, while "and" or "包含"
                // fall to the default.
                switch (value)
                {
                    case MarkValue.OR:
                    case MarkValue.AND:
                        _priority = 1; break;          
                    case MarkValue.EQ:
                    case MarkValue.NOTEQ:
                    case MarkValue.LESS:
                    case MarkValue.LESSEQ:
                    case MarkValue.BIG:
                    case MarkValue.BIGEQ:
                        _priority = 2; break;
                    case MarkValue.ADD:
                    case MarkValue.SUB:
                        _priority = 3; break;
                    case MarkValue.MUL:
                    case MarkValue.DIV:
                        _priority = 4; break;
                    case MarkValue.CONTAIN:
                    case MarkValue.NOTCONTAIN:
                        _priority = 5; break;
                    // Resets to 100 for unknown text, so reassigning "+" (3) to an unrecognized
                    // symbol does not keep the old 3.
                    default: _priority = 100; break;
                }
            }
        }
        
    }
    /// <summary>
    /// 数字类
    /// </summary>
    class Number : Mark
    {
        public double value;
        public override MarkType Type()
        {
            return MarkType.NUM;
        }

        public override string Value()
        {
            // double.ToString uses the current culture, so 2.5 may print as "2,5" under some
            // cultures.
            return value.ToString();
        }

        public override int Priority()
        {
            return _priority;
        }
    }
    /// <summary>
    /// 左右括号
    /// </summary>
    class Parenthesis : Mark
    {
        /// <summary>
        /// Holds the bracket text. The priority is never set here, so it stays at 100.
        /// </summary>
        public string value;

        public override MarkType Type()
        {
            return MarkType.LRP;
        }

        public override string Value()
        {
            return value;
        }

        public override int Priority()
        {
            return _priority;
        }
    }
    /// <summary>
    /// 代数
    /// </summary>
    class ALGEBRA : Mark
    {
        public string value;

        public override MarkType Type()
        {
            return MarkType.ALGEBRA;
        }

        public override string Value()
        {
            return value;
        }

        public override int Priority()
        {
            return _priority;
        }
    }
    /// <summary>
    /// 字符串
    /// </summary>
    class STRING : Mark
    {
        public string value;

        public override MarkType Type()
        {
            return MarkType.STRING;
        }

        public override string Value()
        {
            return value;
        }

        public override int Priority()
        {
            return _priority;
        }
    }
    /// <summary>
    /// 布尔值
    /// </summary>
    class BOOL : Mark
    {
        public bool value;

        public override MarkType Type()
        {
            return MarkType.BOOL;
        }

        public override string Value()
        {
            // bool.ToString yields "True" or "False", capitalized, unlike the lowercase
            // MarkValue.TRUE and FALSE constants.
            return value.ToString();
        }

        public override int Priority()
        {
            return _priority;
        }
    }
}
