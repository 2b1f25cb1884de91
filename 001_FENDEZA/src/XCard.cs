/*
 * Parses the card table into XCard objects, twelve columns per row read in fixed order. These are
 * an int ID and an int Name, a Scenename string, five int columns (ThumbnailID, ImgNotice,
 * ImgDisplay, ImgFrame, Rank) and an int NPC. Area, Environment and Note strings follow. GameData
 * indexes the cards by ID.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace FENDEZA
{
    /// <summary>
    /// XCard
    /// </summary>
    public class XCard
    {
        ///<summary>
        ///ID
        ///</summary>
        public int ID { get; private set; }

        ///<summary>
        ///名字，查表XTreasure
        ///</summary>
        public int Name { get; private set; }

        ///<summary>
        ///场景名字，跳转场景参数用
        ///</summary>
        public string Scenename { get; private set; }

        ///<summary>
        ///图标ID，查表XTreasure
        ///</summary>
        public int ThumbnailID { get; private set; }

        ///<summary>
        ///品阶图标ID，查表XTreasure
        ///</summary>
        public int ImgNotice { get; private set; }

        ///<summary>
        ///展示图标ID查表XTreasure
        ///</summary>
        public int ImgDisplay { get; private set; }

        ///<summary>
        ///卡牌框ID查表XTreasure
        ///</summary>
        public int ImgFrame { get; private set; }

        ///<summary>
        ///问候语
        ///</summary>
        public int Rank { get; private set; }

        ///<summary>
        ///NPC，查表XNpc
        ///</summary>
        public int NPC { get; private set; }

        ///<summary>
        ///区域id
        ///</summary>
        public string Area { get; private set; }

        ///<summary>
        ///环境
        ///</summary>
        public string Environment { get; private set; }

        ///<summary>
        ///备注，注意备注不会在游戏里被引用，随便写，写完也没用，我们不缺这点石头数目
        ///</summary>
        public string Note { get; private set; }

        /// <summary>
        /// 反序列化集合
        /// </summary>
        public static List<XCard> ToList(DataStream data)
        {
            var list = new List<XCard>();
            try
            {
                while (data.NextLine())
                {
                    XCard element = new XCard();
                    element.ID = data.GetInt();
                    // Name is read as an int, not as text; like the other int columns it is stored
                    // raw and not looked up in any other table here.
                    element.Name = data.GetInt();
                    element.Scenename = data.GetString();
                    element.ThumbnailID = data.GetInt();
                    element.ImgNotice = data.GetInt();
                    element.ImgDisplay = data.GetInt();
                    element.ImgFrame = data.GetInt();
                    // Every int column follows GetInt's rule: an empty cell stores int.MinValue,
                    // while a non-number throws and ends parsing at this row.
                    element.Rank = data.GetInt();
                    element.NPC = data.GetInt();
                    // Area and Environment are plain strings of the same type as the keys of
                    // GameData.Area and GameData.Environment, but nothing here checks that a
                    // matching entry exists.
                    element.Area = data.GetString();
                    element.Environment = data.GetString();
                    element.Note = data.GetString();
                    list.Add(element);
                }
            }
            catch (Exception e)
            {
                // Row and Column locate the failing cell.
                Debug.LogErrorFormat("xml error at [{0},{1}].{2}.{3}\n{4}\n", data.Row, data.Column, e.Message, data.TableName, e.StackTrace);
            }
            return list;
        }
    }
}
