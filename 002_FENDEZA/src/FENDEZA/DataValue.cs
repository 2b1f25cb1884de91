/*
 * Holds one value of one of six kinds together with a tag naming the kind; the constructor
 * overload picked by the argument's static type sets the tag and the matching field, and the Is
 * properties test the tag. The value properties return their field whatever the tag, so reading
 * IntValue from a string value gives 0 rather than throwing.
 */
using System;

namespace FENDEZA
{
    public class DataValue
    {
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

        /// <summary>
        /// Chosen only when no other overload fits better: a float argument goes to the double
        /// constructor and a string to the string one, but a value typed as object lands here.
        /// </summary>
        public DataValue(object v)
        {
            type = DataValueType.Object;
            objectValue = v;
        }

        public int IntValue { get { return this.intValue; } }
        public long LongValue { get { return this.longValue; } }
        public double DoubleValue { get { return this.doubleValue; } }
        public bool BoolValue { get { return boolValue; } }
        public string StringValue { get { return stringValue; } }

        public object ObjectValue { get { return objectValue; } }

        /// <summary>
        /// 是否是布尔类型
        /// </summary>
        public bool IsBoolean { get { return this.type == DataValueType.Boolean; } }

        /// <summary>
        /// 是否是double类型
        /// </summary>
        public bool IsDouble { get { return this.type == DataValueType.Double; } }

        /// <summary>
        /// 是否是整数类型
        /// </summary>
        public bool IsInt { get { return this.type == DataValueType.Int; } }

        /// <summary>
        /// 是否是长整型
        /// </summary>
        public bool IsLong { get { return this.type == DataValueType.Long; } }

        /// <summary>
        /// 是否是Object类型
        /// </summary>
        public bool IsObject { get { return this.type == DataValueType.Object; } }

        /// <summary>
        /// 是否是字符串类型
        /// </summary>
        public bool IsString { get { return this.type == DataValueType.String; } }

        /// <summary>
        /// 重置已记录的数值
        /// </summary>
        public void Reset()
        {
            // Clears the stored values but leaves type as it was, so after Reset an int value
            // still reports IsInt with IntValue 0.
            intValue = 0;
            longValue = 0L;
            doubleValue = 0.0;
            boolValue = false;
            stringValue = null;
            objectValue = null;
        }

        /// <summary>
        /// Set in a constructor; nothing in the class changes it afterwards.
        /// </summary>
        private DataValueType type;

        private int intValue;

        private long longValue;

        private double doubleValue;

        private bool boolValue;

        private string stringValue;

        private object objectValue;
    }
}
