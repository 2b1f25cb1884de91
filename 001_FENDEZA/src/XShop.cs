/*
 * Reads the shop table into XShop rows holding only an integer ID and a note, in that column
 * order. An exception is logged with row, column and table name, and the rows read before it are
 * returned.
 */
using System;
using System.Collections.Generic;

namespace FENDEZA
{
    /// <summary>
    /// 商店
    /// </summary>
    public class XShop
    {
        public int ID
        {
            get; private set;
        }

        public string Note
        {
            get; private set;
        }


        public static List<XShop> ToList(DataStream data)
        {
            List<XShop> list = new List<XShop>();
            try
            {
                // If NextLine returns false at once, the list comes back empty.
                while (data.NextLine())
                {
                    XShop node = new XShop();

                    node.ID = data.GetInt();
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
