/*
 * Reads a table held as text, one record per line with fields split on the '▃' character, and
 * hands the fields back one at a time as typed values. A caller gets a stream from Create, then
 * loops on NextLine and, for each row, calls the Get methods in the table's column order; each
 * call takes the next field of the current row. Row and Column report where the cursor stands, so
 * a caller that catches a parse error can say which cell failed. Single empty numeric cells come
 * back as the type's MinValue, empty bool cells as false.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace FENDEZA
{
    public class DataStream
    {
        /// <summary>
        /// Only returned through TableName, for callers to put in their error messages.
        /// </summary>
        private readonly string tableName;
        /// <summary>
        /// Non-blank lines of the input, fixed at construction.
        /// </summary>
        private string[] lines;
        /// <summary>
        /// Index into lines of the current row; -1 until the first NextLine, so Row reads -1 before
        /// any row is read.
        /// </summary>
        private int lineIndex;
        /// <summary>
        /// Fields of the current row, replaced on each successful NextLine; null until then, so a
        /// Get call before the first NextLine throws NullReferenceException.
        /// </summary>
        private string[] splits;
        /// <summary>
        /// Index of the next field to hand out; GetField reads it and moves it on.
        /// </summary>
        private int splitsIndex;

        private DataStream(string fileName, string file, Encoding encode)
        {
            // Splitting on the two characters '\r' and '\n' with RemoveEmptyEntries handles both
            // "\r\n" and bare "\n" endings and drops blank lines, so "a\r\n\r\nb" gives two rows
            // and Length counts only non-blank lines.
            lines = file.Split("\r\n".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            // Starts before the first row so that the first NextLine lands on index 0.
            lineIndex = -1;
            tableName = fileName;
        }

        /// <summary>
        /// 多少行数据
        /// </summary>
        public int Length
        {
            get
            {
                return lines.Length;
            }
        }

        /// <summary>
        /// The constructor is private, so this is the way to build a stream; a null encoding is
        /// replaced with UTF-8 before it is passed on.
        /// </summary>
        public static DataStream Create(string fileName, string file, Encoding encode = null)
        {
            return new DataStream(fileName, file, (encode != null ? encode : Encoding.UTF8));
        }

        /// <summary>
        /// 获取表名
        /// </summary>
        public string TableName
        {
            get
            {
                return this.tableName;
            }
        }

        /// <summary>
        /// 返回当前一行数据
        /// </summary>
        /// <returns></returns>
        private string GetLine()
        {
            // Expects lineIndex to be inside lines, which NextLine checks before calling this.
            return lines[lineIndex];
        }

        /// <summary>
        /// 返回当前行的当前列的数据
        /// </summary>
        /// <returns></returns>
        private string GetField()
        {
            // The index is incremented before the element is read, so when a row is short the
            // IndexOutOfRangeException leaves Column pointing at the missing field; reading past
            // the end of a row throws rather than giving a default.
            return splits[splitsIndex++];
        }

        /// <summary>
        /// 发生错误
        /// </summary>
        /// <param name="err"></param>
        private void Error(string err)
        {
            throw new Exception(err);
        }

        /// <summary>
        /// 行移动一行
        /// </summary>
        /// <returns></returns>
        public bool NextLine()
        {
            // Advance first, then test: once the rows run out lineIndex stays past the end and
            // every later call keeps returning false.
            lineIndex++;
            if (lineIndex >= Length)
            {
                return false;
            }
            string line = GetLine();
            // Consecutive separators give empty fields rather than being dropped, so columns keep
            // their positions; "5▃▃x" yields "5", "" and "x", and the empty middle field becomes a
            // sentinel in GetInt or GetFloat.
            splits = line.Split(new char[] { '▃' });
            // Restart the field cursor so the first Get call on the new row reads column 0.
            splitsIndex = 0;
            return true;
        }

        /// <summary>
        /// 当前行
        /// </summary>
        public int Row
        {
            get
            {
                // Zero-based index among the non-blank lines, not the line number in the source
                // text, since blank lines were removed.
                return lineIndex;
            }
        }

        /// <summary>
        /// 当前列
        /// </summary>
        public int Column
        {
            get
            {
                // Index of the field most recently handed out: after reading "3" and "1.5" from
                // "3▃1.5▃note" it is 1, and right after NextLine it is -1.
                return splitsIndex - 1;
            }
        }

        #region 基础类型转换


        /// <summary>
        /// 获取当前int类型值
        /// </summary>
        /// <returns></returns>
        public int GetInt()
        {
            // An empty cell gives int.MinValue; text such as "abc" throws FormatException and
            // "3000000000" throws OverflowException, both after the field has been consumed.
            string data = GetField();
            if (string.IsNullOrEmpty(data))
            {
                return int.MinValue;
            }
            return Convert.ToInt32(data, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// 获取当前long类型值
        /// </summary>
        /// <returns></returns>
        public long GetLong()
        {
            // Same rules as GetInt, with long.MinValue for an empty cell.
            string data = GetField();
            if (string.IsNullOrEmpty(data))
            {
                return long.MinValue;
            }
            return Convert.ToInt64(data, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// 获取当前float类型值
        /// </summary>
        /// <returns></returns>
        public float GetFloat()
        {
            string data = GetField();
            if (string.IsNullOrEmpty(data))
            {
                // An empty cell becomes float.MinValue as a sentinel. Parsing is culture-invariant,
                // so the tables' '.' decimal separator reads the same on every device.
                return float.MinValue;
            }
            return Convert.ToSingle(data, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// 获取当前String类型值
        /// </summary>
        /// <returns></returns>
        public string GetString()
        {
            // Returns the raw field text; an empty cell gives "", not null.
            return GetField();
        }

        /// <summary>
        /// 获取当前Bool类型值
        /// </summary>
        /// <returns></returns>
        public bool GetBool()
        {
            string data = GetField();
            if (string.IsNullOrEmpty(data))
            {
                return false;
            }
            // Any text other than "0" counts as true, so "1", "2" and "false" all give true; only
            // "0" and an empty cell give false.
            return data.Equals("0") == false;//非0为true
        }

        /// <summary>
        /// 获取内表的数据
        /// </summary>
        /// <returns></returns>
        public List<int> GetTableString_Int()
        {
            // Reads one cell that holds a comma-separated list, unlike GetArray_Int, which reads
            // several cells.
            string data = GetField();
            return _GetTableString_Int(data);
        }

        public List<long> GetTableString_Long()
        {
            string data = GetField();
            return _GetTableString_Long(data);
        }

        public List<float> GetTableString_Float()
        {
            string data = GetField();
            return _GetTableString_Float(data);
        }

        public List<bool> GetTableString_Bool()
        {
            string data = GetField();
            return _GetTableString_Bool(data);
        }

        public List<string> GetTableString_String()
        {
            string data = GetField();
            return _GetTableString_String(data);
        }

        private List<int> _GetTableString_Int(string v)
        {
            List<int> ret = new List<int>();
            // Commas with nothing between them are skipped, so "1,,2," gives [1, 2] and an empty
            // cell gives an empty list instead of a sentinel; a non-numeric item throws
            // FormatException and the items parsed so far are lost.
            string[] temp = v.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < temp.Length; i++)
            {
                ret.Add(Convert.ToInt32(temp[i], CultureInfo.InvariantCulture));
            }
            return ret;
        }


        private List<long> _GetTableString_Long(string v)
        {
            List<long> ret = new List<long>();
            string[] temp = v.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < temp.Length; i++)
            {
                ret.Add(Convert.ToInt64(temp[i], CultureInfo.InvariantCulture));
            }
            return ret;
        }

        private List<float> _GetTableString_Float(string v)
        {
            List<float> ret = new List<float>();
            string[] temp = v.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < temp.Length; i++)
            {
                ret.Add(Convert.ToSingle(temp[i], CultureInfo.InvariantCulture));
            }
            return ret;
        }

        private List<bool> _GetTableString_Bool(string v)
        {
            List<bool> ret = new List<bool>();
            string[] temp = v.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < temp.Length; i++)
            {
                // Each item follows the GetBool rule: "0,1,2" gives [false, true, true].
                ret.Add(temp[i].Equals("0") == false);//非0为true
            }
            return ret;
        }

        private List<string> _GetTableString_String(string v)
        {
            List<string> ret = new List<string>();
            string[] temp = v.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < temp.Length; i++)
            {
                // Items are kept as written, surrounding spaces included, so " a, b" gives " a"
                // and " b".
                ret.Add(temp[i]);
            }
            return ret;
        }


        /// <summary>
        /// 获取连续多列的数据
        /// </summary>
        /// <returns></returns>
        public List<int> GetArray_Int(int outer)
        {
            // Reads outer consecutive columns of the current row through GetInt, so empty cells
            // become int.MinValue; with outer 0 or below nothing is read and the list is empty,
            // and a row shorter than outer throws partway.
            List<int> ret = new List<int>();
            for (int i = 0; i < outer; i++)
            {
                ret.Add(GetInt());
            }
            return ret;
        }

        public List<long> GetArray_Long(int outer)
        {
            List<long> ret = new List<long>();
            for (int i = 0; i < outer; i++)
            {
                ret.Add(GetLong());
            }
            return ret;
        }

        public List<float> GetArray_Float(int outer)
        {
            List<float> ret = new List<float>();
            for (int i = 0; i < outer; i++)
            {
                ret.Add(GetFloat());
            }
            return ret;
        }

        public List<bool> GetArray_Bool(int outer)
        {
            List<bool> ret = new List<bool>();
            for (int i = 0; i < outer; i++)
            {
                ret.Add(GetBool());
            }
            return ret;
        }

        public List<string> GetArray_String(int outer)
        {
            List<string> ret = new List<string>();
            for (int i = 0; i < outer; i++)
            {
                // Empty cells stay "" here, since GetString applies no sentinel.
                ret.Add(GetString());
            }
            return ret;
        }
        #endregion
    }
}
