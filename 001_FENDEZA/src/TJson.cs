/*
 * Reads typed values from one LitJson object into caller variables passed by ref, one key per
 * call. The constructor keeps the object and its key set in static fields, so building a second
 * TJson switches every instance to the newer data. Each LoadData overload returns without touching
 * its target when the key is absent, so a default set beforehand survives. Otherwise it casts the
 * value, and LitJson throws when the stored JSON type does not match the cast.
 */
using System;
using System.Collections.Generic;
using LitJson;

namespace FENDEZA
{
    public class TJson
    {
        /// <summary>
        /// Static, so the key set is shared by all instances and replaced by each constructor call.
        /// </summary>
        static ICollection<string> JsonKeys;
        static JsonData Json;

        public TJson(JsonData json)
        {
            Json = json;
            JsonKeys = Json.Keys;
        }

        /// <summary>
        /// 下面都是重载Load()方法   Json解析通用方法
        /// 把Json文件中数据的解析方法写在工具类中，将解析的数据存在Dictionary中
        /// ref 标记的位置是要修改的参数 不能直接用 要用参数
        /// </summary>
        /// <param name="floatConfig"></param>
        /// <param name="key"></param>
        public void LoadData(ref double floatConfig, string key)
        {
            if (!JsonKeys.Contains(key))
            {
                return;
            }
            // LitJson stores whole numbers as int or long and fractions as double. This cast
            // therefore accepts only a fractional form such as 2.5, unlike the float overloads,
            // which accept both.
            floatConfig = (double)Json[key];
        }

        public void LoadData(ref int intConfig, string key)
        {
            if (!JsonKeys.Contains(key))
            {
                return;
            }
            // Needs the value read as an int; a fraction like 1.5 does not cast.
            intConfig = (int)Json[key];
        }

        public void LoadData(ref string stringConfig, string key)
        {
            if (!JsonKeys.Contains(key))
            {
                return;
            }
            stringConfig = (string)Json[key];
        }

        public void LoadData(ref bool boolConfig, string key)
        {
            if (!JsonKeys.Contains(key))
            {
                return;
            }
            boolConfig = (bool)Json[key];
        }

        public void LoadData(ref int[] intArrayConfig, string key)
        {
            if (!JsonKeys.Contains(key))
            {
                return;
            }
            JsonData json = Json[key];
            // The target is replaced by a new array of exactly the JSON length, so an empty JSON
            // array gives a zero-length array.
            intArrayConfig = new int[json.Count];
            for (int i = 0; i < json.Count; i++)
            {
                intArrayConfig[i] = (int)json[i];
            }
        }

        public void LoadData(ref float[] floatArrayConfig, string key)
        {
            if (!JsonKeys.Contains(key))
            {
                return;
            }
            JsonData json = Json[key];
            floatArrayConfig = new float[json.Count];
            for (int i = 0; i < json.Count; i++)
            {
                // A JSON integer reads as int or long, a fraction like 1.5 as double.
                floatArrayConfig[i] = json[i].IsDouble ? (float)(double)json[i] : (long)json[i];
            }
        }

        public void LoadData(ref string[] stringArrayConfig, string key)
        {
            if (!JsonKeys.Contains(key))
            {
                return;
            }
            JsonData json = Json[key];
            stringArrayConfig = new string[json.Count];
            for (int i = 0; i < json.Count; i++)
            {
                stringArrayConfig[i] = (string)json[i];
            }
        }

        public void LoadData(ref Dictionary<string, string> strDicConfig, string key)
        {
            if (!JsonKeys.Contains(key))
            {
                return;
            }
            JsonData json = Json[key];
            // The caller's dictionary must already exist; it is emptied and refilled in place. A
            // missing key leaves its old contents untouched.
            strDicConfig.Clear();
            // The keys are copied into a list so they can be indexed in step with i. Entries are
            // added in json.Keys order.
            List<string> keyTmpList = new List<string>(json.Keys);
            for (int i = 0; i < json.Count; i++)
            {
                strDicConfig.Add(keyTmpList[i], (string)json[keyTmpList[i]]);
            }
        }

        public void LoadData(ref Dictionary<string, int> intDicConfig, string key)
        {
            if (!JsonKeys.Contains(key))
            {
                return;
            }
            JsonData json = Json[key];
            intDicConfig.Clear();
            List<string> keyTmpList = new List<string>(json.Keys);
            for (int i = 0; i < json.Count; i++)
            {
                intDicConfig.Add(keyTmpList[i], (int)json[keyTmpList[i]]);
            }
        }

        public void LoadData(ref Dictionary<string, float> floatDicConfig, string key)
        {
            if (!JsonKeys.Contains(key))
            {
                return;
            }
            JsonData json = Json[key];
            floatDicConfig.Clear();
            List<string> keyTmpList = new List<string>(json.Keys);
            for (int i = 0; i < json.Count; i++)
            {
                // Like the float array, integers and fractions both read.
                floatDicConfig.Add(keyTmpList[i], json[keyTmpList[i]].IsDouble ? (float)(double)json[keyTmpList[i]] : (long)json[keyTmpList[i]]);
            }
        }

        public void LoadData(ref Dictionary<string, Crop> PlantState, string key)
        {
            if (!JsonKeys.Contains(key))
            {
                return;
            }
            JsonData json = Json[key];
            PlantState.Clear();
            List<string> keyTmpList = new List<string>(json.Keys);
            for (int i = 0; i < json.Count; i++)
            {
                // Each entry is turned back into JSON text and mapped onto a new Crop by
                // JsonMapper, which fills the Crop members whose names match the JSON fields.
                Crop crop = JsonMapper.ToObject<Crop>(json[keyTmpList[i]].ToJson());
                PlantState.Add(keyTmpList[i], crop);
            }
        }
    }
}
