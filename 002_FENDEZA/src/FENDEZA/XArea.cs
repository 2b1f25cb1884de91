/*
 * Describes one row of the XArea table, a string ID with a float value and a note, and builds
 * those rows from a DataStream. ToList reads the columns in the fixed order ID, Value, Note, so
 * the table's column order must match.
 */
using System;
using System.Collections.Generic;
using FENDEZA;
using UnityEngine;

namespace FENDEZA
{
    public class XArea
    {
        #region Model

        public XArea()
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

        public static List<XArea> ToList(DataStream data)
        {
            List<XArea> xs = new List<XArea>();

            try
            {
                while (data.NextLine())
                {
                    XArea x = new XArea();
                    x.ID = data.GetString();
                    x.Value = data.GetFloat();
                    x.Note = data.GetString();
                    xs.Add(x);
                }
            }
            catch (System.Exception e)
            {
                // Parsing stops at the first bad row and the rows read so far are returned; Row
                // and Column give the failing cell.
                Debug.LogErrorFormat("xml error at [{0},{1}].{2}.{3}\n{4}\n", data.Row, data.Column, e.Message, data.TableName, e.StackTrace);
            }
            return xs;
        }
        #endregion
    }
}
