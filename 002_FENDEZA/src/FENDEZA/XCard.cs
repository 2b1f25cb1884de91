/*
 * Describes one card row and parses the XCard table into a list of them. ToList reads twelve
 * columns per line in fixed order: ID, Name, scene name, thumbnail, three image columns, rank,
 * NPC, area, environment and note. Name, the image columns, Rank and NPC are all read as integers,
 * while Area and Environment are read as text.
 */
using System;
using System.Collections.Generic;
using FENDEZA;
using UnityEngine;

namespace FENDEZA
{
    public class XCard
    {
        #region Model

        public XCard()
        { }

        /// <summary>
        /// ID
        /// </summary>
        public int ID { get; private set; }

        /// <summary>
        /// 风景标题ID
        /// </summary>
        public int Name { get; private set; }

        /// <summary>
        /// 场景名
        /// </summary>
        public string Scenename { get; private set; }

        /// <summary>
        /// 缩略图ID(暂时没用)
        /// </summary>
        public int ThumbnailID { get; private set; }

        /// <summary>
        /// 提示图片名,逗号分隔
        /// </summary>
        public int ImgNotice { get; private set; }

        /// <summary>
        /// 展示图片名,逗号分隔
        /// </summary>
        public int ImgDisplay { get; private set; }

        /// <summary>
        /// 框架图片名,逗号分隔
        /// </summary>
        public int ImgFrame { get; private set; }

        /// <summary>
        /// 解锁获得时颗粒文本
        /// </summary>
        public int Rank { get; private set; }

        /// <summary>
        /// 关联NPC
        /// </summary>
        public int NPC { get; private set; }

        /// <summary>
        /// 区域
        /// </summary>
        public string Area { get; private set; }

        /// <summary>
        /// Level
        /// </summary>
        public string Environment { get; private set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string Note { get; private set; }

        public static List<XCard> ToList(DataStream data)
        {
            List<XCard> xs = new List<XCard>();

            try
            {
                while (data.NextLine())
                {
                    XCard x = new XCard();
                    x.ID = data.GetInt();
                    x.Name = data.GetInt();
                    x.Scenename = data.GetString();
                    x.ThumbnailID = data.GetInt();
                    // These three columns are read as single ints, so each cell must hold one
                    // integer or be empty; text containing a comma throws FormatException and ends
                    // parsing of the table.
                    x.ImgNotice = data.GetInt();
                    x.ImgDisplay = data.GetInt();
                    x.ImgFrame = data.GetInt();
                    x.Rank = data.GetInt();
                    // An empty cell becomes int.MinValue, not 0.
                    x.NPC = data.GetInt();
                    // Area and Environment are kept as raw strings, so their values are compared
                    // as text by whatever looks them up.
                    x.Area = data.GetString();
                    x.Environment = data.GetString();
                    x.Note = data.GetString();
                    xs.Add(x);
                }
            }
            catch (System.Exception e)
            {
                // A failure stops the loop; the cards parsed before the bad line are still
                // returned.
                Debug.LogErrorFormat("xml error at [{0},{1}].{2}.{3}\n{4}\n", data.Row, data.Column, e.Message, data.TableName, e.StackTrace);
            }
            return xs;
        }
        #endregion
    }
}
