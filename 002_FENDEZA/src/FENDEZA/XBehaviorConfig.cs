/*
 * Describes one XBehaviorConfig row, a string ID, a float value and a note, and turns the table
 * into a list of them. ToList reads those three columns of each line in that order.
 */
using System;
using System.Collections.Generic;
using FENDEZA;
using UnityEngine;

namespace FENDEZA
{
    public class XBehaviorConfig
    {
        #region Model

        public XBehaviorConfig()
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

        public static List<XBehaviorConfig> ToList(DataStream data)
        {
            List<XBehaviorConfig> xs = new List<XBehaviorConfig>();

            try
            {
                while (data.NextLine())
                {
                    XBehaviorConfig x = new XBehaviorConfig();
                    x.ID = data.GetString();
                    // An empty cell gives float.MinValue, so a missing value is not read as 0.
                    x.Value = data.GetFloat();
                    x.Note = data.GetString();
                    xs.Add(x);
                }
            }
            catch (System.Exception e)
            {
                // On failure the list holds only the rows before the bad line.
                Debug.LogErrorFormat("xml error at [{0},{1}].{2}.{3}\n{4}\n", data.Row, data.Column, e.Message, data.TableName, e.StackTrace);
            }
            return xs;
        }
        #endregion
    }
}
