/*
 * Row type for the seed table, read from a DataStream by ToList. The private setters mean only
 * ToList assigns the fields.
 */
namespace FENDEZA
{
    using System.Collections.Generic;
    using UnityEngine;

    public class XSeed
    {
        public XSeed()
        {

        } 
        //Product 序列Id 001植物 002稀有植物 003虫茧 004茶具 005饮品 006营养昆虫 07 水果

     public int ID { get; private set; } 
        //Product 植物名称

     public string Name { get; private set; } 
        //Product 植物额外信息

     public int ExID { get; private set; } 
        //Product 图标Id

     public int IconID { get; private set; } 
        //Product 描述

     public string Des { get; private set; } 
        //Product 产出物

     public int OutPut { get; private set; } 
        //Product 成熟时间(分钟)

     public int Mature { get; private set; } 
        //Product 背包类型

     public int BagType { get; private set; } 
        //Product 备注

     public string Note { get; private set; }
        /// <summary>
        /// Columns are read in this order: ID, Name, ExID, IconID, Des, OutPut, Mature, BagType,
        /// Note. The table's columns must match this order. On an exception it logs the row,
        /// column, table name and stack trace and returns the rows parsed so far, without the
        /// partial row.
        /// </summary>
        public static System.Collections.Generic.List<XSeed> ToList(DataStream data)
        {
            var list = new List<XSeed>(); try { while (data.NextLine()){ var v = new XSeed(); v.ID = data.GetInt(); v.Name = data.GetString(); v.ExID = data.GetInt(); v.IconID = data.GetInt(); v.Des = data.GetString(); v.OutPut = data.GetInt(); v.Mature = data.GetInt(); v.BagType = data.GetInt(); v.Note = data.GetString(); list.Add(v); } } catch (System.Exception e) { Debug.LogErrorFormat("xml error at [{0},{1}].{2}.{3}\n{4}\n", data.Row, data.Column, e.Message, data.TableName, e.StackTrace); } return list;
        }
    }
}
