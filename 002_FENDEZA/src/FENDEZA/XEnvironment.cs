/*
 * Describes one XEnvironment row, a string ID, a float value and a note, and turns the table into
 * a list of them. ToList reads these three columns of every line in that order; GameData keys the
 * result by the string ID.
 */
using System;
using System.Collections.Generic;
using FENDEZA;
using UnityEngine;

namespace FENDEZA
{
    public class XEnvironment
    {
        #region Model

        public XEnvironment()
        { }

        /// <summary>
        /// ID
        /// </summary>
        public string ID { get; private set; }

        /// <summary>
        /// 数值
        /// </summary>
        public float Value { get; private set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string Note { get; private set; }

        public static List<XEnvironment> ToList(DataStream data)
        {
            List<XEnvironment> xs = new List<XEnvironment>();

            try
            {
                while (data.NextLine())
                {
                    XEnvironment x = new XEnvironment();
                    x.ID = data.GetString();
                    // A blank cell gives float.MinValue rather than 0.
                    x.Value = data.GetFloat();
                    x.Note = data.GetString();
                    xs.Add(x);
                }
            }
            catch (System.Exception e)
            {
                // Parsing stops at the first bad line and the earlier rows are returned.
                Debug.LogErrorFormat("xml error at [{0},{1}].{2}.{3}\n{4}\n", data.Row, data.Column, e.Message, data.TableName, e.StackTrace);
            }
            return xs;
        }
        #endregion
    }
}
