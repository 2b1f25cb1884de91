/*
 * Row type for the NPC table, including four list-valued columns.
 */
namespace FENDEZA
{
    using System.Collections.Generic;
    using UnityEngine;

    public class XNpc
    {
        public XNpc()
        {

        } 
        //Product ID

        public int ID { get; private set; } 
        //Product 动物名

       public string Name { get; private set; } 
        //Product 预制体名称

       public string PrefabName { get; private set; } 
        //Product 场景名称

        public string Scene { get; private set; } 
        //Product 动物出现间隔时间(分钟)

        public int TapTime { get; private set; } 
        //Product 道具类型

        public List<int> ItemDrop { get; private set; } 
        //Product 道具数量

        public List<int> ItemCount { get; private set; } 
        //Product 宝箱类型

        public List<int> TreasureDrop { get; private set; } 
        //Product 宝箱数量

        public List<int> TreasureCount { get; private set; } 
        //Product 备注

        public string Note { get; private set; }
        /// <summary>
        /// Column order: ID, Name, PrefabName, Scene, TapTime, then ItemDrop, ItemCount,
        /// TreasureDrop and TreasureCount, then Note. The four list columns are each parsed into a
        /// list of ints by GetTableString_Int. On an exception it logs the error's row and column
        /// and returns the rows completed so far.
        /// </summary>
        public static List<XNpc> ToList(DataStream data)
        {
            var list = new List<XNpc>(); try { while (data.NextLine()){ var v = new XNpc(); v.ID = data.GetInt(); v.Name = data.GetString(); v.PrefabName = data.GetString(); v.Scene = data.GetString(); v.TapTime = data.GetInt(); v.ItemDrop = data.GetTableString_Int();v.ItemCount = data.GetTableString_Int();v.TreasureDrop = data.GetTableString_Int();v.TreasureCount = data.GetTableString_Int();v.Note = data.GetString(); list.Add(v); } } catch (System.Exception e) { Debug.LogErrorFormat("xml error at [{0},{1}].{2}.{3}\n{4}\n", data.Row, data.Column, e.Message, data.TableName, e.StackTrace); } return list;
        }
    }
}
