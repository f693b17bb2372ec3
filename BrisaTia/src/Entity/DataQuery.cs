/*
 * Converts single-condition query parameters to text and back. DQParameter holds a field name, a
 * value and a DQOperator. Its ToString renders them as a condition string such as CODE = '600',
 * and FromString parses that form back. GetDQParametersString and GetDQParameters convert whole
 * lists to and from a braced, quoted list. DQOperator keeps a static table pairing each Operator
 * name with its symbol, and Full swaps a partly filled operator for the matching table entry,
 * which is how parsed parameters get both name and symbol. Values lose quote characters on the way
 * out, so text containing quotes does not round-trip.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Collections;
using GalraNix.Entity;
using Operator = GalraNix.Enumerate.ParameterEnumerate.Operator;

namespace BrisaTia.Entity
{
    #region 单组查询
    /// <summary>
    /// 单组查询参数
    /// </summary>
    public class DQParameter
    {
        private String caption;
        public String Caption
        {
            get { return caption; }
            set { caption = value; }
        }

        private String fieldName;
        public String FieldName
        {
            get { return fieldName; }
            set { fieldName = value; }
        }

        private object _value;
        public object Value
        {
            get { return _value; }
            set { _value = value; }
        }

        private DQOperator dQOperator;
        public DQOperator DQOperator
        {
            get { return dQOperator; }
            set { dQOperator = value; }
        }

        public DQParameter()
        { }

        public DQParameter(String _fieldName, object Value, DQOperator dqOperator)
        {
            fieldName = _fieldName;
            _value = Value;
            dQOperator = dqOperator;
        }

        /// <summary>
        /// Leaves DQOperator null, so ToString on such a parameter throws NullReferenceException
        /// until an operator is assigned.
        /// </summary>
        public DQParameter(String fieldName, object reportDate)
        {
            FieldName = fieldName;
            Value = reportDate;
        }

        public override string ToString()
        {
            // The comparison operators share one format of field, table symbol and single-quoted
            // value; Equals on CODE with value "6'0" gives CODE = '60'.
            if (DQOperator.Equals(Operator.Equals) || DQOperator.Equals(Operator.GreaterOrEqual) ||
                DQOperator.Equals(Operator.Less) || DQOperator.Equals(Operator.LessOrEqual) ||
                DQOperator.Equals(Operator.NotEquals) || DQOperator.Equals(Operator.Greater))
            {
                return string.Format("{0} {1} '{2}'", FieldName, DQOperator.Symbol, RemoveInvalidSymbol(Value));
            }
            else if (DQOperator.Equals(Operator.Like))
            {
                // Like wraps the value in % on both sides, so value "x" gives NAME LIKE '%x%'.
                return string.Format("{0} {1} '%{2}%'", FieldName, DQOperator.Symbol, RemoveInvalidSymbol(Value));
            }
            else if (DQOperator.Equals(Operator.LikeVagueRight))
            {
                // LikeVagueRight means the value is the start of the text. Value "60" gives FIELD LIKE
                // '60%', and the literal LIKE replaces the stored symbol "LIKE%".
                return string.Format("{0} {1} '{2}%'", FieldName, "LIKE", RemoveInvalidSymbol(Value));
            }
            else if (DQOperator.Equals(Operator.LikeVagueLeft))
            {
                // LikeVagueLeft puts % only in front, so "x" gives NAME LIKE '%x'; the table
                // symbol "%LIKE" is replaced by plain LIKE.
                return string.Format("{0} {1} '%{2}'", FieldName, "LIKE", RemoveInvalidSymbol(Value));
            }
            else if (DQOperator.Equals(Operator.IN))
            {
                if (Value != null)
                {
                    // A string array passes this test too because arrays are covariant, so the
                    // string[] built by FromString for IN takes this branch. {"a","b"} gives CODE
                    // IN ('a','b'), and Trim drops the trailing comma.
                    if (Value is object[])
                    {
                        StringBuilder strb = new StringBuilder();
                        foreach (object item in (object[])Value)
                        {
                            strb.Append(String.Format("'{0}'", RemoveInvalidSymbol(item)));
                            strb.Append(",");
                        }
                        return String.Format("{0} {1} ({2})", FieldName, DQOperator.Symbol, strb.ToString().Trim(','));
                    }
                    else if (Value is IList<string>)
                    {
                        StringBuilder strb2 = new StringBuilder();
                        foreach (object item2 in (IList<string>)Value)
                        {
                            strb2.Append(String.Format("'{0}'", RemoveInvalidSymbol(item2)));
                            strb2.Append(",");
                        }
                        return String.Format("{0} {1} ({2})", FieldName, DQOperator.Symbol, strb2.ToString().Trim(','));
                    }
                }
            }
            else if (DQOperator.Equals(Operator.Between))
            {
                // Between needs an object[] of exactly two bounds, rendered as DT BETWEEN 'a' AND
                // 'b'. Any other shape, like IN with a null or unsupported value, falls through to
                // an empty string.
                if (Value != null && Value is object[])
                {
                    object[] v = (object[])Value;
                    if (v.Length == 2)
                    {
                        return string.Format("{0} {1} '{2}' AND '{3}'", FieldName, DQOperator.Symbol, RemoveInvalidSymbol(v[0]), RemoveInvalidSymbol(v[1]));
                    }
                }
            }
            return String.Empty;
        }

        public static DQParameter FromString(String parameterString)
        {
            // FieldName must start with a letter or underscore and have at least two characters,
            // so a one-character field name makes all three patterns fail and the method returns
            // null.
            System.Text.RegularExpressions.Match match = System.Text.RegularExpressions.Regex.Match(parameterString, @"^(?<FieldName>[a-zA-Z_]\S+)\s+(?<Operator>\S+)\s+'(?<Value>.*?)'$", System.Text.RegularExpressions.RegexOptions.Singleline | System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            System.Text.RegularExpressions.Match matchIn = System.Text.RegularExpressions.Regex.Match(parameterString, @"^(?<FieldName>[a-zA-Z_]\S+)\s+IN\s+\((?<Value>.*?)\)$", System.Text.RegularExpressions.RegexOptions.Singleline | System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            System.Text.RegularExpressions.Match matchBetween = System.Text.RegularExpressions.Regex.Match(parameterString, @"^(?<FieldName>[a-zA-Z_]\S+)\s+BETWEEN\s+'(?<Value1>.*?)'\s+AND\s+'(?<Value2>.*?)'$", System.Text.RegularExpressions.RegexOptions.Singleline | System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            // BETWEEN is tried first because the general pattern would also match "DT BETWEEN 'a'
            // AND 'b'", taking BETWEEN as the operator and "a' AND 'b" as the value.
            if (matchBetween.Success)
            {
                String fieldName = matchBetween.Groups["FieldName"].Value;
                object value1 = matchBetween.Groups["Value1"].Value;
                object value2 = matchBetween.Groups["Value2"].Value;
                String dOperator = Operator.Between.ToString();
                // Between and IN build their operator by Name and let Full fetch the table entry
                // with its symbol.
                return new DQParameter(fieldName, new object[] { value1, value2 }, new DQOperator(dOperator, null).Full());
            }
            else if (matchIn.Success)
            {
                String fieldName = matchIn.Groups["FieldName"].Value;
                List<String> value = new List<String>();
                String dOperator = Operator.IN.ToString();
                // Each single-quoted item inside the parentheses becomes one value, and unquoted
                // items are skipped, so "CODE IN (1,2)" yields an empty list.
                System.Text.RegularExpressions.MatchCollection collection = System.Text.RegularExpressions.Regex.Matches(matchIn.Groups["Value"].Value, @"'(?<SubValue>.*?)'", System.Text.RegularExpressions.RegexOptions.Singleline | System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                foreach (System.Text.RegularExpressions.Match subItem in collection)
                {
                    if (subItem != null)
                    {
                        value.Add(subItem.Groups["SubValue"].ToString());
                    }
                }
                return new DQParameter(fieldName, value.ToArray(), new DQOperator(dOperator, null).Full());
            }
            else if (match.Success)
            {
                String fieldName = match.Groups["FieldName"].Value;
                String value = match.Groups["Value"].Value;
                // The general form resolves its operator by symbol through Full; a symbol missing
                // from the table, such as "!=", leaves DQOperator null.
                String dOperator = match.Groups["Operator"].Value;
                // A LIKE value with only a trailing % maps to LikeVagueRight, and one with only a leading
                // % maps to LikeVagueLeft. Values with both, such as '%x%', stay LIKE. All %
                // characters are then trimmed, so ToString rebuilds the same pattern.
                if (string.Compare(dOperator, DQOperator.Get(Operator.Like).Symbol, true) == 0)
                {
                    // A LIKE value with no % at all also counts as LikeVagueRight: 'x' becomes
                    // LIKE% with value x, and ToString later writes 'x%'.
                    if (!value.StartsWith("%"))
                    {
                        dOperator = DQOperator.Get(Operator.LikeVagueRight).Symbol;
                    }
                    else if (!value.EndsWith("%"))
                    {
                        dOperator = DQOperator.Get(Operator.LikeVagueLeft).Symbol;
                    }
                    value = value.Trim(new char[] { '%' });
                }
                return new DQParameter(fieldName, value, new DQOperator(null, dOperator).Full());
            }
            return null;
        }

        /// <summary>
        /// A list or array is first reduced to its first element; then single and double quotes are
        /// removed from its text, and null becomes an empty string.
        /// </summary>
        private static string RemoveInvalidSymbol(object o)
        {
            if (o != null)
            {
                if (o is List<string>)
                {
                    List<string> values = (List<string>)o;
                    if (values.Count > 0)
                    {
                        o = values[0];
                    }
                }
                else if (o is List<object>)
                {
                    List<object> values = (List<object>)o;
                    if (values.Count > 0)
                    {
                        o = values[0];
                    }
                }
                else if (o is object[])
                {
                    object[] values = (object[])o;
                    if (values.Length > 0)
                    {
                        o = values[0];
                    }
                }
                return o.ToString().Replace("\"", string.Empty).Replace("'", string.Empty);
            }
            return string.Empty;
        }

        /// <summary>
        /// Each element is converted to a string, its outer double quotes are trimmed and the rest
        /// is parsed. Elements FromString can't match become null entries, and a null array gives
        /// an empty list.
        /// </summary>
        public static IList<DQParameter> GetDQParameters(Object[] parametersArray)
        {
            List<DQParameter> conditionals = new List<DQParameter>();
            if (parametersArray != null)
            {
                foreach (Object i in parametersArray)
                {
                    conditionals.Add(FromString(i.ToString().Trim('"')));
                }
            }
            return conditionals;
        }

        /// <summary>
        /// Puts each parameter's text in double quotes, joins them with commas and wraps the result
        /// in braces. Two parameters give {"A = '1'","B LIKE '%x%'"}, while a null or empty list
        /// gives a pair of double quotes.
        /// </summary>
        public static string GetDQParametersString(IList<DQParameter> parameters)
        {
            StringBuilder strb = new StringBuilder();
            if (parameters != null)
            {
                foreach (DQParameter item in parameters)
                {
                    strb.Append(String.Format(@"""{0}""", item.ToString()));
                    strb.Append(",");
                }
            }
            if (!string.IsNullOrEmpty(strb.ToString()))
            {
                return String.Format(@"{{{0}}}", strb.ToString().Trim(','));
            }
            return @"""""";
        }
    }


    /// <summary>
    /// 单组查询 - 运算符
    /// </summary>
    public class DQOperator
    {
        /// <summary>
        /// Shared lookup table for Get and Full. Full returns these same instances, so a change to
        /// an entry's Name or Symbol is seen by every parameter holding it.
        /// </summary>
        public static DQOperator[] _DQOperators = new DQOperator[]{
            new DQOperator(Operator.Equals.ToString(), "="),
            new DQOperator(Operator.NotEquals.ToString(), "<>"),
            new DQOperator(Operator.Greater.ToString(), ">"),
            new DQOperator(Operator.GreaterOrEqual.ToString(), ">="),
            new DQOperator(Operator.Less.ToString(), "<"),
            new DQOperator(Operator.LessOrEqual.ToString(), "<="),
            new DQOperator(Operator.Like.ToString(), "LIKE"),
            new DQOperator(Operator.IN.ToString(), "IN"),
            new DQOperator(Operator.Between.ToString(), "BETWEEN"),
            new DQOperator(Operator.LikeVagueLeft.ToString(), "%LIKE"),
            new DQOperator(Operator.LikeVagueRight.ToString(), "LIKE%")
        };
        private String name;
        public String Name
        {
            get { return name; }
            set { name = value; }
        }

        private String symbol;
        public String Symbol
        {
            get { return symbol; }
            set { symbol = value; }
        }

        /// <summary>
        /// Compares each entry's Name with the enum member name, ignoring case, and returns the
        /// first hit or null.
        /// </summary>
        private static DQOperator FindFirstOrDefault(DQOperator[] operators, Operator target)
        {
            DQOperator o = null;
            foreach (DQOperator item in operators)
            {
                if (string.Compare(item.Name, target.ToString(), true) == 0)
                {
                    o = item;
                    break;
                }
            }
            return o;
        }

        public static DQOperator Get(Operator @operator)
        {
            return FindFirstOrDefault(_DQOperators, @operator);
        }

        public DQOperator(string name, string symbol)
        {
            Name = name;
            Symbol = symbol;
        }

        /// <summary>
        /// Matches on Name when set, otherwise on Symbol, ignoring case, and returns the shared
        /// table entry rather than this object. It returns null when neither matches or both are
        /// empty; new DQOperator(null, "&lt;&gt;").Full() gives the NotEquals entry.
        /// </summary>
        public DQOperator Full()
        {
            foreach (DQOperator item in _DQOperators)
            {
                if (!string.IsNullOrEmpty(this.Name))
                {
                    if (string.Compare(item.Name, this.Name, true) == 0)
                    {
                        return item;
                    }
                }
                else if (!string.IsNullOrEmpty(this.Symbol))
                {
                    if (string.Compare(item.Symbol, this.Symbol, true) == 0)
                    {
                        return item;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// An overload taking Operator, not an override of object.Equals; it compares Name with the
        /// enum member name, ignoring case.
        /// </summary>
        public bool Equals(Operator @operator)
        {
            return string.Compare(this.Name, @operator.ToString(), true) == 0;
        }
    }
    #endregion
}
