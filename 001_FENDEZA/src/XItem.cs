/*
 * Reads the item table from a DataStream into XItem objects, one per row, taking ten values in
 * column order from ID to Note. The Get calls consume columns in sequence, so adding or moving a
 * column means changing this order to match. A parse failure stops the read; it is logged with
 * row, column and table name, and the list built so far is returned.
 */
using System;
using System.Collections.Generic;

namespace FENDEZA
{
    /// <summary>
    /// 物品
    /// </summary>
    public class XItem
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

        public int Price
        {
            get; private set;
        }

        public string Des
        {
            get; private set;
        }

        public int Durability
        {
            get; private set;
        }

        public int BagType
        {
            get; private set;
        }

        public int ItemType
        {
            get; private set;
        }

        public string Note
        {
            get; private set;
        }

    

        public static List<XItem> ToList(DataStream data)
        {
            List<XItem> list = new List<XItem>();
            try
            {
                while (data.NextLine())
                {
                    XItem node = new XItem();

                    node.ID = data.GetInt();
                    node.Name = data.GetString();
                    node.ExID = data.GetInt();
                    node.IconID = data.GetInt();
                    node.Price = data.GetInt();
                    node.Des = data.GetString();
                    node.Durability = data.GetInt();
                    node.BagType = data.GetInt();
                    node.ItemType = data.GetInt();
                    node.Note = data.GetString();

                    // The node is added only once every field has been read, so the row where an
                    // exception occurs is left out.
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
