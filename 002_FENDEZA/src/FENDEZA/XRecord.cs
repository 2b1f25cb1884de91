/*
 * Row type for a table keyed by string ID, with a float value.
 */
namespace FENDEZA
{
    using System.Collections.Generic;
    using UnityEngine;

    public class XRecord
    {
        public XRecord()
        {

        } 
        //Product ID

      public string ID { get; private set; } 
        //Product 数据

        public float Value { get; private set; } 
        //Product 备注

        public string Note { get; private set; }
        /// <summary>
        /// Reads ID, Value and Note for each row. A parse error logs its position and returns only
        /// the completed rows.
        /// </summary>
        public static List<XRecord> ToList(DataStream data)
        {
            var list = new List<XRecord>(); try { while (data.NextLine()){ var v = new XRecord(); v.ID = data.GetString(); v.Value = data.GetFloat(); v.Note = data.GetString(); list.Add(v); } } catch (System.Exception e) { Debug.LogErrorFormat("xml error at [{0},{1}].{2}.{3}\n{4}\n", data.Row, data.Column, e.Message, data.TableName, e.StackTrace); } return list;
        }
    }
}
