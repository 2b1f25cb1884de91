/*
 * Loads NPC rows from a DataStream. Each row gives scalar columns for ID, name, prefab, scene and
 * TapTime, then four list columns parsed as integer lists, and a note. Values are taken in column
 * order, so this sequence must follow the table layout. An exception ends the read, is logged with
 * row, column and table name, and leaves the list with the rows completed before the failure.
 */
using System;
using System.Collections.Generic;

namespace FENDEZA
{
    /// <summary>
    /// NPC
    /// </summary>
    public class XNpc
    {
        public int ID
        {
            get; private set;
        }

        public string Name
        {
            get; private set;
        }

        public string PrefabName
        {
            get; private set;
        }

        public string Scene
        {
            get; private set;
        }

        public int TapTime
        {
            get; private set;
        }

        public List<int> ItemDrop
        {
            get; private set;
        }

        public List<int> ItemCount
        {
            get; private set;
        }

        public List<int> TreasureDrop
        {
            get; private set;
        }

        public List<int> TreasureCount
        {
            get; private set;
        }

        public string Note
        {
            get; private set;
        }


        public static List<XNpc> ToList(DataStream data)
        {
            List<XNpc> list = new List<XNpc>();
            try
            {
                while (data.NextLine())
                {
                    XNpc node = new XNpc();

                    node.ID = data.GetInt();
                    node.Name = data.GetString();
                    node.PrefabName = data.GetString();
                    node.Scene = data.GetString();
                    node.TapTime = data.GetInt();
                    // Drops and their counts come from separate columns, each parsed on its own;
                    // nothing here ties an entry in one list to an entry in the other.
                    node.ItemDrop = data.GetTableString_Int();
                    node.ItemCount = data.GetTableString_Int();
                    node.TreasureDrop = data.GetTableString_Int();
                    node.TreasureCount = data.GetTableString_Int();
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
