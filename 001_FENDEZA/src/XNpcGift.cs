/*
 * Reads the NPC gift table into XNpcGift rows of integer ID, float Value and note, in that column
 * order. A failure is logged with its row, column and table name, and ToList then returns only the
 * rows completed earlier.
 */
using System;
using System.Collections.Generic;

namespace FENDEZA
{
    public class XNpcGift
    {
        public int ID
        {
            get; private set;
        }

        public float Value
        {
            get; private set;
        }

        public string Note
        {
            get; private set;
        }


        public static List<XNpcGift> ToList(DataStream data)
        {
            List<XNpcGift> list = new List<XNpcGift>();
            try
            {
                while (data.NextLine())
                {
                    XNpcGift node = new XNpcGift();

                    // Same three-column shape as XNpcConfig, but here the ID column is an integer.
                    node.ID = data.GetInt();
                    node.Value = data.GetFloat();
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
