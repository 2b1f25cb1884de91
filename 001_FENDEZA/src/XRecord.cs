/*
 * Parses the record table into entries keyed by a text ID, each with a float Value and a note,
 * read in that order. Errors are logged with the row and column where reading stopped, and the
 * list holds the rows completed before them.
 */
using System;
using System.Collections.Generic;

namespace FENDEZA
{
    public class XRecord
    {
        public string ID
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


        public static List<XRecord> ToList(DataStream data)
        {
            List<XRecord> list = new List<XRecord>();
            try
            {
                while (data.NextLine())
                {
                    XRecord node = new XRecord();

                    // The row is built whole before Add, so no half-read entry enters the list.
                    node.ID = data.GetString();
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
