/*
 * Builds the equipment table from a DataStream, one XEquipment per row. Values are read strictly
 * in column order: ID, name, times, trip time bounds, Dst, area and environment with their
 * increments, IncSR, IncSSR, item type and note. Setters are private, so ToList is the only code
 * here that fills a row. On any exception the error is logged with row, column and table name, and
 * the rows finished so far are returned.
 */
using System;
using System.Collections.Generic;

namespace FENDEZA
{
    /// <summary>
    /// 装备
    /// </summary>
    public class XEquipment
    {
        public int ID
        {
            get; private set;
        }

        public string Name
        {
            get; private set;
        }

        public int Times
        {
            get; private set;
        }

        public int TripTimeUp
        {
            get; private set;
        }

        public int TripTimeDw
        {
            get; private set;
        }

        public int Dst
        {
            get; private set;
        }

        public string Area
        {
            get; private set;
        }

        public float IncArea
        {
            get; private set;
        }

        public string Environment
        {
            get; private set;
        }

        public float IncEnvironment
        {
            get; private set;
        }

        public float IncSR
        {
            get; private set;
        }

        public float IncSSR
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


        public static List<XEquipment> ToList(DataStream data)
        {
            List<XEquipment> list = new List<XEquipment>();
            try
            {
                while (data.NextLine())
                {
                    XEquipment node = new XEquipment();

                    node.ID = data.GetInt();
                    node.Name = data.GetString();
                    node.Times = data.GetInt();
                    // The upper bound is read before the lower, matching the column order.
                    // Behaviour.GenerateTrip uses this pair as the trip duration range for the
                    // Equipment entry found by a trip's Bento value.
                    node.TripTimeUp = data.GetInt();
                    node.TripTimeDw = data.GetInt();
                    node.Dst = data.GetInt();
                    node.Area = data.GetString();
                    node.IncArea = data.GetFloat();
                    node.Environment = data.GetString();
                    node.IncEnvironment = data.GetFloat();
                    node.IncSR = data.GetFloat();
                    node.IncSSR = data.GetFloat();
                    node.ItemType = data.GetInt();
                    node.Note = data.GetString();

                    // A row is added only after all fourteen fields are read, so a row that fails
                    // midway is dropped.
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
