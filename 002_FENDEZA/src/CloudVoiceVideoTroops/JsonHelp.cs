/*
 * Reads typed values out of a LitJson JsonData object by key. Each getter returns a default (empty
 * string, false, 0 or 0d) instead of throwing when the lookup or cast fails. getBoolValue falls
 * back to getIntValue, so a numeric field is also accepted as a flag.
 */
using UnityEngine;

namespace CloudVoiceVideoTroops
{
    public class JsonHelp
    {

        public JsonHelp()
        {
        }

        /// <summary>
        /// 获取字符串
        /// </summary>
        /// <param name="data">原始数据</param>
        /// <param name="keyName">键名</param>
        /// <returns>字符串</returns>
        public static string getStringValue(LitJson.JsonData data, string keyName)
        {
            // A null object or key returns the empty string at once, with nothing logged.
            if(data == null || keyName == null)
            {
                return string.Empty;
            }
            
            string retString = string.Empty;
            try
            {
                // Any exception from the key lookup or the string cast is caught below, so the
                // result stays empty.
                retString = (string)data[keyName];       
            }
            catch(System.Exception e)
            {
                Debug.Log("keyName = " + keyName+", Exception = " + e.ToString());
            }
            return retString;
        }

        /// <summary>
        /// 获取布尔值
        /// </summary>
        /// <param name="data">原始数据</param>
        /// <param name="keyName">键名</param>
        /// <returns></returns>
        public static bool getBoolValue(LitJson.JsonData data, string keyName)
        {
            if(data == null || keyName == null)
            {
                return false;
            }
            
            bool retBool = false;
            try
            {
                // When the value is not a JSON boolean, for example the number 1, the cast throws
                // and the catch reads it as an int instead: 1 gives true and 0 gives false. A
                // missing key makes getIntValue return 0, which gives false.
                retBool = (bool)(data[keyName]);
            }
            catch(System.Exception e)
            {
                Debug.Log("keyName = " + keyName+", Exception = " + e.ToString());
                //由于web前台人员传过来的是int类型 没办法判断所以做特殊转换
                int ret = getIntValue(data, keyName);
                if(ret == 0)
                {
                    retBool = false;
                }
                else
                {
                    retBool = true;
                }
            }
            return retBool;
        }

        /// <summary>
        /// 获取Int值
        /// </summary>
        /// <param name="data">原始数据</param>
        /// <param name="keyName">键名</param>
        /// <returns></returns>
        public static int getIntValue(LitJson.JsonData data, string keyName)
        {
            int retInt = 0;
            try
            {
                // Any exception is swallowed without logging, so a failed read quietly returns 0.
                // getBoolValue relies on this for its fallback.
                retInt = (int)(data[keyName]);
            }
            catch(System.Exception)
            {
            }
            return retInt;
        }


        /// <summary>
        /// 获取double值
        /// </summary>
        /// <param name="data">原始数据</param>
        /// <param name="keyName">键名</param>
        /// <returns></returns>
        public static double getDoubleValue(LitJson.JsonData data, string keyName)
        {
            if (data == null || keyName == null) return 0d;
            
            double retValue = 0d;
            try
            {
                // A failure is logged and 0d is returned, so the caller cannot tell a stored 0
                // from an error.
                retValue = (double)(data[keyName]);
            }
            catch(System.Exception e)
            {
                Debug.Log("keyName = " + keyName+", Exception = " + e.ToString());
            }
            return retValue;
        }
    }
}
