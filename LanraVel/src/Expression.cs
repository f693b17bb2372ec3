/*
 * Builds query conditions as plain data rather than evaluating them. Each static factory creates a
 * new Expression, stores a lowercase tag in op (for example "eq" or "between") and puts its
 * arguments into the parameters dictionary under fixed keys. And, Or and Not place other
 * Expression objects in that dictionary, so conditions nest into a tree. A separate chain starts
 * from Computing and appends Ops entries through GroupBy, Max and Min, each returning the same
 * instance. ToQueryString hands the whole object to JSONHelper, and GetString gives a key,value
 * dump of the top-level parameters.
 */
using System;
using System.Collections.Specialized;
using System.Collections.Generic;

namespace LanraVel
{
    /// <summary>
    /// 条件表达式类
    /// </summary>
    [Serializable]
    public class Expression
    {
        /// <summary>
        /// 表达式数量
        /// </summary>
        int length = 0;

        /// <summary>
        /// Stays null for the parameterless constructor and for Computing, and only the static
        /// factories assign a tag.
        /// </summary>
        string _op = null;

        /// <summary>
        /// Keys depend on the factory: "propertyName", "value", "lo", "hi", "otherPropertyName",
        /// "lhs", "rhs" or "expression".
        /// </summary>
        ListDictionary _parameters = new System.Collections.Specialized.ListDictionary();

        /// <summary>
        /// Filled only by GroupBy, Max and Min, in the order they are called.
        /// </summary>
        List<Ops> _ops = new List<Ops>();

        /// <summary>
        /// 构造方法
        /// </summary>
        public Expression()
        {
            
        }

        /// <summary>
        /// 表示与条件的表达式
        /// </summary>
        /// <param name="lhs"></param>
        /// <param name="rhs"></param>
        /// <returns></returns>
        public static Expression And(Expression lhs, Expression rhs)
        {
            // A new instance is needed because ListDictionary.Add throws ArgumentException on a
            // duplicate key, so lhs and rhs can only be added once per dictionary.
            Expression t = new Expression();
            t.op = "and";
            t.parameters.Add("lhs", lhs);
            t.parameters.Add("rhs", rhs);
            // Length starts at 0 on the new instance, so every And or Or result has Length 1
            // however deep its operands go: And(And(a, b), c).Length is 1, not 2.
            t.length = t.length + 1;
            return t;
        }

        /// <summary>
        /// 表示或条件的表达式
        /// </summary>
        /// <param name="lhs"></param>
        /// <param name="rhs"></param>
        /// <returns></returns>
        public static Expression Or(Expression lhs, Expression rhs)
        {
            // Same structure as And, so op is the only field that separates an "or" node from an
            // "and" node.
            Expression t = new Expression();
            t.op = "or";
            t.parameters.Add("lhs", lhs);
            t.parameters.Add("rhs", rhs);
            t.length = t.length + 1;
            return t;
        }

        /// <summary>
        /// 表示取反条件的表达式
        /// </summary>
        /// <param name="expression"></param>
        /// <returns></returns>
        public static Expression Not(Expression expression)
        {
            // Uses the single key "expression" and leaves Length at 0, so Not(And(a, b)).Length is
            // 0.
            Expression t = new Expression();
            t.op = "not";
            t.parameters.Add("expression", expression);
            return t;
        }

        /// <summary>
        /// 包括条件的表达式
        /// </summary>
        /// <param name="propertyName">属性名</param>
        /// <param name="lo">低</param>
        /// <param name="hi">高</param>
        /// <returns></returns>
        public static Expression Between(string propertyName, object lo, object hi)
        {
            // lo and hi are stored exactly as passed, with no check that lo is less than hi and no
            // swap.
            Expression t = new Expression();
            t.op = "between";
            t.parameters.Add("propertyName", propertyName);
            t.parameters.Add("lo", lo);
            t.parameters.Add("hi", hi);

            return t;
        }

        /// <summary>
        /// 等于条件的表达式
        /// </summary>
        /// <param name="propertyName">属性名</param>
        /// <param name="value">值</param>
        /// <returns></returns>
        public static Expression Eq(string propertyName, object value)
        {
            // The value is kept as object, and a null value is accepted because ListDictionary
            // allows null values.
            Expression t = new Expression();
            t.op = "eq";
            t.parameters.Add("propertyName", propertyName);
            t.parameters.Add("value", value);

            return t;
        }

        /// <summary>
        /// 不等于条件的表达式
        /// </summary>
        /// <param name="propertyName">属性名</param>
        /// <param name="value">值</param>
        /// <returns></returns>
        public static Expression NotEq(string propertyName, object value)
        {
            // Same keys as Eq, so only the "noteq" tag marks the negation.
            Expression t = new Expression();
            t.op = "noteq";
            t.parameters.Add("propertyName", propertyName);
            t.parameters.Add("value", value);

            return t;
        }

        /// <summary>
        /// 等于属性条件的表达式
        /// </summary>
        /// <param name="propertyName">属性名</param>
        /// <param name="otherPropertyName">其他属性名</param>
        /// <returns></returns>
        public static Expression EqProperty(string propertyName, string otherPropertyName)
        {
            // Stores the second name under "otherPropertyName" instead of "value". That key is
            // what separates these property-to-property factories (eq, ge, gt, le, lt and noteq
            // with the "property" suffix) from comparisons against a literal.
            Expression t = new Expression();
            t.op = "eqproperty";
            t.parameters.Add("propertyName", propertyName);
            t.parameters.Add("otherPropertyName", otherPropertyName);

            return t;
        }

        /// <summary>
        /// 大于等于条件的表达式
        /// </summary>
        /// <param name="propertyName">属性名</param>
        /// <param name="value">值</param>
        /// <returns></returns>
        public static Expression Ge(string propertyName, object value)
        {
            // Same key layout as Eq, with the "ge" tag.
            Expression t = new Expression();
            t.op = "ge";
            t.parameters.Add("propertyName", propertyName);
            t.parameters.Add("value", value);

            return t;
        }

        /// <summary>
        /// 大于等于属性条件的表达式
        /// </summary>
        /// <param name="propertyName">属性名</param>
        /// <param name="otherPropertyName">其他属性名</param>
        /// <returns></returns>
        public static Expression GeProperty(string propertyName, string otherPropertyName)
        {
            Expression t = new Expression();
            t.op = "geproperty";
            t.parameters.Add("propertyName", propertyName);
            t.parameters.Add("otherPropertyName", otherPropertyName);

            return t;
        }

        /// <summary>
        /// 大于条件的表达式
        /// </summary>
        /// <param name="propertyName">属性名</param>
        /// <param name="value">值</param>
        /// <returns></returns>
        public static Expression Gt(string propertyName, object value)
        {
            // Same key layout as Eq, with the "gt" tag.
            Expression t = new Expression();
            t.op = "gt";
            t.parameters.Add("propertyName", propertyName);
            t.parameters.Add("value", value);

            return t;
        }



        /// <summary>
        /// 大于属性条件的表达式
        /// </summary>
        /// <param name="propertyName">属性名</param>
        /// <param name="otherPropertyName">其他属性名</param>
        /// <returns></returns>
        public static Expression GtProperty(string propertyName, string otherPropertyName)
        {
            Expression t = new Expression();
            t.op = "gtproperty";
            t.parameters.Add("propertyName", propertyName);
            t.parameters.Add("otherPropertyName", otherPropertyName);
            return t;
        }

        /// <summary>
        /// 包含条件的表达式
        /// </summary>
        /// <param name="propertyName">属性名</param>
        /// <param name="values">值数组</param>
        /// <returns></returns>
        public static Expression In(string propertyName, object[] values)
        {
            // The array goes under the key "value", not "values". It is stored by reference, so
            // later changes to the caller's array show up in the expression. Null or empty arrays
            // are accepted as given.
            Expression t = new Expression();
            t.op = "in";
            t.parameters.Add("propertyName", propertyName);
            t.parameters.Add("value", values);

            return t;
        }

        /// <summary>
        /// 为空条件的表达式
        /// </summary>
        /// <param name="propertyName">属性名</param>
        /// <returns></returns>
        public static Expression IsEmpty(string propertyName)
        {
            // Stores only "propertyName". isempty, isnotempty, isnull and isnotnull differ only by
            // their op tag.
            Expression t = new Expression();
            t.op = "isempty";
            t.parameters.Add("propertyName", propertyName);

            return t;
        }

        /// <summary>
        /// 不为空条件的表达式
        /// </summary>
        /// <param name="propertyName">属性名</param>
        /// <returns></returns>
        public static Expression IsNotEmpty(string propertyName)
        {
            Expression t = new Expression();
            t.op = "isnotempty";
            t.parameters.Add("propertyName", propertyName);

            return t;
        }

        /// <summary>
        /// 不为空Null的表达式
        /// </summary>
        /// <param name="propertyName">属性名</param>
        /// <returns></returns>
        public static Expression IsNotNull(string propertyName)
        {
            Expression t = new Expression();
            t.op = "isnotnull";
            t.parameters.Add("propertyName", propertyName);

            return t;
        }

        /// <summary>
        /// 为空条件的表达式
        /// </summary>
        /// <param name="propertyName">属性名</param>
        /// <returns></returns>
        public static Expression IsNull(string propertyName)
        {
            Expression t = new Expression();
            t.op = "isnull";
            t.parameters.Add("propertyName", propertyName);

            return t;
        }

        /// <summary>
        /// 小于等于条件的表达式
        /// </summary>
        /// <param name="propertyName">属性名</param>
        /// <param name="value">值</param>
        /// <returns></returns>
        public static Expression Le(string propertyName, object value)
        {
            // Same key layout as Eq, with the "le" tag.
            Expression t = new Expression();
            t.op = "le";
            t.parameters.Add("propertyName", propertyName);
            t.parameters.Add("value", value);

            return t;
        }

        /// <summary>
        /// 小于等于属性条件的表达式
        /// </summary>
        /// <param name="propertyName">属性名</param>
        /// <param name="otherPropertyName">其他属性名</param>
        /// <returns></returns>
        public static Expression LeProperty(string propertyName, string otherPropertyName)
        {
            Expression t = new Expression();
            t.op = "leproperty";
            t.parameters.Add("propertyName", propertyName);
            t.parameters.Add("otherPropertyName", otherPropertyName);

            return t;
        }

        /// <summary>
        /// 类似条件的表达式
        /// </summary>
        /// <param name="propertyName">属性名</param>
        /// <param name="value">值</param>
        /// <returns></returns>
        public static Expression Like(string propertyName, object value)
        {
            // No wildcard characters are added here, so any pattern syntax must already be inside
            // value.
            Expression t = new Expression();
            t.op = "like";
            t.parameters.Add("propertyName", propertyName);
            t.parameters.Add("value", value);

            return t;
        }

        /// <summary>
        /// 否定类似条件的表达式
        /// </summary>
        /// <param name="propertyName">属性名</param>
        /// <param name="value">值</param>
        /// <returns></returns>
        public static Expression NotLike(string propertyName, object value)
        {
            // Same keys as Like, and only the "notlike" tag marks the negation.
            Expression t = new Expression();
            t.op = "notlike";
            t.parameters.Add("propertyName", propertyName);
            t.parameters.Add("value", value);

            return t;
        }

        /// <summary>
        /// 小于条件的表达式
        /// </summary>
        /// <param name="propertyName">属性名</param>
        /// <param name="value">值</param>
        /// <returns></returns>
        public static Expression Lt(string propertyName, object value)
        {
            // Same key layout as Eq, with the "lt" tag.
            Expression t = new Expression();
            t.op = "lt";
            t.parameters.Add("propertyName", propertyName);
            t.parameters.Add("value", value);

            return t;
        }

        /// <summary>
        /// 小于属性条件的表达式
        /// </summary>
        /// <param name="propertyName">属性名</param>
        /// <param name="otherPropertyName">其他属性名</param>
        /// <returns></returns>
        public static Expression LtProperty(string propertyName, string otherPropertyName)
        {
            Expression t = new Expression();
            t.op = "ltproperty";
            t.parameters.Add("propertyName", propertyName);
            t.parameters.Add("otherPropertyName", otherPropertyName);

            return t;
        }

        /// <summary>
        /// 不等于属性条件的表达式
        /// </summary>
        /// <param name="propertyName">属性名</param>
        /// <param name="otherPropertyName">其他属性名</param>
        /// <returns></returns>
        public static Expression NotEqProperty(string propertyName, string otherPropertyName)
        {
            Expression t = new Expression();
            t.op = "noteqproperty";
            t.parameters.Add("propertyName", propertyName);
            t.parameters.Add("otherPropertyName", otherPropertyName);

            return t;
        }

        /// <summary>
        /// 进行计算初始化方法
        /// </summary>
        /// <returns></returns>
        public static Expression Computing()
        {
            // Returns an instance with null op, empty parameters, empty ops and Length 0, to serve
            // as the start of a GroupBy/Max/Min chain.
            return new Expression();
        }

        /// <summary>
        /// 增加分组属性
        /// </summary>
        /// <param name="propertyName"></param>
        /// <returns></returns>
        public Expression GroupBy(params string[] propertyName)
        {
            // Appends to this instance and returns it, so Computing().GroupBy("A").Max("B") ends
            // with two Ops in call order. Calling with no names passes an empty array.
            this.ops.Add(new Ops("groupby", propertyName));            
            return this;
        }

        /// <summary>
        /// 增加最大属性
        /// </summary>
        /// <param name="propertyName"></param>
        /// <returns></returns>
        public Expression Max(params string[] propertyName)
        {
            // Same append-and-return pattern as GroupBy, with the "max" tag.
            this.ops.Add(new Ops("max", propertyName));
            return this;
        }

        /// <summary>
        /// 基本串信息
        /// </summary>
        public string GetString
        {
            get
            {
                // The null check is needed because the public setter can replace the dictionary
                // with null. An empty result also covers Computing chains, since ops are never
                // included.
                if(parameters != null && parameters.Count > 0)
                {
                    System.Text.StringBuilder sb = new System.Text.StringBuilder();
                    foreach(string key in parameters.Keys)
                    {
                        // Eq("Age", 5) produces the lines "propertyName,Age" and "value,5", each
                        // ending in \r\n. A nested Expression or an array prints through its
                        // ToString, not its contents.
                        sb.Append(key + "," + parameters[key].ToString() + "\r\n");
                    }
                    return sb.ToString();
                }
                else
                    return string.Empty;
            }
        }
       


        /// <summary>
        /// 增加最小属性
        /// </summary>
        /// <param name="propertyName"></param>
        /// <returns></returns>
        public Expression Min(params string[] propertyName)
        {
            // Same append-and-return pattern as GroupBy, with the "min" tag.
            this.ops.Add(new Ops("min", propertyName));
            return this;
        }
        /// <summary>
        /// 长度
        /// </summary>
        public int Length
        {
            get { return length; }
            // Callers can overwrite the count that And and Or set.
            set { length = value; }
        }
        /// <summary>
        /// 表达式
        /// </summary>
        public string op
        {
            get { return _op; }
            set { _op = value; }
        }

        /// <summary>
        /// 参数
        /// </summary>
        public ListDictionary parameters
        {
            get { return _parameters; }
            // Replacing the dictionary discards all stored arguments, and the factories never
            // reassign it after creation.
            set { _parameters = value; }
        }

        /// <summary>
        /// 运算表达式
        /// </summary>
        public List<Ops> ops
        {
            get { return _ops; }
            set { _ops = value; }
        }

        /// <summary>
        /// 检查表达式
        /// </summary>
        /// <param name="computing"></param>
        /// <returns></returns>
        public static bool CheckComputing(Expression computing)
        {
            return true;
        }

        /// <summary>
        /// 转化成序列化后的字符串
        /// </summary>
        /// <returns></returns>
        public string ToQueryString()
        {
            // Passes this whole instance to JSONHelper.SerializeObject and returns the string it
            // produces.
            return JSONHelper.SerializeObject(this);
        }

        /// <summary>
        /// 操作结构
        /// </summary>
        [Serializable]
        public class Ops
        {
            /// <summary>
            /// Left empty when the constructor gets a null or empty op.
            /// </summary>
            string _op = string.Empty;

            string[] _property = new string[]{};

            /// <summary>
            /// 构造方法
            /// </summary>
            /// <param name="op"></param>
            /// <param name="property"></param>
            public Ops(string op, string[] property)
            {
                // When op is null or empty, the property argument is ignored and both fields keep
                // their defaults. When op is set but property is null, _property becomes null.
                if (!string.IsNullOrEmpty(op))
                {
                    _op = op;
                    _property = property;
                }
            }

            /// <summary>
            /// 运算符
            /// </summary>
            public string op
            {
                get { return _op; }
                set { _op = value; }
            }

            /// <summary>
            /// 属性
            /// </summary>
            public string[] property
            {
                get { return _property; }
                set { _property = value; }
            }
        }
    }
}
