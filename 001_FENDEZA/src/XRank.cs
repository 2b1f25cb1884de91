/*
 * Loads the rank table from a DataStream, one XRank per row, with an integer ID, a float Value, an
 * integer Rank and a note read in column order. Setters are private, so rows are filled only here.
 * On an exception, the position and table name are logged and the partial list is returned.
 */
using System;
using System.Collections.Generic;

namespace FENDEZA
{
    /// <summary>
    /// 等级
    /// </summary>
    public class XRank
    {
        public int ID
        {
            get; private set;
        }

        public float Value
        {
            get; private set;
        }

        public int Rank
        {
            get; private set;
        }

        public string Note
        {
            get; private set;
        }


        public static List<XRank> ToList(DataStream data)
        {
            List<XRank> list = new List<XRank>();
            try
            {
                while (data.NextLine())
                {
                    XRank node = new XRank();

                    node.ID = data.GetInt();
                    // Value goes through the float reader and Rank through the integer reader, so
                    // each column must hold a value its reader accepts.
                    node.Value = data.GetFloat();
                    node.Rank = data.GetInt();
                    node.Note = data.GetString();

                    list.Add(node);
                }
            }
            catch(Exception ex)
            {
                UnityEngine.Debug.LogErrorFormat("xml error at [{0},{1}].{2}.{3}\n{4}\n", data.Row, data.Column,
                    ex.Message, data.TableName, ex.StackTrace);
            }
            return list;
        }
    }
}
