/*
 * Describes one XDewConfig row, a string ID, a float value and a note, and parses the table into a
 * list of them. ToList reads those three columns of each line in that order, one row per line.
 */
using System;
using System.Collections.Generic;
using FENDEZA;
using UnityEngine;

namespace FENDEZA
{
    public class XDewConfig
    {
        #region Model

        public XDewConfig()
        { }

        /// <summary>
        /// ID
        /// </summary>
        public string ID { get; private set; }

        /// <summary>
        /// 值
        /// </summary>
        public float Value { get; private set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string Note { get; private set; }

        public static List<XDewConfig> ToList(DataStream data)
        {
            List<XDewConfig> xs = new List<XDewConfig>();

            try
            {
                while (data.NextLine())
                {
                    XDewConfig x = new XDewConfig();
                    x.ID = data.GetString();
                    // An empty cell yields float.MinValue, not 0.
                    x.Value = data.GetFloat();
                    x.Note = data.GetString();
                    xs.Add(x);
                }
            }
            catch (System.Exception e)
            {
                // Parsing ends at the first bad line; earlier rows are returned.
                Debug.LogErrorFormat("xml error at [{0},{1}].{2}.{3}\n{4}\n", data.Row, data.Column, e.Message, data.TableName, e.StackTrace);
            }
            return xs;
        }
        #endregion
    }
}
