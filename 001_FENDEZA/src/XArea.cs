/*
 * Turns each row of the area table into an XArea by reading three fields in order: an ID string, a
 * float Value and a Note string. GameData keys the results by ID.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace FENDEZA
{
    /// <summary>
    /// XArea
    /// </summary>
    public class XArea
    {
        ///<summary>
        ///程序名称...
        ///</summary>
        public string ID { get; private set; }

        ///<summary>
        ///挥发完全减几
        ///</summary>
        public float Value { get; private set; }

        ///<summary>
        ///描述...备注
        ///</summary>
        public string Note { get; private set; }

        /// <summary>
        /// 反序列化集合
        /// </summary>
        public static List<XArea> ToList(DataStream data)
        {
            var list = new List<XArea>();
            try
            {
                while (data.NextLine())
                {
                    XArea element = new XArea();
                    element.ID = data.GetString();
                    element.Value = data.GetFloat();
                    element.Note = data.GetString();
                    list.Add(element);
                }
            }
            catch (Exception e)
            {
                // A short or unparsable row ends the loop. The error is logged with its row and
                // column, the half-built element is discarded, and the rows read so far are still
                // returned.
                Debug.LogErrorFormat("xml error at [{0},{1}].{2}.{3}\n{4}\n", data.Row, data.Column, e.Message, data.TableName, e.StackTrace);
            }
            return list;
        }
    }
}
