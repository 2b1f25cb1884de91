/*
 * Row type for an NPC settings table, with a string ID and a float value.
 */
namespace FENDEZA
{
    using System.Collections.Generic;
    using UnityEngine;

    public class XNpcConfig
    {
        public XNpcConfig()
        {

        }
        //Product ID

        public string ID { get; private set; } 
        //Product 赠送速度倍率

        public float Value { get; private set; } 
        //Product 备注

        public string Note { get; private set; }
        /// <summary>
        /// Reads ID, Value and Note for each row. A parse error logs its row and column and keeps
        /// only the rows before it.
        /// </summary>
        public static List<XNpcConfig> ToList(DataStream data)
        {
            var list = new List<XNpcConfig>(); try { while (data.NextLine()){ var v = new XNpcConfig(); v.ID = data.GetString();v.Value = data.GetFloat();v.Note = data.GetString(); list.Add(v); } } catch (System.Exception e) { Debug.LogErrorFormat("xml error at [{0},{1}].{2}.{3}\n{4}\n", data.Row, data.Column, e.Message, data.TableName, e.StackTrace); } return list;
        }
    }
}
