/*
 * Row type for the treasure table, filled from a DataStream by ToList. ItemDrop is its only
 * list-valued column. The private setters leave ToList as the only writer.
 */
namespace FENDEZA
{
    using System.Collections.Generic;
    using UnityEngine;

    public class XTreasure
    {
        public XTreasure()
        {

        } 
        //Product 序列Id

        public int ID { get; private set; } 
        //Product 宝箱类型

        public string Name { get; private set; } 
        //Product 宝箱关闭时图标

        public int CloseIcon { get; private set; } 
        //Product 宝箱打开时图标

        public int OpenIcon { get; private set; } 
        //Product 抖动时间下

        public int ShakeTimeDw { get; private set; } 
        //Product 抖动时间上

        public int ShakeTimeUp { get; private set; } 
        //Product 宝箱产出的物品类型

        public List<int> ItemDrop { get; private set; } 
        //Product 描述

        public string Des { get; private set; } 
        //Product 背包类型

        public int ItemType { get; private set; } 
        //Product 宝箱类型

        public int TreasureType { get; private set; } 
        //Product 备注

        public string Note { get; private set; } 
        //Product 预制体

        public string Prefab { get; private set; } 
        //Product 状态

        public string State { get; private set; }
        /// <summary>
        /// Column order: ID, Name, CloseIcon, OpenIcon, ShakeTimeDw, ShakeTimeUp, ItemDrop, Des,
        /// ItemType, TreasureType, Note, Prefab, State. ItemDrop is parsed into ints by
        /// GetTableString_Int. On any exception it logs the row, column, message, table name and
        /// stack trace and returns the rows finished so far; the half-read row is dropped.
        /// </summary>
        public static List<XTreasure> ToList(DataStream data)
        {
            var list = new List<XTreasure>(); try { while (data.NextLine()){ var v = new XTreasure(); v.ID = data.GetInt(); v.Name = data.GetString(); v.CloseIcon = data.GetInt(); v.OpenIcon = data.GetInt(); v.ShakeTimeDw = data.GetInt(); v.ShakeTimeUp = data.GetInt(); v.ItemDrop = data.GetTableString_Int(); v.Des = data.GetString(); v.ItemType = data.GetInt(); v.TreasureType = data.GetInt(); v.Note = data.GetString(); v.Prefab = data.GetString(); v.State = data.GetString(); list.Add(v); } } catch (System.Exception e) { Debug.LogErrorFormat("xml error at [{0},{1}].{2}.{3}\n{4}\n", data.Row, data.Column, e.Message, data.TableName, e.StackTrace); } return list;
        }
    }
}
