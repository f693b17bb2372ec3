/*
 * Evaluates a comparison operator written as text, such as "<=", between two values and returns a
 * bool. The object overload checks whether both operands read as numbers or both as dates,
 * converts them, and passes them to a typed overload. The typed overload maps the operator text to
 * one of the helper methods. Equality and inequality compare the values' string forms, while the
 * ordering helpers use the built-in double and DateTime operators.
 */
using System;
using System.Windows.Forms;
using QuateMex.CustomMath.Ultility;

namespace QuateMex.CustomMath
{
    public class ComparingMath
    {
        /// <summary>
        /// Both operands are turned into strings first, so a null operand throws
        /// NullReferenceException. The number test runs first, so a pair that passes both tests is
        /// compared as doubles. A number paired with a date, or a pair that fits neither test,
        /// yields false for every operator, including "!=".
        /// </summary>
        public static bool Comparing(string strOperator, object left, object right)
        {
            if (StringHelper.IsNumber(left.ToString()) && StringHelper.IsNumber(right.ToString()))
                return Comparing(strOperator, Convert.ToDouble(left), Convert.ToDouble(right));
            if (StringHelper.IsDate(left.ToString()) && StringHelper.IsDate(right.ToString()))
                return Comparing(strOperator, Convert.ToDateTime(left), Convert.ToDateTime(right));
           
            return false;
        }
        /// <summary>
        /// An operator other than the six listed spellings, such as one with spaces, falls through
        /// to false.
        /// </summary>
        public static bool Comparing(string strOperator, double left, double right)
        {
            switch (strOperator)
            {
                case "==": return Equality(left, right);
                case "!=": return Inequality(left, right);
                case "<": return Lessthan(left, right);
                case "<=": return LessthanEqual(left, right);
                case ">": return Greaterthan(left, right);
                case ">=": return GreaterthanEqual(left, right);
            }
            return false;
        }
        public static bool Comparing(string strOperator, DateTime left, DateTime right)
        {
            switch (strOperator)
            {
                case "==": return Equality(left, right);
                case "!=": return Inequality(left, right);
                case "<": return Lessthan(left, right);
                case "<=": return LessthanEqual(left, right);
                case ">": return Greaterthan(left, right);
                case ">=": return GreaterthanEqual(left, right);

            }
            return false;
        }

        /// <summary>
        /// This compares text, not values, because the double or DateTime arguments are boxed and
        /// turned into strings. As a result, two NaN values count as equal here. DateTimes in the
        /// default format that differ only below one second also match.
        /// </summary>
        public static bool Equality(object left, object right)
        {
            if (left.ToString() == right.ToString())
            {
                return true;
            }
            return false;
        }
        public static bool Inequality(object left, object right)
        {
            if (left.ToString() != right.ToString())
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Any comparison involving NaN is false, so NaN is neither less than nor greater than any
        /// number here.
        /// </summary>
        public static bool Lessthan(double left, double right)
        {
            if (left < right)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// DateTime operators compare ticks only, so Kind (local versus UTC) is ignored.
        /// </summary>
        public static bool Lessthan(DateTime left, DateTime right)
        {
            if (left < right)
            {
                return true;
            }
            return false;
        }

        public static bool Greaterthan(double left, double right)
        {
            if (left > right)
            {
                return true;
            }
            return false;
        }
        public static bool Greaterthan(DateTime left, DateTime right)
        {
            if (left > right)
            {
                return true;
            }
            return false;
        }
        public static bool LessthanEqual(double left, double right)
        {
            if (left <= right)
            {
                return true;
            }
            return false;
        }

        public static bool LessthanEqual(DateTime left, DateTime right)
        {
            if (left <= right)
            {
                return true;
            }
            return false;
        }

        public static bool GreaterthanEqual(double left, double right)
        {
            if (left >= right)
            {
                return true;
            }
            return false;
        }
        public static bool GreaterthanEqual(DateTime left, DateTime right)
        {
            if (left >= right)
            {
                return true;
            }
            return false;
        }
    }
}
