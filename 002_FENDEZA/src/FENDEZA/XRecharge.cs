/*
 * Row type for the recharge table: an int ID, an amount, a price and a note.
 */
namespace FENDEZA
{
    using System.Collections.Generic;
    using UnityEngine;

    public class XRecharge
    {
        public XRecharge()
        {

        } 
        //Product 充值ID

        public int ID { get; private set; } 
        //Product 兑换露珠数

        public int Amount { get; private set; } 
        //Product 兑换价格

        public int Price { get; private set; } 
        //Product 备注

        public string Note { get; private set; }
        /// <summary>
        /// Reads ID, Amount, Price and Note for each row. On an exception it logs the row, column
        /// and stack trace and returns the rows finished before the error.
        /// </summary>
        public static List<XRecharge> ToList(DataStream data)
        {
            var list = new List<XRecharge>(); try { while (data.NextLine()){ var v = new XRecharge(); v.ID = data.GetInt(); v.Amount = data.GetInt(); v.Price = data.GetInt(); v.Note = data.GetString(); list.Add(v); } } catch (System.Exception e) { Debug.LogErrorFormat("xml error at [{0},{1}].{2}.{3}\n{4}\n", data.Row, data.Column, e.Message, data.TableName, e.StackTrace); } return list;
        }
    }
}
