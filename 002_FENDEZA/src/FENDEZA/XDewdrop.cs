/*
 * Describes one dewdrop row, an int ID, a note, a load path, a position X, Y, Z and an angle, and
 * parses the XDewdrop table into a list of them. ToList reads the seven columns in that order,
 * with the note second rather than last as in the other tables.
 */
using System;
using System.Collections.Generic;
using FENDEZA;
using UnityEngine;

namespace FENDEZA
{
    public class XDewdrop
    {
        #region Model

        public XDewdrop()
        { }

        /// <summary>
        /// ID
        /// </summary>
        public int ID { get; private set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string Note { get; private set; }

        /// <summary>
        /// 加载路径
        /// </summary>
        public string Route { get; private set; }

        /// <summary>
        /// X
        /// </summary>
        public float X { get; private set; }

        /// <summary>
        /// Y
        /// </summary>
        public float Y { get; private set; }

        /// <summary>
        /// Z
        /// </summary>
        public float Z { get; private set; }

        /// <summary>
        /// Angle
        /// </summary>
        public float Angle { get; private set; }

        public static List<XDewdrop> ToList(DataStream data)
        {
            List<XDewdrop> xs = new List<XDewdrop>();

            try
            {
                while (data.NextLine())
                {
                    XDewdrop x = new XDewdrop();
                    x.ID = data.GetInt();
                    // The note comes second here, so a file laid out with the note last shifts
                    // every later column and fails on the first float.
                    x.Note = data.GetString();
                    x.Route = data.GetString();
                    // Each coordinate and the angle is read with GetFloat, so an empty cell gives
                    // float.MinValue rather than 0.
                    x.X = data.GetFloat();
                    x.Y = data.GetFloat();
                    x.Z = data.GetFloat();
                    x.Angle = data.GetFloat();
                    xs.Add(x);
                }
            }
            catch (System.Exception e)
            {
                // Logs the failing cell and returns the dewdrops read before it.
                Debug.LogErrorFormat("xml error at [{0},{1}].{2}.{3}\n{4}\n", data.Row, data.Column, e.Message, data.TableName, e.StackTrace);
            }
            return xs;
        }
        #endregion
    }
}
