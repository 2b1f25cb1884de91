/*
 * Turns the environment table into XEnvironment objects, each built from three fields in order: a
 * string ID, a float Value and a Note. GameData keys them by ID.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace FENDEZA
{
    /// <summary>
    /// XEnvironment
    /// </summary>
    public class XEnvironment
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
        public static List<XEnvironment> ToList(DataStream data)
        {
            var list = new List<XEnvironment>();
            try
            {
                while (data.NextLine())
                {
                    XEnvironment element = new XEnvironment();
                    element.ID = data.GetString();
                    // Value is read with invariant culture, and an empty cell stores
                    // float.MinValue.
                    element.Value = data.GetFloat();
                    element.Note = data.GetString();
                    list.Add(element);
                }
            }
            catch (Exception e)
            {
                // A failure logs the cell position and table name, then returns the rows already
                // read.
                Debug.LogErrorFormat("xml error at [{0},{1}].{2}.{3}\n{4}\n", data.Row, data.Column, e.Message, data.TableName, e.StackTrace);
            }
            return list;
        }
    }
}
