/*
 * Moves values between a compact binary stream, DataRow cells, boxed objects and display text,
 * using the largest value of each numeric type as the marker for a missing value. Writers put that
 * marker where a cell is DBNull, and readers take values back in the order of a DataType list that
 * must match the list used for writing; the text helpers turn markers into a placeholder or
 * fallback. The string parsers return either the marker or a caller's default on failure. Two
 * public dictionaries map DataType values to CLR types and back; UshortDate and DateTime both map
 * to DateTime, which maps back only to DataType.DateTime.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Data;
using ZenraBex;

namespace LanraVel.Utils
{
    /// <summary>
    /// Every member is static; apart from the two public mapping dictionaries, which callers can
    /// read and change, the class keeps no state between calls.
    /// </summary>
    public static class DataTypeHelper
    {
        /// <summary>
        /// 取类型默认值
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static object GetDefalutValue(Type type)
        {
            // Chooses by the CLR TypeCode: Boolean gives false, the numeric codes listed give
            // their MaxValue marker, DateTime gives DataConst.NullDateTime and String gives an
            // empty string. UInt32, UInt64, SByte, Char and Object are not listed and return null;
            // for example typeof(int) gives int.MaxValue boxed, while typeof(int?) has TypeCode
            // Object and gives null.
            object val = null;
            switch (Type.GetTypeCode(type))
            {
                case TypeCode.Boolean:
                    val = false;
                    break;
                case TypeCode.Byte:
                    val = byte.MaxValue;
                    break;
                case TypeCode.Int16:
                    val = short.MaxValue;
                    break;
                case TypeCode.UInt16:
                    val = ushort.MaxValue;
                    break;
                case TypeCode.Int32:
                    val = int.MaxValue;
                    break;
                case TypeCode.Int64:
                    val = long.MaxValue;
                    break;
                case TypeCode.Single:
                    val = float.MaxValue;
                    break;
                case TypeCode.Double:
                    val = double.MaxValue;
                    break;
                case TypeCode.Decimal:
                    val = decimal.MaxValue;
                    break;
                case TypeCode.DateTime:
                    val = DataConst.NullDateTime;
                    break;
                case TypeCode.String:
                    val = "";
                    break;
                default:
                    break;
            }
            return val;
        }
        /// <summary>
        /// 取数据类型的空值
        /// </summary>
        /// <param name="t">变量类型</param>
        /// <returns>返回包含最大值的默认值</returns>
        public static object GetDefaultValue(DataType t)
        {
            // The same marker table keyed by DataType instead of TypeCode. Unlike GetDefalutValue
            // it covers UInt and ULong, but Bool, String, Decimal and DateTime are not listed here
            // and return null.
            object v = null;
            switch (t)
            {
                case DataType.Byte:
                    v = byte.MaxValue;
                    break;
                // UshortDate is stored as a ushort day number, so its empty marker is
                // ushort.MaxValue, the same as UShort.
                case DataType.UshortDate:
                case DataType.UShort:
                    v = ushort.MaxValue;
                    break;
                case DataType.Short:
                    v = short.MaxValue;
                    break;
                case DataType.Int:
                    v = int.MaxValue;
                    break;
                case DataType.UInt:
                    v = uint.MaxValue;
                    break;
                case DataType.Long:
                    v = long.MaxValue;
                    break;
                case DataType.ULong:
                    v = ulong.MaxValue;
                    break;
                case DataType.Float:
                    v = float.MaxValue;
                    break;
                case DataType.Double:
                    v = double.MaxValue;
                    break;
            }
            return v;
        }
        /// <summary>
        /// 转换值，如果等于变量的Null值则返回指定的DefaultValue,不等于则转换为字符串返回给前台. 
        /// </summary>
        /// <param name="value">需要转换的值</param>
        /// <param name="defaultValue">需要返回的空值，不传则内部是什么返回什么</param>
        /// <param name="precision">指定格式化精度类型</param>
        /// <returns></returns>
        /// <remarks>该方法可以弥补程序中大量ToString返回空值的问题，几乎所有用到变量空值的地方，转换应返回该方法。
        /// 2017/07/17
        /// </remarks>
        public static string GetValueIfMaxValue(object value, string defaultValue = "", int? precision = null)
        {
            // The result starts as defaultValue, so null input, a marker value and any type not
            // listed below (Char, SByte, DBNull or any other object) all return defaultValue
            // unchanged.
            string result = defaultValue;
            if (value != null)
            {
                Type t = value.GetType();
                // The switch uses the runtime type, so a marker is only recognised in its own
                // type: int.MaxValue boxed as int returns defaultValue, but the same number boxed
                // as long is printed as 2147483647.
                switch (Type.GetTypeCode(t))
                {
                    case TypeCode.Byte:
                        // For example, byte 7 becomes "7" while byte 255 returns defaultValue.
                        if ((Byte)value != byte.MaxValue) result = value.ToString();
                        break;
                    case TypeCode.Int16:
                        if ((Int16)value != short.MaxValue) result = value.ToString();
                        break;
                    case TypeCode.UInt16:
                        if ((UInt16)value != ushort.MaxValue) result = value.ToString();
                        break;
                    case TypeCode.UInt32:
                        if ((UInt32)value != uint.MaxValue) result = value.ToString();
                        break;
                    case TypeCode.UInt64:
                        if ((UInt64)value != ulong.MaxValue) result = value.ToString();
                        break;
                    case TypeCode.Int32:
                        if ((Int32)value != int.MaxValue) result = value.ToString();
                        break;
                    case TypeCode.Int64:
                        if ((Int64)value != long.MaxValue) result = value.ToString();
                        break;
                    case TypeCode.Single:
                        var single = (Single)value;
                        // Marker tests use exact equality, so only float.MaxValue itself counts as
                        // empty. With precision 2 the format string is "F2", turning 3.14159f into
                        // "3.14"; without precision the plain ToString text is used.
                        if (single != float.MaxValue)
                        {
                            if (!precision.HasValue)
                                result = single.ToString();
                            else
                                result = single.ToString("F" + precision.ToString());
                        }
                        break;
                    case TypeCode.Double:
                        var ds = (Double)value;
                        // Same rule as Single: only double.MaxValue exactly is empty, and
                        // precision 0 would format 2.6 as "3".
                        if (ds != double.MaxValue)
                        {
                            if (!precision.HasValue)
                                result = ds.ToString();
                            else
                                result = ds.ToString("F" + precision.ToString());
                        }
                        break;
                    case TypeCode.Decimal:
                        var d = (decimal)value;
                        // Decimal has no DataType marker elsewhere in this class, but
                        // decimal.MaxValue is still treated as empty here, matching
                        // GetDefalutValue.
                        if (d != decimal.MaxValue)
                        {
                            if (!precision.HasValue)
                                result = d.ToString();
                            else
                                result = d.ToString("F" + precision.ToString());
                        }
                        break;
                    case TypeCode.DateTime:
                        // 日期类型时defaultValue作为日期格式使用
                        result = ((DateTime)value).ToString(defaultValue);
                        break;
                    case TypeCode.Boolean:
                    // Booleans and strings are returned as text with no marker check; true becomes
                    // "True" and an empty string stays empty rather than becoming defaultValue.
                    case TypeCode.String:
                        result = value.ToString();
                        break;
                }
            }
            return result;
        }

        public static object ReadObject(DataType dataType, BinaryReader br)
        {
            // Reads one value of the given DataType from the current stream position and boxes it.
            // The stream carries no type tags, so the caller must pass the same DataType that was
            // written; unlisted types such as ULong, Char and DateTime read nothing, return null
            // and leave the stream where it was.
            object val = null;
            switch (dataType)
            {
                case DataType.Bool:
                    val = br.ReadBoolean();
                    break;
                case DataType.String:
                    // Strings are read through SerializeHelper.ReadVariableString here and written
                    // through SerializeHelper.WriteString by the write methods in this class.
                    val = SerializeHelper.ReadVariableString(br);
                    break;
                case DataType.Byte:
                    val = br.ReadByte();
                    break;
                case DataType.Short:
                    val = br.ReadInt16();
                    break;
                case DataType.UShort:
                    val = br.ReadUInt16();
                    break;
                case DataType.Int:
                    val = br.ReadInt32();
                    break;
                case DataType.UInt:
                    val = br.ReadUInt32();
                    break;
                case DataType.Long:
                    val = br.ReadInt64();
                    break;
                case DataType.Float:
                    val = br.ReadSingle();
                    break;
                case DataType.Decimal:
                    val = br.ReadDecimal();
                    break;
                case DataType.Double:
                    val = br.ReadDouble();
                    break;
                case DataType.UshortDate:
                    // A UshortDate holds whole OLE Automation days, so FromOADate gives a DateTime
                    // at midnight; the 65535 marker is not special-cased here and comes back as
                    // the date for that day number.
                    ushort u = br.ReadUInt16();
                    val = DateTime.FromOADate(u);
                    break;
                case DataType.ByteArray:
                    // Requests as many bytes as the whole stream holds, not the count remaining;
                    // ReadBytes returns fewer when the end comes first, so this takes everything
                    // from the current position to the end.
                    val = br.ReadBytes(((int)br.BaseStream.Length));
                    break;
                default:
                    break;
            }
            return val;
        }
        /// <summary>
        /// 把二进制中的数据填充到DataRow中
        /// </summary>
        /// <param name="row"></param>
        /// <param name="listDataType"></param>
        /// <param name="br"></param>
        public static void DeSerilizeDataRow(DataRow row, List<DataType> listDataType, BinaryReader br)
        {
            // Fills row[i] from listDataType[i] in order, so the list must give the columns in the
            // order and types the writer used, and the row needs at least as many columns as the
            // list has entries. Values keep their MaxValue markers; only
            // DeSerilizeFullStringDataRow turns them into text.
            for (int i = 0; i < listDataType.Count; i++)
            {
                // Types with no case here, such as Decimal, ULong and ByteArray, read nothing and
                // leave the cell unchanged, so every later column would be read from the wrong
                // bytes if one appeared in the list.
                switch (listDataType[i])
                {
                    case DataType.Bool:
                        row[i] = br.ReadBoolean();
                        break;
                    case DataType.String:
                        row[i] = SerializeHelper.ReadVariableString(br);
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
                    case DataType.UshortDate:
                        ushort u = br.ReadUInt16();
                        // Stored as a DateTime, so the column must accept DateTime values, not
                        // ushort.
                        row[i] = DateTime.FromOADate(u);
                        break;
                    default:
                        break;
                }
            }
        }
        // 从二进制解析为string类型数据
        public static void DeSerilizeFullStringDataRow(DataRow row, List<DataType> listDataType, BinaryReader br, string ifMaxAssignDefaultValue = "--", string format = null)
        {
            // Reads the same layout as DeSerilizeDataRow but stores every cell as a string, so
            // target columns must accept strings. Each marker becomes ifMaxAssignDefaultValue: an
            // Int read as 2147483647 is stored as "--" by default, while 42 is stored as "42".
            for (int i = 0; i < listDataType.Count; i++)
            {
                switch (listDataType[i])
                {
                    case DataType.Bool:
                        // Booleans have no marker and are stored as "True" or "False".
                        row[i] = br.ReadBoolean().ToString();
                        break;
                    case DataType.String:
                        row[i] = SerializeHelper.ReadVariableString(br);
                        break;
                    case DataType.Byte:
                        byte byteTemp = br.ReadByte();
                        // Byte 255 is the marker, so only 0 to 254 appear as numbers.
                        row[i] = byteTemp == byte.MaxValue ? ifMaxAssignDefaultValue : byteTemp.ToString();
                        break;
                    case DataType.Short:
                        short int16Temp = br.ReadInt16();
                        row[i] = int16Temp == short.MaxValue ? ifMaxAssignDefaultValue : int16Temp.ToString();
                        break;
                    case DataType.UShort:
                        ushort shortTemp = br.ReadUInt16();
                        //byte,short,ushort,int,uint,long,float,double类型如果为他们的最大值则代表无效值，要显示“--”
                        row[i] = shortTemp == ushort.MaxValue ? ifMaxAssignDefaultValue : shortTemp.ToString();
                        break;
                    case DataType.Int:
                        int intTemp = br.ReadInt32();
                        row[i] = intTemp == int.MaxValue ? ifMaxAssignDefaultValue : intTemp.ToString();
                        break;
                    case DataType.UInt:
                        uint uinttemp = br.ReadUInt32();
                        // For example uint 4294967295 is shown as the placeholder and 10 as "10".
                        row[i] = uinttemp == uint.MaxValue ? ifMaxAssignDefaultValue : uinttemp.ToString();
                        break;
                    case DataType.Long:
                        long longTemp = br.ReadInt64();
                        row[i] = longTemp == long.MaxValue ? ifMaxAssignDefaultValue : longTemp.ToString();
                        break;
                    case DataType.Float:
                        var floatVal = br.ReadSingle();
                        // format applies only to Float and Double; null gives the default text,
                        // and "F2" turns 3.14159 into "3.14".
                        row[i] = floatVal == float.MaxValue ? ifMaxAssignDefaultValue : floatVal.ToString(format);
                        break;
                    case DataType.Double:
                        var dblVal = br.ReadDouble();
                        row[i] = dblVal == double.MaxValue ? ifMaxAssignDefaultValue : dblVal.ToString(format);
                        break;
                    case DataType.UshortDate:
                        ushort ushordate = br.ReadUInt16();
                        // Dates show as yyyy-MM-dd, and the day number 65535 is shown as the
                        // placeholder instead of being converted.
                        row[i] = ushordate == ushort.MaxValue ? ifMaxAssignDefaultValue : DateTime.FromOADate(ushordate).ToString("yyyy-MM-dd");
                        break;
                    default:
                        break;
                }
            }
        }
        public static void SerializeDataRow(DataRow row, List<DataType> listDataType, BinaryWriter bw)
        {
          // Writes row[i] with listDataType[i], the inverse of DeSerilizeDataRow: a DBNull cell is
          // written as the type's MaxValue marker, false for Bool or an empty string for String,
          // which the readers later treat as empty.
          object value;
          for(int i = 0; i < listDataType.Count; i++)
          {
            // The casts below unbox, so each cell must hold exactly the listed type; an int in a
            // Long column, for example, throws InvalidCastException.
            value = row[i];
            // Types with no case here (ULong, Decimal, ByteArray, DateTime, Char) write nothing
            // for that column.
            switch(listDataType[i])
            {
              case DataType.Bool:
                // Bool has no marker, so DBNull and false are written the same and cannot be told
                // apart when read.
                bool boolVal = false;
                if(value != DBNull.Value)
                {
                  boolVal = (bool)value;
                }
                bw.Write(boolVal);
                break;
              case DataType.String:
                // A DBNull string is written as an empty string, so it reads back as empty, not as
                // DBNull.
                if(value != DBNull.Value)
                {
                  SerializeHelper.WriteString(bw, value.ToString());
                }
                else
                {
                  SerializeHelper.WriteString(bw, string.Empty);
                }
                break;
              case DataType.Byte:
                byte btValue = byte.MaxValue;
                if(value != DBNull.Value)
                {
                  btValue = (byte)value;
                }
                bw.Write(btValue);
                break;
              case DataType.Short:
                short iShortValue = short.MaxValue;
                if(value != DBNull.Value)
                {
                  iShortValue = (Int16)value;
                }
                bw.Write(iShortValue);
                break;
              case DataType.UshortDate:
                ushort uShortValue = ushort.MaxValue;
                if(value != DBNull.Value)
                {
                    // the Date product by the server use this type
                    uShortValue = (ushort)((DateTime)value).ToOADate();
                }
                bw.Write(uShortValue);
                break;
              case DataType.UShort:
                ushort uShortValue2 = ushort.MaxValue;
                if(value != DBNull.Value)
                {
                  uShortValue2 = (UInt16)value;
                }
                bw.Write(uShortValue2);
                break;
              case DataType.Int:
                // Writing int.MaxValue from a real cell gives the same bytes as DBNull, so that
                // number always reads back as empty.
                int intVlaue = int.MaxValue;
                if(value != DBNull.Value)
                {
                  intVlaue = (int)value;
                }
                bw.Write(intVlaue);
                break;
              case DataType.UInt:
                uint iUIntVlaue = uint.MaxValue;
                if(value != DBNull.Value)
                {
                  iUIntVlaue = (uint)value;
                }
                bw.Write(iUIntVlaue);
                break;
              case DataType.Long:
                long longVlaue = long.MaxValue;
                if(value != DBNull.Value)
                {
                  longVlaue = (long)value;
                }
                bw.Write(longVlaue);
                break;
              case DataType.Float:
                float singleVlaue = float.MaxValue;
                if(value != DBNull.Value)
                {
                  singleVlaue = (float)value;
                }
                bw.Write(singleVlaue);
                break;
              case DataType.Double:
                double doubleVlaue = double.MaxValue;
                if(value != DBNull.Value)
                {
                  doubleVlaue = (double)value;
                }
                bw.Write(doubleVlaue);
                break;
            }
          }
        }
        /// <summary>
        /// 把对象的值写入到二进制缓冲区
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="bw"></param>
        public static void WriteObject(object obj, BinaryWriter bw)
        {
            // Chooses the encoding from the object's runtime TypeCode instead of a DataType list
            // and writes the same MaxValue markers; a null obj throws at GetType.
            switch (Type.GetTypeCode(obj.GetType()))
            {
                // No type tag is written, so the reader must already know to read a Double here,
                // for example with ReadObject and DataType.Double.
                case TypeCode.Double:
                    double dblVal = double.MaxValue;
                    if (obj != System.DBNull.Value)
                    {
                        dblVal = (double)obj;
                    }
                    bw.Write(dblVal);
                    break;
                case TypeCode.Single:
                    float singleVal = float.MaxValue;
                    if (obj != System.DBNull.Value)
                    {
                        singleVal = (float)obj;
                    }
                    bw.Write(singleVal);
                    break;
                case TypeCode.Int32:
                    int intVal = int.MaxValue;
                    if (obj != System.DBNull.Value)
                    {
                        intVal = (int)obj;
                    }
                    bw.Write(intVal);
                    break;
                case TypeCode.UInt32:
                    uint iUIntVlaue = uint.MaxValue;
                    if (obj != System.DBNull.Value)
                    {
                        iUIntVlaue = (uint)obj;
                    }
                    bw.Write(iUIntVlaue);
                    break;
                case TypeCode.Boolean:
                    bool boolVal = false;
                    if (obj != System.DBNull.Value)
                    {
                        boolVal = (bool)obj;
                    }
                    bw.Write(boolVal);
                    break;
                // Strings use SerializeHelper.WriteString, matching what ReadVariableString reads
                // back.
                case TypeCode.String:
                    if (obj != System.DBNull.Value)
                    {
                        SerializeHelper.WriteString(bw, obj.ToString());
                    }
                    else
                    {
                        SerializeHelper.WriteString(bw, string.Empty);
                    }
                    break;
                case TypeCode.Byte:
                    byte btValue = byte.MaxValue;
                    if (obj != System.DBNull.Value)
                    {
                        btValue = (byte)obj;
                    }
                    bw.Write(btValue);
                    break;
                case TypeCode.Int16:
                    short iShortValue = short.MaxValue;
                    if (obj != System.DBNull.Value)
                    {
                        iShortValue = (Int16)obj;
                    }
                    bw.Write(iShortValue);
                    break;
                case TypeCode.UInt16:
                    ushort iUShortValue = ushort.MaxValue;
                    if (obj != System.DBNull.Value)
                    {
                        iUShortValue = (UInt16)obj;
                    }
                    bw.Write(iUShortValue);
                    break;
                case TypeCode.Int64:
                    long longVlaue = long.MaxValue;
                    if (obj != System.DBNull.Value)
                    {
                        longVlaue = (long)obj;
                    }
                    bw.Write(longVlaue);
                    break;
                case TypeCode.DateTime:
                    // A DateTime is stored in the UshortDate form, so it must be read back with
                    // DataType.UshortDate.
                    ushort uDateTimeValue = ushort.MaxValue;
                    if (obj != System.DBNull.Value)
                    {
                        // the Date product by the server use this type
                        double d = ((DateTime)obj).ToOADate();
                        // Only day numbers up to 65535 fit; a date whose OADate is 70000 keeps the
                        // marker 65535 and reads back as empty, while 43000.5 is written as 43000.
                        if (d <= uDateTimeValue)
                            uDateTimeValue = (ushort)d;
                    }
                    bw.Write(uDateTimeValue);
                    break;
                default:
                    // Decimal, Char, SByte, UInt64 and other unlisted types write nothing.
                    break;
            }
        }
        /// <summary>
        /// 判断变量是否等于该变量类型的默认值
        /// </summary>
        /// <param name="value">变量</param>
        /// <param name="t">变量类型</param>
        /// <returns>返回变量是否等于该变量类型的默认值</returns>
        /// <remarks>
        /// 2017/07/17
        /// </remarks>
        public static bool IsNull(object value, DataType t)
        {
            // null counts as empty. Each case unboxes to the exact type, so the boxed value must
            // match t: a UshortDate value must be the raw ushort, and passing a DateTime for it
            // throws InvalidCastException.
            if (value == null) return true;
            switch (t)
            {
                case DataType.Byte:
                    return (byte)value == byte.MaxValue;
                case DataType.UshortDate:
                case DataType.UShort:
                    return (ushort)value == ushort.MaxValue;
                case DataType.Short:
                    return (short)value == short.MaxValue;
                case DataType.Int:
                    return (int)value == int.MaxValue;
                case DataType.UInt:
                    return (uint)value == uint.MaxValue;
                case DataType.Long:
                    return (long)value == long.MaxValue;
                case DataType.ULong:
                    return (ulong)value == ulong.MaxValue;
                case DataType.Float:
                    return (float)value == float.MaxValue;
                case DataType.Double:
                    return (double)value == double.MaxValue;
                // Stop always returns true.
                case DataType.Stop:
                    return true;
            }
            // Bool, String, Decimal, DateTime and other unlisted types are empty only when null.
            return false;
        } /// <summary>
          /// 将字符串转换为指定类型变量
          /// </summary>
          /// <param name="s">字符串</param>
          /// <param name="t">变量类型</param>
          /// <returns></returns>
          /// <remarks>该方法的返回变量，适用于与变量类型相关的运算，产生空值运动运算；
          /// 如果期望不产生空值运算异常，应使用返回的是变量类型数据的方法
          /// </remarks>
        public static object ConvertStringToObject(string s, DataType t)
        {
            // Parses s into the boxed type for t and returns the type's marker, or
            // DataConst.NullDateTime for dates, when s is null or does not parse, so the caller
            // gets a value that IsNull recognises instead of an exception.
            object value = null;
            switch (t)
            {
                case DataType.Bool:
                    bool boolVal = false;
                    // Only "1" or "true" in any letter case gives true; "yes", "0", null and
                    // anything else give false.
                    if (s != null && (s.Equals("1") || s.Equals("true", StringComparison.CurrentCultureIgnoreCase)))
                    {
                        boolVal = true;
                    }
                    value = boolVal;
                    break;
                case DataType.String:
                    // Strings are passed through unchanged, including null.
                    value = s;
                    break;
                case DataType.Byte:
                    byte btValue = byte.MaxValue;
                    // TryParse sets its out value to 0 on failure, so the marker is assigned
                    // again; without this "abc" would give 0 instead of 255, and "300" (out of
                    // byte range) also gives the marker.
                    if (s == null || !byte.TryParse(s, out btValue))
                        btValue = byte.MaxValue;
                    value = btValue;
                    break;
                case DataType.Short:
                    Int16 iShortValue = short.MaxValue;
                    if (s == null || !Int16.TryParse(s, out iShortValue))
                        iShortValue = short.MaxValue;
                    value = iShortValue;
                    break;
                case DataType.UShort:
                    UInt16 uShortValue = ushort.MaxValue;
                    if (s == null || !UInt16.TryParse(s, out uShortValue))
                        uShortValue = ushort.MaxValue;
                    value = uShortValue;
                    break;
                case DataType.UshortDate:
                    // UshortDate parses a day number, not date text: "43000" becomes that OA day,
                    // while text with separators fails and gives DataConst.NullDateTime.
                    ushort uShortDate = 0;
                    if (s == null || !UInt16.TryParse(s, out uShortDate))
                    {
                        value = DataConst.NullDateTime;
                        break;
                    }
                    value = DateTime.FromOADate(uShortDate);
                    break;
                case DataType.Int:
                    int iValue = int.MaxValue;
                    if (s == null || !int.TryParse(s, out iValue))
                        iValue = int.MaxValue;
                    value = iValue;
                    break;
                case DataType.UInt:
                    uint uiValue = uint.MaxValue;
                    if (s == null || !uint.TryParse(s, out uiValue))
                        uiValue = uint.MaxValue;
                    value = uiValue;
                    break;
                case DataType.Long:
                    long lValue = long.MaxValue;
                    if (s == null || !long.TryParse(s, out lValue))
                        lValue = long.MaxValue;
                    value = lValue;
                    break;
                case DataType.ULong:
                    ulong ulValue = ulong.MaxValue;
                    if (s == null || !ulong.TryParse(s, out ulValue))
                        ulValue = ulong.MaxValue;
                    value = ulValue;
                    break;
                case DataType.Float:
                    float fValue = float.MaxValue;
                    // float.TryParse and double.TryParse use the current culture, so whether a
                    // comma or a point is the decimal separator depends on the machine settings.
                    if (s == null || !float.TryParse(s, out fValue))
                        fValue = float.MaxValue;
                    value = fValue;
                    break;
                case DataType.Double:
                    double dValue = double.MaxValue;
                    if (s == null || !double.TryParse(s, out dValue))
                        dValue = double.MaxValue;
                    value = dValue;
                    break;
                case DataType.DateTime:
                    DateTime dtValue = DataConst.NullDateTime;
                    // DateTime text is parsed with the current culture; a failed parse gives
                    // DataConst.NullDateTime, not DateTime.MinValue.
                    if (s == null || !DateTime.TryParse(s, out dtValue))
                        dtValue = DataConst.NullDateTime;
                    value = dtValue;
                    break;
                default:
                    // Types with no case, such as Decimal, ByteArray and Char, throw instead of
                    // returning a marker.
                    throw new Exception("Unknown DataType!");
            }
            return value;
        }
        /// <summary>
        ///  将字符串转换为指定类型变量
        /// </summary>
        /// <typeparam name="T">返回类型</typeparam>
        /// <param name="s">要转换的字符串</param>
        /// <param name="defaultValue">转换失败时返回的默认值类型</param>
        /// <returns></returns>
        /// <remarks>该方法的返回变量，适用于返回参数的传递，确保期望不产生空值运算异常，应使用返回的是变量类型数据的方法；
        /// 如果使用期望做算术运算产生异常，可以使用ConvertStringToObject，但使用后不适合直接返回参数传递
        /// </remarks>
        public static T ConvertStringToObject<T>(string s, T defaultValue)
        {
            // Starts from defaultValue and replaces it only when a parse succeeds, so failure
            // never gives a marker: ConvertStringToObject<int>("abc", -1) returns -1 and ("42",
            // -1) returns 42.
            T rt = defaultValue;
            object value = null;            
            switch (Type.GetTypeCode(typeof(T)))
            {
                case TypeCode.Boolean:
                    // Booleans always produce a value, so defaultValue is never returned for bool;
                    // null or unrecognised text gives false.
                    bool boolVal = false;
                    if (s != null && (s.Equals("1") || s.Equals("true", StringComparison.CurrentCultureIgnoreCase)))
                    {
                        boolVal = true;
                    }
                    value = boolVal;
                    break;
                case TypeCode.String:
                    // A null s leaves value null, so for string the result falls back to
                    // defaultValue.
                    value = s;
                    break;
                case TypeCode.Byte:
                    byte btValue;
                    // Overflow counts as failure: "300" for byte returns defaultValue.
                    if (s != null && byte.TryParse(s, out btValue))                    
                        value = btValue;                    
                        break;                
                case TypeCode.Int16:
                    Int16 iShortValue ;
                    if (s != null && Int16.TryParse(s, out iShortValue))                    
                        value = iShortValue;                    
                    break;                   
                case TypeCode.UInt16:
                    UInt16 uShortValue ;
                    if (s != null && UInt16.TryParse(s, out uShortValue))
                       value = uShortValue;
                    break;
                case TypeCode.Int32:                    
                    int iValue;
                    if (s != null && int.TryParse(s, out iValue))                        
                        value = iValue;
                    break;                   
                case TypeCode.UInt32:
                    uint uiValue;
                    if (s != null && uint.TryParse(s, out uiValue))
                        value = uiValue;
                    break;                    
                case TypeCode.Int64:                    
                    long lValue;
                    if (s != null && long.TryParse(s, out lValue))                        
                        value = lValue;
                    break;                   
                case TypeCode.UInt64:
                    ulong ulValue;
                    if (s != null && ulong.TryParse(s, out ulValue))
                        value = ulValue;
                    break;                   
                case TypeCode.Single:
                    float fValue;
                    if (s != null && float.TryParse(s, out fValue))
                        value = fValue;
                    break;                    
                case TypeCode.Double:
                    double dValue;
                    if (s != null && double.TryParse(s, out dValue))
                        value = dValue;
                    break;                    
                case TypeCode.DateTime:
                    DateTime dtValue;
                    // Unlike the non-generic version, which gives DataConst.NullDateTime, a failed
                    // date parse here returns defaultValue.
                    if (s != null && DateTime.TryParse(s, out dtValue))
                        value = dtValue;
                    break;
                case TypeCode.Decimal:
                    decimal dcValue;
                    if (s != null && decimal.TryParse(s, out dcValue))
                        value = dcValue;
                    break;
                default:
                    // Unsupported T, such as char, a nullable type or any class other than string,
                    // throws.
                    throw new Exception("Unknown DataType!");
            }
            if (value != null)
            {
                // Each case boxes exactly the type that matches T's TypeCode, so this unboxing
                // cast succeeds.
                rt = (T)value;
            }
            return rt;
        }

        /// <summary>
        /// 数据类型与值类型映射
        /// </summary>
        public static Dictionary<DataType, Type> dataTypeMappings = new Dictionary<DataType, Type>() { {DataType.Byte,typeof(Byte)},{DataType.Bool,typeof(bool)},{DataType.ByteArray,typeof(byte[])},
                                                                                                     {DataType.Char,typeof(char)},{DataType.UshortDate,typeof(DateTime)},{DataType.DateTime,typeof(DateTime)},{DataType.Decimal,typeof(decimal)},
                                                                                                     {DataType.Double,typeof(double)},{DataType.Float,typeof(float)},{DataType.Int,typeof(int)},{DataType.Long,typeof(long)},
                                                                                                     {DataType.Short,typeof(short)},{DataType.String,typeof(string)},{DataType.UShort,typeof(UInt16)},
                                                                                                     {DataType.UInt ,typeof(UInt32)},{DataType.ULong,typeof(UInt64)}};

        /// <summary>
        /// 值类型与数据类型映射
        /// </summary>
        public static Dictionary<Type, DataType> type2dataTypeMappings = new Dictionary<Type, DataType>() { {  typeof(Byte),DataType.Byte},{ typeof(bool), DataType.Bool},{ typeof(byte[]),DataType.ByteArray},
                                                                                                     {typeof(char),DataType.Char},{typeof(DateTime),DataType.DateTime},{ typeof(decimal),DataType.Decimal},
                                                                                                     {typeof(double),DataType.Double},{ typeof(float),DataType.Float},{ typeof(int),DataType.Int},{ typeof(long),DataType.Long},
                                                                                                     {typeof(short), DataType.Short},{typeof(string),DataType.String},{ typeof(UInt16),DataType.UShort},
                                                                                                     {typeof(UInt32 ), DataType.UInt},{ typeof(UInt64),DataType.ULong}};


    }
}
