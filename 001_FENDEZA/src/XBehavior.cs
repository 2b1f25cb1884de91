/*
 * Builds XBehavior rows from the behavior table: an int ID, a Name, a float Value, and then the
 * Scene, PrefabName, GoName, Path and Note strings, read strictly in that column order. GameData
 * indexes them by the int ID.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace FENDEZA
{
    /// <summary>
    /// XBehavior
    /// </summary>
    public class XBehavior
    {
        ///<summary>
        ///ID
        ///</summary>
        public int ID { get; private set; }

        ///<summary>
        ///名字
        ///</summary>
        public string Name { get; private set; }

        ///<summary>
        ///值，跳转关卡时代表场景ID
        ///</summary>
        public float Value { get; private set; }

        ///<summary>
        ///场景
        ///</summary>
        public string Scene { get; private set; }

        ///<summary>
        ///预制体名字
        ///</summary>
        public string PrefabName { get; private set; }

        ///<summary>
        ///物体名字
        ///</summary>
        public string GoName { get; private set; }

        ///<summary>
        ///路径
        ///</summary>
        public string Path { get; private set; }

        ///<summary>
        ///描述/备注
        ///</summary>
        public string Note { get; private set; }

        /// <summary>
        /// 反序列化集合
        /// </summary>
        public static List<XBehavior> ToList(DataStream data)
        {
            var list = new List<XBehavior>();
            try
            {
                while (data.NextLine())
                {
                    XBehavior element = new XBehavior();
                    // An empty ID cell becomes int.MinValue, so two such rows would clash when
                    // GameData adds them to its dictionary.
                    element.ID = data.GetInt();
                    element.Name = data.GetString();
                    element.Value = data.GetFloat();
                    // String fields are stored exactly as written, including surrounding spaces,
                    // since GetString does no trimming.
                    element.Scene = data.GetString();
                    element.PrefabName = data.GetString();
                    element.GoName = data.GetString();
                    element.Path = data.GetString();
                    element.Note = data.GetString();
                    list.Add(element);
                }
            }
            catch (Exception e)
            {
                // Because the catch sits outside the loop, one bad row also drops every row after
                // it.
                Debug.LogErrorFormat("xml error at [{0},{1}].{2}.{3}\n{4}\n", data.Row, data.Column, e.Message, data.TableName, e.StackTrace);
            }
            return list;
        }
    }
}
