/*
 * Reads a text table row by row and field by field. The whole text is split into non-empty lines,
 * and NextLine moves to the next line and splits it on '▃'. Each Get call then takes the next
 * field and converts it with invariant-culture rules. Table readers must call the getters in
 * exactly the file's column order, and Row and Column report where that cursor stood when parsing
 * failed. DataValue is a separate holder for one typed value plus a tag saying which of its fields
 * is set.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

namespace FENDEZA
{
    /// <summary>
    /// 整体数据切割流
    /// </summary>
    public class DataStream
    {
        /// <summary>
        /// Name given to Create, exposed as TableName so parse error logs can say which table a bad
        /// row came from.
        /// </summary>
        readonly string tableName;
        string[] lines; int lineIndex;
        string[] splits; int splitsIndex;
        public int Length { get { return lines.Length; } }
        public static DataStream Create(string fileName, string @file, Encoding encode = null)
        {
            return new DataStream(fileName, @file, encode ?? Encoding.UTF8);
        }
        public string TableName { get { return tableName; } }
        string GetLine() { return lines[lineIndex]; }
        /// <summary>
        /// The post-increment advances the index even when the array access throws, so after a
        /// too-short row Column names the missing field: asking "a▃1.5" for a third field throws at
        /// index 2, and Column then reports 2.
        /// </summary>
        string GetField() { return splits[splitsIndex++]; }
        DataStream(string fileName, string @file, Encoding encode)
        {
            // Splitting on both '\r' and '\n' with empty entries removed accepts CRLF or LF
            // endings and drops blank lines, so "a\r\n\r\nb" yields two lines.
            lines = @file.Split("\r\n".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
            lineIndex = -1;
            tableName = fileName;
        }
        void Error(string err) { throw new Exception(err); }
        public bool NextLine() { if (++lineIndex < Length) { splits = GetLine().Split('▃'); splitsIndex = 0; return true; } return false; }
        public int Row { get { return lineIndex; } }
        public int Column { get { return splitsIndex - 1; } }
        /// <summary>
        /// An empty field yields int.MinValue, which tells a missing value apart from a written 0.
        /// Non-numeric text throws FormatException, and values outside the int range throw
        /// OverflowException.
        /// </summary>
        public int GetInt() { var x = GetField(); return string.IsNullOrEmpty(x) ? int.MinValue : Convert.ToInt32(x, CultureInfo.InvariantCulture); }
        public long GetLong() { var x = GetField(); return string.IsNullOrEmpty(x) ? long.MinValue : Convert.ToInt64(x, CultureInfo.InvariantCulture); }
        /// <summary>
        /// Parsed culture-invariant, so the tables' '.' decimal separator reads the same whatever
        /// the device locale.
        /// </summary>
        public float GetFloat() { var x = GetField(); return string.IsNullOrEmpty(x) ? float.MinValue : Convert.ToSingle(x, CultureInfo.InvariantCulture); }
        public string GetString() { return GetField(); }
        /// <summary>
        /// An empty field and exactly "0" read as false; any other text, including "false" or " 0",
        /// reads as true.
        /// </summary>
        public bool GetBool() { var x = GetField(); return string.IsNullOrEmpty(x) ? false : !x.Equals("0"); }
        /// <summary>
        /// Each GetTableString variant consumes one field and splits it on commas with empty pieces
        /// dropped, so an empty cell gives an empty list rather than a marker value, and "3,,5"
        /// gives [3, 5].
        /// </summary>
        public List<int> GetTableString_Int() { return _GetTableString_Int(GetField()); }
        public List<long> GetTableString_Long() { return _GetTableString_Long(GetField()); }
        public List<float> GetTableString_Float() { return _GetTableString_Float(GetField()); }
        public List<bool> GetTableString_Bool() { return _GetTableString_Bool(GetField()); }
        public List<string> GetTableString_String() { return _GetTableString_String(GetField()); }
        private List<int> _GetTableString_Int(string v)
        {
            List<int> result = new List<int>();
            var ss = v.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < ss.Length; i++) result.Add(Convert.ToInt32(ss[i], CultureInfo.InvariantCulture));
            return result;
        }
        private List<long> _GetTableString_Long(string v)
        {
            List<long> result = new List<long>();
            var ss = v.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < ss.Length; i++) result.Add(Convert.ToInt64(ss[i], CultureInfo.InvariantCulture));
            return result;
        }
        private List<float> _GetTableString_Float(string v)
        {
            List<float> result = new List<float>();
            var ss = v.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < ss.Length; i++) result.Add(Convert.ToSingle(ss[i], CultureInfo.InvariantCulture));
            return result;
        }
        private List<bool> _GetTableString_Bool(string v)
        {
            List<bool> result = new List<bool>();
            var ss = v.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < ss.Length; i++) result.Add(!ss[i].Equals("0"));
            return result;
        }
        private List<string> _GetTableString_String(string v)
        {
            List<string> result = new List<string>();
            var ss = v.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < ss.Length; i++) result.Add(ss[i]);
            return result;
        }
        /// <summary>
        /// Reads outer consecutive fields as separate columns, each with GetInt's empty-field rule;
        /// an outer of zero or less consumes nothing and returns an empty list.
        /// </summary>
        public List<int> GetArray_Int(int outer)
        {
            List<int> result = new List<int>();
            for (int i = 0; i < outer; i++)
                result.Add(GetInt());
            return result;
        }
        public List<long> GetArray_Long(int outer)
        {
            List<long> result = new List<long>();
            for (int i = 0; i < outer; i++)
                result.Add(GetLong());
            return result;
        }
        public List<float> GetArray_Float(int outer)
        {
            List<float> result = new List<float>();
            for (int i = 0; i < outer; i++)
                result.Add(GetFloat());
            return result;
        }
        public List<bool> GetArray_Bool(int outer)
        {
            List<bool> result = new List<bool>();
            for (int i = 0; i < outer; i++)
                result.Add(GetBool());
            return result;
        }
        public List<string> GetArray_String(int outer)
        {
            List<string> result = new List<string>();
            for (int i = 0; i < outer; i++)
                result.Add(GetString());
            return result;
        }
    }

    /// <summary>
    /// Holds one value with a tag set by whichever constructor ran; only the field matching the tag
    /// carries data. Overload resolution picks the constructor, so a float argument is stored as
    /// Double and a null literal selects the string constructor.
    /// </summary>
    public class DataValue
    {
        int intValue;
        public int IntValue { get { return intValue; } }
        long longValue;
        public long LongValue { get { return longValue; } }
        double doubleValue;
        public double DoubleValue { get { return doubleValue; } }
        bool boolValue;
        public bool BoolValue { get { return boolValue; } }
        string stringValue;
        public string StringValue { get { return stringValue; } }
        object objectValue;
        public object ObjectValue { get { return objectValue; } }

        DataValueType type = DataValueType.None;
        public bool IsBoolean { get { return type == DataValueType.Boolean; } }
        public bool IsDouble { get { return type == DataValueType.Double; } }
        public bool IsInt { get { return type == DataValueType.Int; } }
        public bool IsLong { get { return type == DataValueType.Long; } }
        public bool IsObject { get { return type == DataValueType.Object; } }
        public bool IsString { get { return type == DataValueType.String; } }

        public DataValue(int v)
        {
            type = DataValueType.Int;
            intValue = v;
        }
        public DataValue(long v)
        {
            type = DataValueType.Long;
            longValue = v;
        }
        public DataValue(double v)
        {
            type = DataValueType.Double;
            doubleValue = v;
        }
        public DataValue(bool v)
        {
            type = DataValueType.Boolean;
            boolValue = v;
        }
        public DataValue(string v)
        {
            type = DataValueType.String;
            stringValue = v;
        }
        public DataValue(object v)
        {
            type = DataValueType.Object;
            objectValue = v;
        }
        /// <summary>
        /// Clears every stored value but leaves the type tag as it was, so IsInt and the other
        /// checks still answer for the original kind while the value reads as its default.
        /// </summary>
        public void Reset()
        {
            intValue = 0;
            longValue = 0;
            doubleValue = 0;
            boolValue = false;
            stringValue = null;
            objectValue = null;
        }
    }
}
