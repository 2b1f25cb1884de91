/*
 * Parses the destination table into XDestination rows of eleven columns. These are an int ID, the
 * Name, Area and Environment strings, the ints Seed, SeedDw and SeedUp, and a float GiftPro. A
 * comma-separated MysticalItem int list, a float MysItemPro and a Note follow. GameData keys the
 * rows by ID.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace FENDEZA
{
    /// <summary>
    /// XDestination
    /// </summary>
    public class XDestination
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
        ///区域.SwitchArea
        ///</summary>
        public string Area { get; private set; }

        ///<summary>
        ///环境(物品分布)
        ///</summary>
        public string Environment { get; private set; }

        ///<summary>
        ///种子权重
        ///</summary>
        public int Seed { get; private set; }

        ///<summary>
        ///种子最小数量
        ///</summary>
        public int SeedDw { get; private set; }

        ///<summary>
        ///种子最大数量
        ///</summary>
        public int SeedUp { get; private set; }

        ///<summary>
        ///特殊动画权重(发光的物品出现概率，进入该场景)
        ///</summary>
        public float GiftPro { get; private set; }

        ///<summary>
        ///神秘限定物品
        ///</summary>
        public List<int> MysticalItem { get; private set; }

        ///<summary>
        ///神秘物品权重
        ///</summary>
        public float MysItemPro { get; private set; }

        ///<summary>
        ///备注
        ///</summary>
        public string Note { get; private set; }

        /// <summary>
        /// 反序列化集合
        /// </summary>
        public static List<XDestination> ToList(DataStream data)
        {
            var list = new List<XDestination>();
            try
            {
                while (data.NextLine())
                {
                    XDestination element = new XDestination();
                    element.ID = data.GetInt();
                    element.Name = data.GetString();
                    element.Area = data.GetString();
                    element.Environment = data.GetString();
                    // Empty Seed, SeedDw or SeedUp cells become int.MinValue rather than 0.
                    element.Seed = data.GetInt();
                    element.SeedDw = data.GetInt();
                    element.SeedUp = data.GetInt();
                    element.GiftPro = data.GetFloat();
                    // One cell holds the whole list: "101,102" gives [101, 102], and an empty cell
                    // gives an empty list rather than null. A non-number entry throws, which stops
                    // the table at this row.
                    element.MysticalItem = data.GetTableString_Int();
                    // Empty GiftPro or MysItemPro cells are stored as float.MinValue.
                    element.MysItemPro = data.GetFloat();
                    element.Note = data.GetString();
                    list.Add(element);
                }
            }
            catch (Exception e)
            {
                // The stack trace and table name are logged, but the exception does not reach
                // GameData.
                Debug.LogErrorFormat("xml error at [{0},{1}].{2}.{3}\n{4}\n", data.Row, data.Column, e.Message, data.TableName, e.StackTrace);
            }
            return list;
        }
    }
}
