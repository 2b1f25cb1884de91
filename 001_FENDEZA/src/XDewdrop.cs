/*
 * Parses the dewdrop table into XDewdrop rows: an int ID, then the Note and Route strings, then
 * the four floats X, Y, Z and Angle. Note comes second here, so the column order differs from the
 * tables that end with Note.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace FENDEZA
{
    /// <summary>
    /// XDewdrop
    /// </summary>
    public class XDewdrop
    {
        ///<summary>
        ///编号，从1开始填
        ///</summary>
        public int ID { get; private set; }

        ///<summary>
        ///备注，注意备注不会在游戏里被引用，随便写，写完也没用，我们不缺这点石头数目
        ///</summary>
        public string Note { get; private set; }

        ///<summary>
        ///资源路由
        ///</summary>
        public string Route { get; private set; }

        ///<summary>
        ///x
        ///</summary>
        public float X { get; private set; }

        ///<summary>
        ///y
        ///</summary>
        public float Y { get; private set; }

        ///<summary>
        ///z
        ///</summary>
        public float Z { get; private set; }

        ///<summary>
        ///旋转角度
        ///</summary>
        public float Angle { get; private set; }

        /// <summary>
        /// 反序列化集合
        /// </summary>
        public static List<XDewdrop> ToList(DataStream data)
        {
            var list = new List<XDewdrop>();
            try
            {
                while (data.NextLine())
                {
                    XDewdrop element = new XDewdrop();
                    element.ID = data.GetInt();
                    element.Note = data.GetString();
                    element.Route = data.GetString();
                    // Coordinates are parsed culture-invariant, and an empty cell gives
                    // float.MinValue instead of 0: the row "1▃a▃b▃0.5▃▃2▃90" stores Y as
                    // float.MinValue.
                    element.X = data.GetFloat();
                    element.Y = data.GetFloat();
                    element.Z = data.GetFloat();
                    element.Angle = data.GetFloat();
                    // The element is added only after all seven fields parse, so a half-read row
                    // never appears in the list.
                    list.Add(element);
                }
            }
            catch (Exception e)
            {
                Debug.LogErrorFormat("xml error at [{0},{1}].{2}.{3}\n{4}\n", data.Row, data.Column, e.Message, data.TableName, e.StackTrace);
            }
            return list;
        }
    }
}
