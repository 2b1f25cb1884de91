/*
 * Describes one destination row and reads the XDestination table into a list of them. ToList reads
 * eleven columns per line in fixed order, mixing ints, strings, floats and one list column.
 * MysticalItem is the only column that holds several values, written as a comma-separated list
 * inside a single cell.
 */
using System;
using System.Collections.Generic;
using FENDEZA;
using UnityEngine;

namespace FENDEZA
{
    public class XDestination
    {
        #region Model

        public XDestination()
        { }

        /// <summary>
        /// ID
        /// </summary>
        public int ID { get; private set; }

        /// <summary>
        /// 名称
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// 区域类型
        /// </summary>
        public string Area { get; private set; }

        /// <summary>
        /// 关卡类型
        /// </summary>
        public string Environment { get; private set; }

        /// <summary>
        /// 种子操作及订单
        /// </summary>
        public int Seed { get; private set; }

        /// <summary>
        /// 下降飘钱数量
        /// </summary>
        public int SeedDw { get; private set; }

        /// <summary>
        /// 上升飘钱数量
        /// </summary>
        public int SeedUp { get; private set; }

        /// <summary>
        /// 礼物掉落概率
        /// </summary>
        public float GiftPro { get; private set; }

        /// <summary>
        /// 神秘物品
        /// </summary>
        public List<int> MysticalItem { get; private set; }

        /// <summary>
        /// 神秘物品概率
        /// </summary>
        public float MysItemPro { get; private set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string Note { get; private set; }

        public static List<XDestination> ToList(DataStream data)
        {
            List<XDestination> xs = new List<XDestination>();

            try
            {
                while (data.NextLine())
                {
                    XDestination x = new XDestination();
                    x.ID = data.GetInt();
                    x.Name = data.GetString();
                    x.Area = data.GetString();
                    x.Environment = data.GetString();
                    // Seed, SeedDw and SeedUp are plain ints; an empty cell gives int.MinValue.
                    x.Seed = data.GetInt();
                    x.SeedDw = data.GetInt();
                    x.SeedUp = data.GetInt();
                    // An empty cell gives float.MinValue, which a caller must not treat as a
                    // probability.
                    x.GiftPro = data.GetFloat();
                    // Reads one cell, not several: "101,102" gives [101, 102], and an empty cell
                    // gives an empty list rather than null.
                    x.MysticalItem = data.GetTableString_Int();
                    x.MysItemPro = data.GetFloat();
                    x.Note = data.GetString();
                    xs.Add(x);
                }
            }
            catch (System.Exception e)
            {
                // Errors, including a bad item inside the list cell, stop parsing at that row and
                // log its position.
                Debug.LogErrorFormat("xml error at [{0},{1}].{2}.{3}\n{4}\n", data.Row, data.Column, e.Message, data.TableName, e.StackTrace);
            }
            return xs;
        }
        #endregion
    }
}
