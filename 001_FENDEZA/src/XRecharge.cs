/*
 * Reads recharge rows of ID, Amount, Price and note from a DataStream, all but the note as
 * integers, in column order. A parse error ends the loop and is logged with row, column, message,
 * table name and stack trace. The rows read before it are returned.
 */
using System;
using System.Collections.Generic;

namespace FENDEZA
{
    /// <summary>
    /// 充值
    /// </summary>
    public class XRecharge
    {
        public int ID
        {
            get; private set;
        }

        public int Amount
        {
            get; private set;
        }

        public int Price
        {
            get; private set;
        }

        public string Note
        {
            get; private set;
        }


        public static List<XRecharge> ToList(DataStream data)
        {
            List<XRecharge> list = new List<XRecharge>();
            try
            {
                while (data.NextLine())
                {
                    XRecharge node = new XRecharge();

                    node.ID = data.GetInt();
                    // Amount precedes Price in the columns; since both are integers, swapping
                    // these two reads would exchange their values without any error.
                    node.Amount = data.GetInt();
                    node.Price = data.GetInt();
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
