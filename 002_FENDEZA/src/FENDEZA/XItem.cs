/*
 * Row type for the item table. The private setters leave ToList as the only place that fills it.
 */
namespace FENDEZA
{
    using System.Collections.Generic;
    using UnityEngine;

    public class XItem
    {
        public XItem()
        {

        }
        //Product 物品序号

        public int ID { get; private set; } 
        //Product 物品名称

        public string Name { get; private set; } 
        //Product 物品额外信息

        public int ExID { get; private set; } 
        //Product 图标

        public int IconID { get; private set; } 
        //Product 出售价格

        public int Price { get; private set; } 
        //Product 描述

        public string Des { get; private set; } 
        //Product 耐久度

        public int Durability { get; private set; } 
        //Product 背包类型

        public int BagType { get; private set; } 
        //Product 物品类型

        public int ItemType { get; private set; } 
        //Product 备注

        public string Note { get; private set; }
        /// <summary>
        /// Columns are read in this order: ID, Name, ExID, IconID, Price, Des, Durability, BagType,
        /// ItemType, Note. A failure anywhere logs its row and column and returns the rows already
        /// added, without the row being read.
        /// </summary>
        public static List<XItem> ToList(DataStream data)
        {
            var list = new List<XItem>(); try { while (data.NextLine()){ var v = new XItem(); v.ID = data.GetInt(); v.Name = data.GetString(); v.ExID = data.GetInt(); v.IconID = data.GetInt(); v.Price = data.GetInt(); v.Des = data.GetString(); v.Durability = data.GetInt(); v.BagType = data.GetInt(); v.ItemType = data.GetInt(); v.Note = data.GetString(); list.Add(v); } } catch (System.Exception e) { Debug.LogErrorFormat("xml error at [{0},{1}].{2}.{3}\n{4}\n", data.Row, data.Column, e.Message, data.TableName, e.StackTrace); } return list;
        }
    }
}
