/*
 * Row type with an int ID and a small dictionary built from two further columns.
 */
namespace FENDEZA
{
    using System.Collections.Generic;
    using UnityEngine;

    public class XTest
    {
        public XTest()
        {

        }
        //Product id

        public int ID { get; private set; } 
        //Product dict_tableString

        public Dictionary<string, DataValue> Dict_tableString { get; private set; }
        public static List<XTest> ToList(DataStream data)
        {
            // After ID, the next column becomes the "type" entry and the column after that, parsed
            // by GetTableString_Long, becomes the "value" entry. Both are wrapped in DataValue.
            var list = new List<XTest>(); try { while (data.NextLine()){ var v = new XTest(); v.ID = data.GetInt(); v.Dict_tableString = new Dictionary<string, DataValue>() { { "type", new DataValue(data.GetString()) }, { "value", new DataValue(data.GetTableString_Long()) }, }; list.Add(v); } } catch (System.Exception e) { Debug.LogErrorFormat("xml error at [{0},{1}].{2}.{3}\n{4}\n", data.Row, data.Column, e.Message, data.TableName, e.StackTrace); } return list;
        }
    }
}
