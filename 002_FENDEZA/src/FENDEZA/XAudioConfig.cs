/*
 * Describes one audio entry, with a string ID, a path, a float length, an int type and a note, and
 * parses the XAudioConfig table into a list of them. ToList reads the five fields of each line in
 * that order and adds one entry per line.
 */
using System;
using System.Collections.Generic;
using FENDEZA;
using UnityEngine;

namespace FENDEZA
{
    public class XAudioConfig
    {
        #region Model

        public XAudioConfig()
        { }

        /// <summary>
        /// ID
        /// </summary>
        public string ID { get; private set; }

        /// <summary>
        /// 路径
        /// </summary>
        public string Route { get; private set; }

        /// <summary>
        /// 时长
        /// </summary>
        public float Length { get; private set; }

        /// <summary>
        /// 音频类型（1、BGM 2、音效 3、语音）
        /// </summary>
        public int AudioType { get; private set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string Note { get; private set; }

        public static List<XAudioConfig> ToList(DataStream data)
        {
            List<XAudioConfig> xs = new List<XAudioConfig>();

            try
            {
                while (data.NextLine())
                {
                    XAudioConfig x = new XAudioConfig();
                    x.ID = data.GetString();
                    x.Route = data.GetString();
                    // An empty length cell gives float.MinValue rather than 0.
                    x.Length = data.GetFloat();
                    // Stored as read: the doc comment names 1, 2 and 3, but any integer is kept,
                    // and an empty cell becomes int.MinValue.
                    x.AudioType = data.GetInt();
                    x.Note = data.GetString();
                    xs.Add(x);
                }
            }
            catch (System.Exception e)
            {
                // A failure stops the loop and logs the cell position; the entries parsed before
                // it are still returned.
                Debug.LogErrorFormat("xml error at [{0},{1}].{2}.{3}\n{4}\n", data.Row, data.Column, e.Message, data.TableName, e.StackTrace);
            }
            return xs;
        }
        #endregion
    }
}
