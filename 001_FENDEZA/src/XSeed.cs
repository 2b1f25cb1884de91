/*
 * Builds seed rows from a DataStream with nine values taken in column order: ID, name, ExID,
 * IconID, description, OutPut, Mature, BagType and note. The order of the Get calls is the only
 * link to the table layout, so it must change with the columns. An exception stops reading, is
 * logged with row, column and table name, and leaves the rows finished so far in the returned
 * list.
 */
using System;
using System.Collections.Generic;

namespace FENDEZA
{
    /// <summary>
    /// 种子
    /// </summary>
    public class XSeed
    {
        public int ID
        {
            get; private set;
        }

        public string Name
        {
            get; private set;
        }

        public int ExID
        {
            get; private set;
        }

        public int IconID
        {
            get; private set;
        }

        public string Des
        {
            get; private set;
        }

        public int OutPut
        {
            get; private set;
        }

        public int Mature
        {
            get; private set;
        }

        public int BagType
        {
            get; private set;
        }

        public string Note
        {
            get; private set;
        }


        public static List<XSeed> ToList(DataStream data)
        {
            List<XSeed> list = new List<XSeed>();
            try
            {
                while (data.NextLine())
                {
                    XSeed node = new XSeed();

                    node.ID = data.GetInt();
                    node.Name = data.GetString();
                    node.ExID = data.GetInt();
                    node.IconID = data.GetInt();
                    // Shares ExID, IconID, Des and BagType with XItem, but Des comes here before
                    // the integers OutPut and Mature.
                    node.Des = data.GetString();
                    node.OutPut = data.GetInt();
                    node.Mature = data.GetInt();
                    node.BagType = data.GetInt();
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
