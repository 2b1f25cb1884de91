/*
 * Reads the test table: an integer ID per row, then a string column and a long-list column packed
 * into a dictionary under the keys type and value. Errors are logged with their row, column and
 * table name, and the rows already read are returned.
 */
using System;
using System.Collections.Generic;

namespace FENDEZA
{
    /// <summary>
    /// 测试配置
    /// </summary>
    public class XTest
    {
        public int ID
        {
            get; private set;
        }

        public Dictionary<string, DataValue> Dict_tableString
        {
            get; private set;
        }


        public static List<XTest> ToList(DataStream data)
        {
            List<XTest> list = new List<XTest>();
            try
            {
                while (data.NextLine())
                {
                    XTest node = new XTest();

                    node.ID = data.GetInt();
                    {
                        // The inner block gives each row its own new dictionary, so rows never
                        // share one. Both entries are wrapped in DataValue, so a string and a list
                        // fit the same map.
                        Dictionary<string, DataValue> dict = new Dictionary<string, DataValue>();
                        dict.Add("type", new DataValue(data.GetString()));
                        dict.Add("value", new DataValue(data.GetTableString_Long()));
                        node.Dict_tableString = dict;
                    }

                    list.Add(node);
                }
            }
            catch(Exception ex)
            {
                UnityEngine.Debug.LogErrorFormat("xml error at [{0},{1}].{2}.{3}\n{4}\n", data.Row, data.Column,
                    ex.Message, data.TableName, ex.StackTrace);
            }
            return list;
        }
    }
}
