/*
 * Describes one behavior row, an int ID with a name, a float value, a scene, a prefab name, a node
 * name, a node path and a note, and parses the XBehavior table into such rows. ToList reads the
 * eight columns of each line in that order, one object per line. GameData keys these rows by their
 * int ID.
 */
using System;
using System.Collections.Generic;
using FENDEZA;
using UnityEngine;

namespace FENDEZA
{
    public class XBehavior
    {
        #region Model

        public XBehavior()
        { }

        /// <summary>
        /// ID
        /// </summary>
        public int ID { get; private set; }

        /// <summary>
        /// 行为ID
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// 值
        /// </summary>
        public float Value { get; private set; }

        /// <summary>
        /// 场景名
        /// </summary>
        public string Scene { get; private set; }

        /// <summary>
        /// 特效预制体名称
        /// </summary>
        public string PrefabName { get; private set; }

        /// <summary>
        /// 特效预制体挂节点名字（找最近的）
        /// </summary>
        public string GoName { get; private set; }

        /// <summary>
        /// 多级节点路径（从上一级父节点路径开始找，格式“GameObject /GameObject /GameObject /路径节点名“）
        /// </summary>
        public string Path { get; private set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string Note { get; private set; }

        public static List<XBehavior> ToList(DataStream data)
        {
            List<XBehavior> xs = new List<XBehavior>();

            try
            {
                while (data.NextLine())
                {
                    XBehavior x = new XBehavior();
                    // An empty ID cell becomes int.MinValue; two such rows share that ID and the
                    // dictionary build in GameData fails on the second.
                    x.ID = data.GetInt();
                    x.Name = data.GetString();
                    x.Value = data.GetFloat();
                    x.Scene = data.GetString();
                    x.PrefabName = data.GetString();
                    x.GoName = data.GetString();
                    // Stored as written, '/' separators included; nothing here splits the path.
                    x.Path = data.GetString();
                    x.Note = data.GetString();
                    xs.Add(x);
                }
            }
            catch (System.Exception e)
            {
                // Logs the row and column reached when the error was thrown, then returns the rows
                // completed before it.
                Debug.LogErrorFormat("xml error at [{0},{1}].{2}.{3}\n{4}\n", data.Row, data.Column, e.Message, data.TableName, e.StackTrace);
            }
            return xs;
        }
        #endregion
    }
}
