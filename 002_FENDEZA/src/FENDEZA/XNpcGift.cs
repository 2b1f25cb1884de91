/*
 * Row type that pairs an int item ID with a float weight.
 */
namespace FENDEZA
{
    using System.Collections.Generic;
    using UnityEngine;

    public class XNpcGift
    {
        public XNpcGift()
        {

        }
        //Product 物品ID

       public int ID { get; private set; } 
        //Product 赠送权重

        public float Value { get; private set; } 
        //Product 备注

        public string Note { get; private set; }
        /// <summary>
        /// Reads ID, Value and Note for each row. On an exception it logs the position and returns
        /// the earlier rows.
        /// </summary>
        public static List<XNpcGift> ToList(DataStream data)
        {
            var list = new List<XNpcGift>(); try { while (data.NextLine()){ var v = new XNpcGift(); v.ID = data.GetInt(); v.Value = data.GetFloat(); v.Note = data.GetString(); list.Add(v); } } catch (System.Exception e) { Debug.LogErrorFormat("xml error at [{0},{1}].{2}.{3}\n{4}\n", data.Row, data.Column, e.Message, data.TableName, e.StackTrace); } return list;
        }
    }
}
