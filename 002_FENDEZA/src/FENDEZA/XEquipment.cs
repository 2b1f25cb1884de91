/*
 * Row type for the equipment table, filled column by column from a DataStream by ToList.
 * Behaviour.GenerateTrip uses TripTimeDw and TripTimeUp of the equipment named by TripConfig.Bento
 * as the bounds of a trip's random length.
 */
namespace FENDEZA
{
    using System.Collections.Generic;
    using UnityEngine;

    public class XEquipment
    {
        public XEquipment()
        {

        } 
        //Product 装备序号

        public int ID { get; private set; } 
        //Product 装备名称

        public string Name { get; private set; } 
        //Product 旅行次数

        public int Times { get; private set; } 
        //Product 旅行时间上

        public int TripTimeUp { get; private set; } 
        //Product 旅行时间下

        public int TripTimeDw { get; private set; } 
        //Product 旅行距离档次

        public int Dst { get; private set; } 
        //Product 地区类型

        public string Area { get; private set; } 
        //Product 地区增益

        public float IncArea { get; private set; } 
        //Product 环境类型

        public string Environment { get; private set; } 
        //Product 环境增益

        public float IncEnvironment { get; private set; } 
        //Product SR增益

        public float IncSR { get; private set; } 
        //Product SSR增益

        public float IncSSR { get; private set; } 
        //Product 装备类型

        public int ItemType { get; private set; } 
        //Product 备注

        public string Note { get; private set; } 
        /// <summary>
        /// Reads rows until NextLine returns false. The Get calls must follow the table's column
        /// order: ID, Name, Times, TripTimeUp, TripTimeDw, Dst, Area, IncArea, Environment,
        /// IncEnvironment, IncSR, IncSSR, ItemType, Note. On any exception it logs the row, column,
        /// message, table name and stack trace. It then returns the rows finished so far; the
        /// half-read row is never added.
        /// </summary>
        public static List<XEquipment> ToList(DataStream data)
        {
            var list = new List<XEquipment>(); try { while (data.NextLine()){ var v = new XEquipment(); v.ID = data.GetInt(); v.Name = data.GetString(); v.Times = data.GetInt(); v.TripTimeUp = data.GetInt(); v.TripTimeDw = data.GetInt(); v.Dst = data.GetInt(); v.Area = data.GetString(); v.IncArea = data.GetFloat(); v.Environment = data.GetString(); v.IncEnvironment = data.GetFloat(); v.IncSR = data.GetFloat(); v.IncSSR = data.GetFloat(); v.ItemType = data.GetInt(); v.Note = data.GetString(); list.Add(v); } } catch (System.Exception e) { Debug.LogErrorFormat("xml error at [{0},{1}].{2}.{3}\n{4}\n", data.Row, data.Column, e.Message, data.TableName, e.StackTrace); } return list;
        }
    }
}
