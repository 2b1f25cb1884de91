/*
 * Row type that pairs a string ID with a float weight.
 */
namespace FENDEZA
{
    using System.Collections.Generic;
    using UnityEngine;

    public class XWeather
    {
        public XWeather()
        {

        }
        //Product ID

        public string ID { get; private set; } 
        //Product 天气权重

        public float Value { get; private set; } 
        //Product 备注

        public string Note { get; private set; }
        /// <summary>
        /// Reads ID, Value and Note for each row. A parse error logs its row and column and returns
        /// only the earlier rows.
        /// </summary>
        public static List<XWeather> ToList(DataStream data)
        {
            var list = new List<XWeather>(); try { while (data.NextLine()){ var v = new XWeather(); v.ID = data.GetString(); v.Value = data.GetFloat(); v.Note = data.GetString(); list.Add(v); } } catch (System.Exception e) { Debug.LogErrorFormat("xml error at [{0},{1}].{2}.{3}\n{4}\n", data.Row, data.Column, e.Message, data.TableName, e.StackTrace); } return list;
        }
    }
}
