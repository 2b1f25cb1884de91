/*
 * Reads typed values out of one LitJson object into caller variables passed by ref, one key per
 * call. Each LoadData first checks the key against the stored key set and leaves the variable
 * untouched when the key is absent. Arrays are rebuilt at the JSON length, while dictionaries must
 * be passed in non-null and are cleared, then refilled. Json and JsonKeys are static, so
 * constructing a TJson replaces the data read by every instance; finish reading from one before
 * creating another.
 */
using System;
using System.Collections.Generic;
using LitJson;

namespace FENDEZA
{
    public class TJson
    {
        /// <summary>
        /// Static, so shared by all instances.
        /// </summary>
        private static ICollection<string> JsonKeys;
        private static JsonData Json;
       
        
        public TJson(JsonData json)
        {
            // Overwrites the data for every existing TJson instance.
            Json = json;
            JsonKeys = json.Keys;
        }

        public void LoadData(ref double floatConfig, string key)
        {
            if (!JsonKeys.Contains(key))
            {
                return;
            }

            // LitJson's double cast needs a value held as a double, so "5" in the JSON fails where
            // "5.0" works; the float overloads below check IsDouble to avoid this.
            floatConfig = (double)Json[key];
        }

        public void LoadData(ref int intConfig, string key)
        {
            if (!JsonKeys.Contains(key))
            {
                return;
            }

            // Needs a value held as int; a number too large for int is held as long and does not
            // cast here.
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

            JsonData tempArray = Json[key];
            // The old array is replaced; an empty JSON array gives a zero-length array.
            intArrayConfig = new int[tempArray.Count];
            for (int i = 0; i < tempArray.Count; i++)
            {
                intArrayConfig[i] = (int)tempArray[i];
            }
        }

        public void LoadData(ref float[] floatArrayConfig, string key)
        {
            if (!JsonKeys.Contains(key))
            {
                return;
            }

            JsonData tempArray = Json[key];
            floatArrayConfig = new float[tempArray.Count];
            for (int i = 0; i < tempArray.Count; i++)
            {
                // A JSON integer reads as int or long, a fraction as double.
                floatArrayConfig[i] = tempArray[i].IsDouble ? (float)(double)tempArray[i] : (long)tempArray[i];
            }
        }

        public void LoadData(ref string[] stringArrayConfig, string key)
        {
            if (!JsonKeys.Contains(key))
            {
                return;
            }

            JsonData tempArray = Json[key];
            stringArrayConfig = new string[tempArray.Count];
            for (int i = 0; i < tempArray.Count; i++)
            {
                stringArrayConfig[i] = (string)tempArray[i];
            }
        }

        public void LoadData(ref Dictionary<string, string> strDicConfig, string key)
        {
            if (!JsonKeys.Contains(key))
            {
                return;
            }

            JsonData tempDictionary = Json[key];
            // Clearing first drops entries that are not in the JSON; when the key is absent the
            // dictionary keeps its old contents.
            strDicConfig.Clear();
            // Keys are copied to a list so they can be read by position.
            List<string> keys = new List<string>(tempDictionary.Keys);
            for (int i = 0; i < tempDictionary.Count; i++)
            {
                strDicConfig.Add(keys[i], (string)tempDictionary[keys[i]]);
            }
        }

        public void LoadData(ref Dictionary<string, int> intDicConfig, string key)
        {
            if (!JsonKeys.Contains(key))
            {
                return;
            }

            JsonData tempDictionary = Json[key];
            intDicConfig.Clear();
            List<string> keys = new List<string>(tempDictionary.Keys);
            for (int i = 0; i < tempDictionary.Count; i++)
            {
                intDicConfig.Add(keys[i], (int)tempDictionary[keys[i]]);
            }
        }

        public void LoadData(ref Dictionary<string, float> floatDicConfig, string key)
        {
            if (!JsonKeys.Contains(key))
            {
                return;
            }

            JsonData tempDictionary = Json[key];
            floatDicConfig.Clear();
            List<string> keys = new List<string>(tempDictionary.Keys);
            for (int i = 0; i < tempDictionary.Count; i++)
            {
                // Same int, long or double handling as the float array, e.g. 3 becomes 3f and 2.5
                // stays 2.5f.
                floatDicConfig.Add(keys[i], tempDictionary[keys[i]].IsDouble ? (float)(double)tempDictionary[keys[i]] : (long)tempDictionary[keys[i]]);
            }
        }

        public void LoadData(ref Dictionary<string, Crop> PlantState, string key)
        {
            if (!JsonKeys.Contains(key))
            {
                return;
            }

            JsonData tempDictionary = Json[key];
            PlantState.Clear();
            List<string> keys = new List<string>(tempDictionary.Keys);
            for (int i = 0; i < tempDictionary.Count; i++)
            {
                // Each entry is written back to JSON text and mapped onto a new Crop, whose
                // members are filled by matching names.
                Crop crop = JsonMapper.ToObject<Crop>(tempDictionary[keys[i]].ToJson());
                PlantState.Add(keys[i], crop);
            }

        }
    }
}
