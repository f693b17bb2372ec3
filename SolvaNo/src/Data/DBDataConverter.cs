/*
 * Turns database cell values into int, long, double or DateTime without throwing. Each method
 * parses the value's ToString text and, on any exception, returns 0 or DateTime.MinValue. A null
 * cell yields the default, because ToString on null throws inside the try, and DBNull yields it
 * too, because its text is empty.
 */
using System;

namespace SolvaNo.Data
{
    public class DBDataConverter
    {
        public static int ConvertToInt(object obj)
        {
            try
            {
                return int.Parse(obj.ToString());
            }
            catch (Exception)
            {
                return 0;
            }
        }

        public static long ConvertToLong(object obj)
        {
            try
            {
                return long.Parse(obj.ToString());
            }
            catch (Exception)
            {
                return 0;
            }
        }



        public static double ConvertToDouble(object obj)
        {
            try
            {
                return double.Parse(obj.ToString());
            }
            catch (Exception)
            {
                return 0;
            }
        }

        public static DateTime ConvertToDateTime(object obj)
        {

            try
            {
                return DateTime.Parse(obj.ToString());
            }
            catch (Exception)
            {
                return DateTime.MinValue;
            }

        }
    }
}
