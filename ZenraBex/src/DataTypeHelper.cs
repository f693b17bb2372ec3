/*
 * Converts between DataType codes, CLR types, strings and a compact binary row format, using each
 * numeric type's MaxValue as the marker for a missing value. SerializeDataRow and WriteObject
 * write DBNull values as that sentinel. ReadObject and DeSerilizeDataRow read raw values back.
 * DeSerilizeFullStringDataRow, GetValueIfMaxValue and IsNull turn the sentinel into a placeholder
 * string or a null test. UshortDate values travel as a two-byte whole OLE Automation day number,
 * and a row must be read with the same DataType list, in the same order, that wrote it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;

namespace ZenraBex
{
    /// <summary>
    /// All shared state is the two lookup tables, filled once by the static constructor; every
    /// other member works only on its arguments.
    /// </summary>
    public static class DataTypeHelper
    {
        /// <summary>
        /// Forward table from DataType to CLR type; UshortDate and DateTime both map to DateTime,
        /// so its 16 entries are not one-to-one.
        /// </summary>
        public static Dictionary<DataType, Type> dataTypeMappings;
        /// <summary>
        /// Reverse table with 15 entries; DateTime maps back only to UshortDate, so a
        /// DataType.DateTime looked up as a type and back comes out as UshortDate.
        /// </summary>
        public static Dictionary<Type, DataType> type2dataTypeMappings;

        /// <summary>
        /// Runs once before the class is first used; both tables are public fields, so entries a
        /// caller adds or replaces are seen by every other caller.
        /// </summary>
        static DataTypeHelper()
        {
            // The capacity of 16 matches the number of forward entries added below.
            dataTypeMappings = new Dictionary<DataType, Type>(16);

            dataTypeMappings[DataType.Byte] = typeof(byte);
            dataTypeMappings[DataType.Bool] = typeof(bool);
            dataTypeMappings[DataType.ByteArray] = typeof(byte[]);
            dataTypeMappings[DataType.Char] = typeof(char);
            dataTypeMappings[DataType.UshortDate] = typeof(DateTime);
            dataTypeMappings[DataType.DateTime] = typeof(DateTime);
            dataTypeMappings[DataType.Decimal] = typeof(decimal);
            dataTypeMappings[DataType.Double] = typeof(double);
            dataTypeMappings[DataType.Float] = typeof(float);
            dataTypeMappings[DataType.Int] = typeof(int);
            dataTypeMappings[DataType.Long] = typeof(long);
            dataTypeMappings[DataType.Short] = typeof(short);
            dataTypeMappings[DataType.String] = typeof(string);
            dataTypeMappings[DataType.UShort] = typeof(ushort);
            dataTypeMappings[DataType.UInt] = typeof(uint);
            dataTypeMappings[DataType.ULong] = typeof(ulong);

            type2dataTypeMappings = new Dictionary<Type, DataType>(16);

            type2dataTypeMappings[typeof(byte)] = DataType.Byte;
            type2dataTypeMappings[typeof(bool)] = DataType.Bool;
            type2dataTypeMappings[typeof(byte[])] = DataType.ByteArray;
            type2dataTypeMappings[typeof(char)] = DataType.Char;
            // Any code that picks a DataType from a CLR type therefore stores dates in the
            // two-byte day format.
            type2dataTypeMappings[typeof(DateTime)] = DataType.UshortDate;
            type2dataTypeMappings[typeof(decimal)] = DataType.Decimal;
            type2dataTypeMappings[typeof(double)] = DataType.Double;
            type2dataTypeMappings[typeof(float)] = DataType.Float;
            type2dataTypeMappings[typeof(int)] = DataType.Int;
            type2dataTypeMappings[typeof(long)] = DataType.Long;
            type2dataTypeMappings[typeof(short)] = DataType.Short;
            type2dataTypeMappings[typeof(string)] = DataType.String;
            type2dataTypeMappings[typeof(ushort)] = DataType.UShort;
            type2dataTypeMappings[typeof(uint)] = DataType.UInt;
            type2dataTypeMappings[typeof(ulong)] = DataType.ULong;
        }

        /// <summary>
        /// Returns the boxed "no value" sentinel for a CLR type: MaxValue for numbers, false for
        /// bool, DataConst.NullDateTime for DateTime and the empty string for string. Types not
        /// listed, including UInt32, UInt64, Char and byte[], fall to default and give null. The
        /// value is boxed as the exact type, so typeof(short) gives a boxed Int16 of 32767 that can
        /// be unboxed directly.
        /// </summary>
        public static object GetDefalutValue(Type type)
        {
            object obj = null;

            // Type.GetTypeCode reports an enum by its underlying type and a nullable type such as
            // int? as Object, so int? falls to the null default.
            switch (Type.GetTypeCode(type))
            {
                case TypeCode.Boolean:
                    obj = false;
                    break;

                case TypeCode.Byte:
                    obj = byte.MaxValue;
                    break;

                case TypeCode.Int16:
                    obj = Int16.MaxValue;
                    break;

                case TypeCode.UInt16:
                    obj = UInt16.MaxValue;
                    break;

                case TypeCode.Int32:
                    obj = Int32.MaxValue;
                    break;

                case TypeCode.Int64:
                    obj = Int64.MaxValue;
                    break;

                case TypeCode.Single:
                    obj = float.MaxValue;
                    break;

                case TypeCode.Double:
                    obj = double.MaxValue;
                    break;

                case TypeCode.Decimal:
                    obj = decimal.MaxValue;
                    break;

                case TypeCode.DateTime:
                    obj = DataConst.NullDateTime;
                    break;

                case TypeCode.String:
                    obj = string.Empty;
                    break;

                default:
                    break;
            }

            return obj;
        }

        /// <summary>
        /// Same sentinel idea keyed by DataType. UshortDate yields the raw stored marker
        /// UInt16.MaxValue (65535) rather than a DateTime, matching what the binary writers put in
        /// the stream. Bool, String, Char, Decimal, DateTime and ByteArray give null.
        /// </summary>
        public static object GetDefaultValue(DataType t)
        {
            object obj = null;

            switch (t)
            {
                case DataType.Byte:
                    obj = byte.MaxValue;
                    break;

                case DataType.UShort:
                case DataType.UshortDate:
                    obj = UInt16.MaxValue;
                    break;

                case DataType.Short:
                    obj = Int16.MaxValue;
                    break;

                case DataType.Int:
                    obj = Int32.MaxValue;
                    break;

                case DataType.UInt:
                    obj = UInt32.MaxValue;
                    break;

                case DataType.Long:
                    obj = Int64.MaxValue;
                    break;

                case DataType.ULong:
                    obj = UInt64.MaxValue;
                    break;

                case DataType.Float:
                    obj = float.MaxValue;
                    break;

                case DataType.Double:
                    obj = double.MaxValue;
                    break;

                default:
                    break;
            }

            return obj;
        }

        /// <summary>
        /// 如果值非最大值则返回其值，否则返回默认值
        /// </summary>
        /// <param name="value">数据库值</param>
        /// <returns></returns>
        public static string GetValueIfMaxValue(object value, string defaultValue, int? precision)
        {
            // defaultValue is returned for null, for a value equal to its type's MaxValue, and for
            // types the switch does not list, such as Char, SByte or DBNull.
            string result = defaultValue;
            if (value != null)
            {
                Type type = value.GetType();
                switch (Type.GetTypeCode(type))
                {
                    // Integer cases unbox to the type GetTypeCode reported, so the cast always
                    // matches; an Int32 of 2147483647 returns defaultValue, while 42 returns "42".
                    case TypeCode.Byte:
                        if ((byte)value != byte.MaxValue)
                        {
                            result = value.ToString();
                        }
                        break;
                    case TypeCode.Int16:
                        if ((Int16)value != Int16.MaxValue)
                        {
                            result = value.ToString();
                        }
                        break;
                    case TypeCode.UInt16:
                        if ((UInt16)value != UInt16.MaxValue)
                        {
                            result = value.ToString();
                        }
                        break;
                    case TypeCode.UInt32:
                        if ((UInt32)value != UInt32.MaxValue)
                        {
                            result = value.ToString();
                        }
                        break;
                    case TypeCode.UInt64:
                        if ((UInt64)value != UInt64.MaxValue)
                        {
                            result = value.ToString();
                        }
                        break;
                    case TypeCode.Int32:
                        if ((Int32)value != Int32.MaxValue)
                        {
                            result = value.ToString();
                        }
                        break;
                    case TypeCode.Int64:
                        if ((Int64)value != Int64.MaxValue)
                        {
                            result = value.ToString();
                        }
                        break;
                    case TypeCode.Single:
                        {
                            float fdara = (float)value;
                            if (fdara != float.MaxValue)
                            {
                                // "F" plus the digit count fixes the number of decimals, so
                                // 3.14159 with precision 2 becomes "3.14" and precision 0 rounds
                                // to a whole number; both this form and the plain ToString follow
                                // the current culture's decimal separator.
                                if (precision != null)
                                {
                                    result = fdara.ToString("F" + precision);
                                }
                                else
                                {
                                    result = fdara.ToString();
                                }
                            }
                        }
                        break;
                    case TypeCode.Double:
                        {
                            double fdara = (double)value;
                            if (fdara != double.MaxValue)
                            {
                                if (precision != null)
                                {
                                    result = fdara.ToString("F" + precision);
                                }
                                else
                                {
                                    result = fdara.ToString();
                                }
                            }
                        }
                        break;
                    // Decimal uses decimal.MaxValue as its marker, matching
                    // GetDefalutValue(typeof(decimal)), and applies the same precision rule.
                    case TypeCode.Decimal:
                        {
                            decimal fdara = (decimal)value;
                            if (fdara != decimal.MaxValue)
                            {
                                if (precision != null)
                                {
                                    result = fdara.ToString("F" + precision);
                                }
                                else
                                {
                                    result = fdara.ToString();
                                }
                            }
                        }
                        break;
                    // For dates defaultValue is the format string, not a fallback: with
                    // "yyyy-MM-dd" a date gives "2000-01-01", and a null format gives the general
                    // date form. No date is treated as missing here.
                    case TypeCode.DateTime:
                        result = ((DateTime)value).ToString(defaultValue);
                        break;
                    // Booleans give "True" or "False" and strings are returned as they are;
                    // neither type has a missing marker.
                    case TypeCode.Boolean:
                    case TypeCode.String:
                        result = value.ToString();
                        break;
                    default:
                        break;
                }
            }

            return result;
        }

        /// <summary>
        /// Reads one value of the given DataType from the reader's current position and returns it
        /// boxed; sentinels come back as read, not as null. Char, ULong and DateTime are not
        /// handled and return null without consuming any bytes.
        /// </summary>
        public static object ReadObject(DataType dataType, BinaryReader br)
        {
            object obj = null;

            switch (dataType)
            {
                case DataType.Bool:
                    obj = br.ReadBoolean();
                    break;

                case DataType.String:
                    // Strings use SerializeHelper's variable-length encoding, the counterpart of
                    // SerializeHelper.WriteString used by the writers below.
                    obj = SerializeHelper.ReadVariableString(br, false);
                    break;

                case DataType.Byte:
                    obj = br.ReadByte();
                    break;

                case DataType.Short:
                    obj = br.ReadInt16();
                    break;

                case DataType.UShort:
                    obj = br.ReadUInt16();
                    break;

                case DataType.Int:
                    obj = br.ReadInt32();
                    break;

                case DataType.UInt:
                    obj = br.ReadUInt32();
                    break;

                case DataType.Long:
                    obj = br.ReadInt64();
                    break;

                case DataType.Float:
                    obj = br.ReadSingle();
                    break;

                case DataType.Decimal:
                    obj = br.ReadDecimal();
                    break;

                case DataType.Double:
                    obj = br.ReadDouble();
                    break;

                // Two bytes hold a whole OLE Automation day count, so 36526 reads back as
                // 2000-01-01 at midnight; the sentinel 65535 comes back as an ordinary date, not
                // as a missing value.
                case DataType.UshortDate:
                    {
                        UInt16 tmp = br.ReadUInt16();
                        obj = DateTime.FromOADate(tmp);
                    }
                    break;
                case DataType.ByteArray:
                    // Requests as many bytes as the whole stream holds; ReadBytes stops at end of
                    // stream, so this takes everything from the current position onward and must
                    // be the last value read. The stream must support Length.
                    obj = br.ReadBytes((int)br.BaseStream.Length);
                    break;

                default:
                    break;
            }

            return obj;
        }

        /// <summary>
        /// Fills columns 0 to Count-1 in order, column i taking type listDataType[i]. It handles
        /// exactly the eleven types SerializeDataRow writes, so a row written with a list reads
        /// back with the same list. Decimal, Char, ULong, DateTime and ByteArray columns read
        /// nothing and keep their value. Sentinels go into the row as read, so an Int column gets
        /// 2147483647, not DBNull. The row needs at least Count columns whose types accept these
        /// boxed values.
        /// </summary>
        public static void DeSerilizeDataRow(DataRow row, List<DataType> listDataType, BinaryReader br)
        {
            for (int i = 0; i < listDataType.Count; i++)
            {
                switch (listDataType[i])
                {
                    case DataType.Bool:
                        row[i] = br.ReadBoolean();
                        break;

                    case DataType.String:
                        row[i] = SerializeHelper.ReadVariableString(br, false);
                        break;

                    case DataType.Byte:
                        row[i] = br.ReadByte();
                        break;

                    case DataType.Short:
                        row[i] = br.ReadInt16();
                        break;

                    case DataType.UShort:
                        row[i] = br.ReadUInt16();
                        break;

                    case DataType.Int:
                        row[i] = br.ReadInt32();
                        break;

                    case DataType.UInt:
                        row[i] = br.ReadUInt32();
                        break;

                    case DataType.Long:
                        row[i] = br.ReadInt64();
                        break;

                    case DataType.Float:
                        row[i] = br.ReadSingle();
                        break;

                    case DataType.Double:
                        row[i] = br.ReadDouble();
                        break;

                    // Time of day was dropped when writing, so the column receives midnight of the
                    // stored day.
                    case DataType.UshortDate:
                        {
                            UInt16 tmp = br.ReadUInt16();
                            row[i] = DateTime.FromOADate(tmp);
                        }
                        break;

                    default:
                        break;
                }

            }
        }

        //可能会产生的异常，公共方法调用时需要捕捉
        public static void DeSerilizeFullStringDataRow(DataRow row, List<DataType> listDataType, BinaryReader br,
            string ifMaxAssignDefaultValue, string format)
        {
            // Same stream layout as DeSerilizeDataRow, but every column receives a string, so the
            // row's columns must accept strings. A numeric sentinel becomes
            // ifMaxAssignDefaultValue: an Int of 2147483647 with "-" gives "-", while 15 gives
            // "15". A stream that ends early makes the reader throw EndOfStreamException, one of
            // the exceptions callers have to catch.
            for (int i = 0; i < listDataType.Count; i++)
            {
                switch (listDataType[i])
                {
                    case DataType.Bool:
                        // Booleans have no sentinel and always become "True" or "False".
                        row[i] = br.ReadBoolean().ToString();
                        break;

                    case DataType.String:
                        row[i] = SerializeHelper.ReadVariableString(br, false);
                        break;

                    case DataType.Byte:
                        {
                            byte tmp = br.ReadByte();
                            row[i] = tmp == byte.MaxValue ? ifMaxAssignDefaultValue : tmp.ToString();
                        }
                        break;

                    case DataType.Short:
                        {
                            Int16 tmp = br.ReadInt16();
                            row[i] = tmp == Int16.MaxValue ? ifMaxAssignDefaultValue : tmp.ToString();
                        }
                        break;

                    case DataType.UShort:
                        {
                            UInt16 tmp = br.ReadUInt16();
                            row[i] = tmp == UInt16.MaxValue ? ifMaxAssignDefaultValue : tmp.ToString();
                        }
                        break;

                    case DataType.Int:
                        {
                            Int32 tmp = br.ReadInt32();
                            row[i] = tmp == Int32.MaxValue ? ifMaxAssignDefaultValue : tmp.ToString();
                        }
                        break;

                    case DataType.UInt:
                        {
                            UInt32 tmp = br.ReadUInt32();
                            row[i] = tmp == UInt32.MaxValue ? ifMaxAssignDefaultValue : tmp.ToString();
                        }
                        break;

                    case DataType.Long:
                        {
                            Int64 tmp = br.ReadInt64();
                            row[i] = tmp == Int64.MaxValue ? ifMaxAssignDefaultValue : tmp.ToString();
                        }
                        break;

                    case DataType.Float:
                        {
                            float tmp = br.ReadSingle();
                            // Only Float and Double use format; "F2" turns 1.5 into "1.50", and a
                            // null or empty format gives the general form.
                            row[i] = tmp == float.MaxValue ? ifMaxAssignDefaultValue : tmp.ToString(format);
                        }
                        break;

                    case DataType.Double:
                        {
                            double tmp = br.ReadDouble();
                            row[i] = tmp == double.MaxValue ? ifMaxAssignDefaultValue : tmp.ToString(format);
                        }
                        break;

                    case DataType.UshortDate:
                        {
                            UInt16 tmp = br.ReadUInt16();
                            // The raw day is checked for 65535 before conversion, then shown as
                            // year-month-day, so 36526 becomes "2000-01-01".
                            row[i] = tmp == UInt16.MaxValue ? ifMaxAssignDefaultValue : DateTime.FromOADate(tmp).ToString("yyyy-MM-dd");
                        }
                        break;

                    default:
                        break;
                }

            }
        }

        /// <summary>
        /// Writes columns 0 to Count-1 in listDataType order with no header or count, so the reader
        /// must already know the list. DBNull becomes the type's sentinel, false for Bool or the
        /// empty string for String. Each cast unboxes, so a column must hold exactly that CLR type;
        /// an Int32 in a Short column throws InvalidCastException. Example: types [Int, Short] with
        /// values [DBNull, 5] write the six bytes FF FF FF 7F 05 00.
        /// </summary>
        public static void SerializeDataRow(DataRow row, List<DataType> listDataType, BinaryWriter bw)
        {
            object obj = null;

            for (int i = 0; i < listDataType.Count; i++)
            {
                obj = row[i];

                switch (listDataType[i])
                {

                    case DataType.Bool:
                        bool bVal = false;
                        // Bool has no sentinel: DBNull and false both write a single 0 byte, so
                        // the reader cannot tell them apart.
                        if (obj != DBNull.Value)
                        {
                            bVal = (bool)obj;
                        }
                        bw.Write(bVal);
                        break;

                    case DataType.String:
                        // DBNull and an empty string produce identical bytes.
                        if (obj != DBNull.Value)
                        {
                            SerializeHelper.WriteString(bw, obj.ToString());
                        }
                        else
                        {
                            SerializeHelper.WriteString(bw, string.Empty);
                        }
                        break;

                    case DataType.Byte:
                        // A DBNull Byte column writes 255, which DeSerilizeFullStringDataRow later
                        // replaces with its placeholder.
                        byte yVal = byte.MaxValue;
                        if (obj != DBNull.Value)
                        {
                            yVal = (byte)obj;
                        }
                        bw.Write(yVal);
                        break;

                    case DataType.Short:
                        Int16 shortVal = Int16.MaxValue;
                        if (obj != DBNull.Value)
                        {
                            shortVal = (Int16)obj;
                        }
                        bw.Write(shortVal);
                        break;

                    case DataType.UshortDate:
                        UInt16 uShortDateVal = UInt16.MaxValue;
                        if (obj != DBNull.Value)
                        {
                            // ToOADate returns fractional days and the cast keeps only the whole
                            // day, so 2000-01-01 18:00 (36526.75) is written as 36526.
                            uShortDateVal = (UInt16)((DateTime)obj).ToOADate();
                        }
                        bw.Write(uShortDateVal);
                        break;

                    case DataType.UShort:
                        UInt16 uShortVal = UInt16.MaxValue;
                        if (obj != DBNull.Value)
                        {
                            uShortVal = (UInt16)obj;
                        }
                        bw.Write(uShortVal);
                        break;

                    case DataType.Int:
                        int intVal = Int32.MaxValue;
                        if (obj != DBNull.Value)
                        {
                            intVal = (int)obj;
                        }
                        bw.Write(intVal);
                        break;

                    case DataType.UInt:
                        uint uIntVal = UInt32.MaxValue;
                        if (obj != DBNull.Value)
                        {
                            uIntVal = (uint)obj;
                        }
                        bw.Write(uIntVal);
                        break;

                    case DataType.Long:
                        Int64 longVal = Int64.MaxValue;
                        if (obj != DBNull.Value)
                        {
                            longVal = (Int64)obj;
                        }
                        bw.Write(longVal);
                        break;

                    case DataType.Float:
                        float fVal = float.MaxValue;
                        if (obj != DBNull.Value)
                        {
                            fVal = (float)obj;
                        }
                        bw.Write(fVal);
                        break;

                    case DataType.Double:
                        double dbVal = double.MaxValue;
                        if (obj != DBNull.Value)
                        {
                            dbVal = (double)obj;
                        }
                        bw.Write(dbVal);
                        break;

                    // Decimal, Char, ULong, DateTime and ByteArray columns write nothing, the same
                    // set the readers skip, which keeps both sides aligned.
                    default:
                        break;
                }
            }

        }

        /// <summary>
        /// Writes one value chosen by its runtime type, using the same encodings as
        /// SerializeDataRow, with DateTime stored as a two-byte day. obj must not be null because
        /// GetType is called on it. Decimal, Char, UInt64, byte[], DBNull and any other unlisted
        /// type reach default and write nothing.
        /// </summary>
        public static void WriteObject(object obj, BinaryWriter bw)
        {
            TypeCode objCode = Type.GetTypeCode(obj.GetType());

            switch (objCode)
            {
                case TypeCode.Double:
                    double dbVal = double.MaxValue;
                    if (obj != DBNull.Value)
                    {
                        dbVal = (double)obj;
                    }
                    bw.Write(dbVal);
                    break;

                case TypeCode.Single:
                    float fVal = float.MaxValue;
                    if (obj != DBNull.Value)
                    {
                        fVal = (float)obj;
                    }
                    bw.Write(fVal);
                    break;

                case TypeCode.Int32:
                    int intVal = Int32.MaxValue;
                    if (obj != DBNull.Value)
                    {
                        intVal = (int)obj;
                    }
                    bw.Write(intVal);
                    break;

                case TypeCode.UInt32:
                    uint uIntVal = UInt32.MaxValue;
                    if (obj != DBNull.Value)
                    {
                        uIntVal = (uint)obj;
                    }
                    bw.Write(uIntVal);
                    break;

                case TypeCode.Boolean:
                    bool bVal = false;
                    if (obj != DBNull.Value)
                    {
                        bVal = (bool)obj;
                    }
                    bw.Write(bVal);
                    break;

                case TypeCode.String:
                    if (obj != DBNull.Value)
                    {
                        SerializeHelper.WriteString(bw, obj.ToString());
                    }
                    else
                    {
                        SerializeHelper.WriteString(bw, string.Empty);
                    }
                    break;

                case TypeCode.Byte:

                    byte yVal = byte.MaxValue;
                    if (obj != DBNull.Value)
                    {
                        yVal = (byte)obj;
                    }
                    bw.Write(yVal);
                    break;

                case TypeCode.Int16:

                    Int16 shortVal = Int16.MaxValue;
                    if (obj != DBNull.Value)
                    {
                        shortVal = (Int16)obj;
                    }
                    bw.Write(shortVal);
                    break;

                case TypeCode.UInt16:

                    UInt16 uShortVal = UInt16.MaxValue;
                    if (obj != DBNull.Value)
                    {
                        uShortVal = (UInt16)obj;
                    }
                    bw.Write(uShortVal);
                    break;

                case TypeCode.Int64:

                    Int64 longVal = Int64.MaxValue;
                    if (obj != DBNull.Value)
                    {
                        longVal = (Int64)obj;
                    }
                    bw.Write(longVal);
                    break;

                // A day count above 65535 cannot fit in two bytes, so such a date is written as
                // the sentinel 65535 and is treated as missing by DeSerilizeFullStringDataRow;
                // time of day is truncated as in SerializeDataRow.
                case TypeCode.DateTime:
                    {
                        UInt16 uShortDateVal = UInt16.MaxValue;
                        if (obj != DBNull.Value)
                        {
                            double lVal = ((DateTime)obj).ToOADate();
                            if (lVal <= UInt16.MaxValue)
                            {
                                uShortDateVal = (UInt16)lVal;
                            }
                        }
                        bw.Write(uShortDateVal);
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Tests a boxed value against the sentinel for DataType t. Null and DataType.Stop always
        /// count as missing, and types without a sentinel (Bool, String, Char, Decimal, DateTime,
        /// ByteArray) return false. The value must be boxed as the exact matching type; for
        /// UshortDate that is the raw ushort day count, so passing a DateTime from ReadObject
        /// throws InvalidCastException.
        /// </summary>
        public static bool IsNull( object value,DataType t)
        {
            if (value == null)
                return true;
            switch (t)
            {
                case DataType.Byte:
                    return (byte)value == byte.MaxValue;

                case DataType.UShort:
                    return (UInt16)value == UInt16.MaxValue;

                case DataType.UshortDate:
                    return (UInt16)value == UInt16.MaxValue;

                case DataType.Short:
                    return (Int16)value == Int16.MaxValue;

                case DataType.Int:
                    return (Int32)value == Int32.MaxValue;

                case DataType.UInt:
                    return (UInt32)value == UInt32.MaxValue;

                case DataType.Long:
                    return (Int64)value == Int64.MaxValue;

                case DataType.ULong:
                    return (UInt64)value == UInt64.MaxValue;

                case DataType.Float:
                    return (float)value == float.MaxValue;

                case DataType.Double:
                    return (double)value == double.MaxValue;

                case DataType.Stop:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// 根据特定类型将字符传转换为对应的对象
        /// </summary>
        /// <param name="s"></param>
        /// <param name="t"></param>
        /// <returns></returns>
        public static object ConvertStringToObject(string s, DataType t)
        {
            // Null input or a failed parse becomes the type's sentinel, so "abc" for Int gives
            // 2147483647, which IsNull then reports as missing. Numbers are parsed with the
            // current culture's format.
            object obj = null;
            switch (t)
            {
                case DataType.Bool:
                    bool bVal = false;
                    if (s != null)
                    {
                        // Only "1" or "true" in any letter case count as true; "yes", "0", null or
                        // anything else gives false.
                        if (s.Equals("1") || s.Equals("true", StringComparison.CurrentCultureIgnoreCase))
                        {
                            bVal = true;
                        }
                    }
                    obj = bVal;
                    break;

                case DataType.String:
                    obj = s;
                    break;

                case DataType.Byte:
                    byte yVal = 0;
                    if (s == null || !byte.TryParse(s, out yVal))
                    {
                        yVal = byte.MaxValue;
                    }
                    obj = yVal;
                    break;

                case DataType.Short:
                    Int16 shortVal = 0;
                    if (s == null || !short.TryParse(s, out shortVal))
                    {
                        shortVal = Int16.MaxValue;
                    }
                    obj = shortVal;
                    break;

                case DataType.UShort:
                    UInt16 uShortVal = 0;
                    if (s == null || !ushort.TryParse(s, out uShortVal))
                    {
                        uShortVal = UInt16.MaxValue;
                    }
                    obj = uShortVal;
                    break;

                // The string must hold a day number, not date text: "36526" gives 2000-01-01,
                // while "2000-01-01" fails to parse and gives DataConst.NullDateTime. The result
                // is a DateTime, not the raw ushort the binary writers use.
                case DataType.UshortDate:
                    UInt16 uShortDateVal = 0;
                    if (s == null || !ushort.TryParse(s, out uShortDateVal))
                    {
                        obj = DataConst.NullDateTime;
                    }
                    else
                    {
                        obj = DateTime.FromOADate(uShortDateVal);
                    }
                    break;

                case DataType.Int:
                    Int32 intVal = 0;
                    if (s == null || !Int32.TryParse(s, out intVal))
                    {
                        intVal = Int32.MaxValue;
                    }
                    obj = intVal;
                    break;

                case DataType.UInt:
                    UInt32 uIntVal = 0;
                    if (s == null || !UInt32.TryParse(s, out uIntVal))
                    {
                        uIntVal = UInt32.MaxValue;
                    }
                    obj = uIntVal;
                    break;

                case DataType.Long:
                    Int64 longVal = 0;
                    if (s == null || !Int64.TryParse(s, out longVal))
                    {
                        longVal = Int64.MaxValue;
                    }
                    obj = longVal;
                    break;

                case DataType.ULong:
                    UInt64 uLongVal = 0;
                    if (s == null || !UInt64.TryParse(s, out uLongVal))
                    {
                        uLongVal = UInt64.MaxValue;
                    }
                    obj = uLongVal;
                    break;

                case DataType.Float:
                    float fVal = 0;
                    if (s == null || !float.TryParse(s, out fVal))
                    {
                        fVal = float.MaxValue;
                    }
                    obj = fVal;
                    break;

                case DataType.Double:
                    double dbVal = 0;
                    if (s == null || !double.TryParse(s, out dbVal))
                    {
                        dbVal = double.MaxValue;
                    }
                    obj = dbVal;
                    break;

                default:
                    // Char, Decimal, DateTime, ByteArray and any other unlisted DataType throw
                    // here instead of returning null.
                    throw new Exception("Unknown DataType!");
            }
            return obj;
        }

        /// <summary>
        /// 根据defaultValue的类型将传入的字符串转换为指定类型的值
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="s"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        public static T ConvertStringToObject<T>(string s, T defaultValue)
        {
            // Returns defaultValue when s is null or does not parse, so
            // ConvertStringToObject("12", 0) gives 12 and ConvertStringToObject("x", 0) gives 0;
            // no sentinel is involved in this overload.
            T result = defaultValue;

            object obj = null;

            // GetTypeCode of a nullable type such as int? is Object, so such a T reaches the
            // throwing default.
            TypeCode t = Type.GetTypeCode(typeof(T));

            switch (t)
            {
                case TypeCode.Boolean:
                    // Bool ignores defaultValue: a null or unrecognised string yields false, never
                    // the caller's default.
                    bool bVal = false;
                    if (s != null)
                    {
                        if (s.Equals("1") || s.Equals("true", StringComparison.CurrentCultureIgnoreCase))
                        {
                            bVal = true;
                        }
                    }
                    obj = bVal;
                    break;

                case TypeCode.String:
                    // A null s leaves obj null, so the caller gets defaultValue; an empty string
                    // is returned as it is.
                    obj = s;
                    break;

                case TypeCode.Byte:
                    {
                        byte yVal = 0;
                        if (s != null && byte.TryParse(s, out yVal))
                        {
                            obj = yVal;
                        }
                    }
                    break;

                case TypeCode.Int16:
                    {
                        Int16 shortVal = 0;
                        if (s != null && short.TryParse(s, out shortVal))
                        {
                            obj = shortVal;
                        }
                    }
                    break;

                case TypeCode.UInt16:
                    {
                        UInt16 uShortVal = 0;
                        if (s != null && ushort.TryParse(s, out uShortVal))
                        {
                            obj = uShortVal;
                        }
                    }
                    break;

                case TypeCode.Int32:
                    {
                        Int32 intVal = 0;
                        if (s != null && Int32.TryParse(s, out intVal))
                        {
                            obj = intVal;
                        }
                    }
                    break;

                case TypeCode.UInt32:
                    {
                        UInt32 uIntVal = 0;
                        if (s != null && UInt32.TryParse(s, out uIntVal))
                        {
                            obj = uIntVal;
                        }
                    }
                    break;

                case TypeCode.Int64:
                    {
                        Int64 longVal = 0;
                        if (s != null && Int64.TryParse(s, out longVal))
                        {
                            obj = longVal;
                        }
                    }
                    break;

                case TypeCode.UInt64:
                    {
                        UInt64 uLongVal = 0;
                        if (s != null && UInt64.TryParse(s, out uLongVal))
                        {
                            obj = uLongVal;
                        }
                    }
                    break;

                case TypeCode.Single:
                    {
                        float fVal = 0;
                        if (s != null && float.TryParse(s, out fVal))
                        {
                            obj = fVal;
                        }
                    }
                    break;

                case TypeCode.Double:
                    {
                        double dbVal = 0;
                        if (s != null && double.TryParse(s, out dbVal))
                        {
                            obj = dbVal;
                        }
                    }
                    break;

                // Date text is parsed with the current culture's rules; failure keeps
                // defaultValue.
                case TypeCode.DateTime:
                    DateTime dt;
                    if (s != null && DateTime.TryParse(s, out dt))
                    {
                        obj = dt;
                    }
                    break;

                case TypeCode.Decimal:
                    decimal dec;
                    if (s != null && decimal.TryParse(s, out dec))
                    {
                        obj = dec;
                    }
                    break;

                default:
                    throw new Exception("Unknown DataType!");
            }

            // obj holds a boxed value of exactly T's primitive type, so this unboxing cast
            // succeeds whenever a case set it.
            if (obj != null)
            {
                result = (T)obj;
            }

            return result;
        }

    }
}
