/*
 * Parses the audio table into XAudioConfig objects, reading per row an ID, a Route, a float
 * Length, an int AudioType and a Note, in that column order; fields past the fifth are ignored.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace FENDEZA
{
    /// <summary>
    /// XAudioConfig
    /// </summary>
    public class XAudioConfig
    {
        ///<summary>
        ///备注
        ///</summary>
        public string ID { get; private set; }

        ///<summary>
        ///路由
        ///</summary>
        public string Route { get; private set; }

        ///<summary>
        ///长度
        ///</summary>
        public float Length { get; private set; }

        ///<summary>
        ///类型（1音效，2背景音乐）
        ///</summary>
        public int AudioType { get; private set; }

        ///<summary>
        ///备注
        ///</summary>
        public string Note { get; private set; }

        /// <summary>
        /// 反序列化集合
        /// </summary>
        public static List<XAudioConfig> ToList(DataStream data)
        {
            var list = new List<XAudioConfig>();
            try
            {
                while (data.NextLine())
                {
                    XAudioConfig element = new XAudioConfig();
                    element.ID = data.GetString();
                    element.Route = data.GetString();
                    element.Length = data.GetFloat();
                    // An empty cell here gives int.MinValue rather than 0, and an empty Length
                    // likewise gives float.MinValue.
                    element.AudioType = data.GetInt();
                    element.Note = data.GetString();
                    list.Add(element);
                }
            }
            catch (Exception e)
            {
                // Row counts non-empty lines from 0, so it can differ from the line number an
                // editor shows.
                Debug.LogErrorFormat("xml error at [{0},{1}].{2}.{3}\n{4}\n", data.Row, data.Column, e.Message, data.TableName, e.StackTrace);
            }
            return list;
        }
    }
}
