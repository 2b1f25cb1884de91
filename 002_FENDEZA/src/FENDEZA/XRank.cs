/*
 * Row type for the rank table, one int rank per row.
 */
namespace FENDEZA
{
    using System.Collections.Generic;
    using UnityEngine;

    public class XRank
    {
        public XRank()
        {

        }
        //Product ID

        public int ID { get; private set; } 
        //Product 值区间上限

        public float Value { get; private set; } 
        //Product 对应评级

        public int Rank { get; private set; } 
        //Product 备注

        public string Note { get; private set; }
        /// <summary>
        /// Reads ID, Value, Rank and Note in that order. A bad cell logs its row, column and table
        /// name and ends the read with the rows parsed so far.
        /// </summary>
        public static List<XRank> ToList(DataStream data)
        {
            var list = new List<XRank>(); try { while (data.NextLine()){ var v = new XRank(); v.ID = data.GetInt(); v.Value = data.GetFloat(); v.Rank = data.GetInt(); v.Note = data.GetString(); list.Add(v); } } catch (System.Exception e) { Debug.LogErrorFormat("xml error at [{0},{1}].{2}.{3}\n{4}\n", data.Row, data.Column, e.Message, data.TableName, e.StackTrace); } return list;
        }
    }
}
