/*
 * Row type for the shop table: an int ID and a note.
 */
namespace FENDEZA
{
    using System.Collections.Generic;
    using UnityEngine;

    public class XShop
    {
        public XShop()
        {

        }
        //Product 商店物品id

        public int ID { get; private set; } 
        //Product 备注

        public string Note { get; private set; }
        public static List<XShop> ToList(DataStream data)
        {
            // Reads ID and Note until NextLine returns false. An error logs its position and keeps
            // the earlier rows.
            var list = new List<XShop>(); try { while (data.NextLine()){ var v = new XShop(); v.ID = data.GetInt(); v.Note = data.GetString(); list.Add(v); } } catch (System.Exception e) { Debug.LogErrorFormat("xml error at [{0},{1}].{2}.{3}\n{4}\n", data.Row, data.Column, e.Message, data.TableName, e.StackTrace); } return list;
        }
    }
}
