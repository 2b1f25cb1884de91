/*
 * Loads treasure chest rows from a DataStream as thirteen values read in column order from ID
 * through State, including a list of item drops parsed as integers. Setters are private, so this
 * loader is the only place in the class that fills a row. If any read throws, the error is logged
 * with row, column, message and table name, and the list holds the rows completed before that row.
 */
using System;
using System.Collections.Generic;

namespace FENDEZA
{
    /// <summary>
    /// 宝箱
    /// </summary>
    public class XTreasure
    {
        public int ID
        {
            get; private set;
        }

        public string Name
        {
            get; private set;
        }

        public int CloseIcon
        {
            get; private set;
        }

        public int OpenIcon
        {
            get; private set;
        }

        public int ShakeTimeDw
        {
            get; private set;
        }

        public int ShakeTimeUp
        {
            get; private set;
        }

        public List<int> ItemDrop
        {
            get; private set;
        }

        public string Des
        {
            get; private set;
        }

        public int ItemType
        {
            get; private set;
        }

        public int TreasureType
        {
            get; private set;
        }

        public string Note
        {
            get; private set;
        }

        public string Prefab
        {
            get; private set;
        }

        public string State
        {
            get; private set;
        }


        public static List<XTreasure> ToList(DataStream data)
        {
            List<XTreasure> list = new List<XTreasure>();
            try
            {
                while (data.NextLine())
                {
                    XTreasure node = new XTreasure();

                    node.ID = data.GetInt();
                    node.Name = data.GetString();
                    node.CloseIcon = data.GetInt();
                    node.OpenIcon = data.GetInt();
                    // The lower shake time is read before the upper here, the reverse of
                    // XEquipment, where the TripTimeUp column precedes TripTimeDw.
                    node.ShakeTimeDw = data.GetInt();
                    node.ShakeTimeUp = data.GetInt();
                    node.ItemDrop = data.GetTableString_Int();
                    node.Des = data.GetString();
                    node.ItemType = data.GetInt();
                    node.TreasureType = data.GetInt();
                    node.Note = data.GetString();
                    // Prefab and State come after Note, so Note is not the last column in this
                    // table.
                    node.Prefab = data.GetString();
                    node.State = data.GetString();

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
