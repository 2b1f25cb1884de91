/*
 * Parses weather entries of text ID, float Value and note from a DataStream, read in that column
 * order. A failed read is logged with row, column and table name, and ToList returns the entries
 * parsed before it.
 */
using System;
using System.Collections.Generic;

namespace FENDEZA
{
    public class XWeather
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


        public static List<XWeather> ToList(DataStream data)
        {
            List<XWeather> list = new List<XWeather>();
            try
            {
                while (data.NextLine())
                {
                    XWeather node = new XWeather();

                    // Same column shape as XNpcConfig and XRecord; only the table being read
                    // differs.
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
