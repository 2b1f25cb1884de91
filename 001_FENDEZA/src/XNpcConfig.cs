/*
 * Parses the NPC configuration table into string-keyed entries, each holding an ID, a float Value
 * and a note read in that column order. Any exception is logged with row, column and table name,
 * and the rows parsed before it are returned.
 */
using System;
using System.Collections.Generic;

namespace FENDEZA
{
    public class XNpcConfig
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


        public static List<XNpcConfig> ToList(DataStream data)
        {
            List<XNpcConfig> list = new List<XNpcConfig>();
            try
            {
                while (data.NextLine())
                {
                    XNpcConfig node = new XNpcConfig();

                    // ID is read as text, unlike the integer IDs of most other tables here.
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
