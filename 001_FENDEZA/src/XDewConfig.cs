/*
 * Reads the dew config table as rows of a string ID, a float Value and a Note, producing the
 * XDewConfig list that GameData also keys by ID.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace FENDEZA
{
    /// <summary>
    /// XDewConfig
    /// </summary>
    public class XDewConfig
    {
        ///<summary>
        ///ID
        ///</summary>
        public string ID { get; private set; }

        ///<summary>
        ///值
        ///</summary>
        public float Value { get; private set; }

        ///<summary>
        ///备注
        ///</summary>
        public string Note { get; private set; }

        /// <summary>
        /// 反序列化集合
        /// </summary>
        public static List<XDewConfig> ToList(DataStream data)
        {
            var list = new List<XDewConfig>();
            try
            {
                while (data.NextLine())
                {
                    XDewConfig element = new XDewConfig();
                    // The ID is kept exactly as written, so dictionary lookups must match its
                    // spelling and spacing.
                    element.ID = data.GetString();
                    element.Value = data.GetFloat();
                    element.Note = data.GetString();
                    list.Add(element);
                }
            }
            catch (Exception e)
            {
                // On a bad cell the rows before it are kept and the rest are skipped.
                Debug.LogErrorFormat("xml error at [{0},{1}].{2}.{3}\n{4}\n", data.Row, data.Column, e.Message, data.TableName, e.StackTrace);
            }
            return list;
        }
    }
}
