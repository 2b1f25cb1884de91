/*
 * Keeps one shared table that maps each CvListenerEven value to a multicast Callback<object>
 * delegate. AddListener and RemoveListener combine or subtract handlers while holding a lock on
 * the table, and a key is dropped once its last handler is removed. Invoke looks up the combined
 * delegate and calls its handlers with one argument, logging any exception. UnInit empties the
 * table.
 */
using System.Collections.Generic;

namespace CloudVoiceVideoTroops
{
    public static class CvEventListenerManager
    {
        /// <summary>
        /// Values are typed as System.Delegate, but every write stores a Callback&lt;object&gt;, so
        /// the casts below hold.
        /// </summary>
        private static Dictionary<CvListenerEven, System.Delegate> mProtocolEventTable = new Dictionary<CvListenerEven, System.Delegate>();
        /// <summary>
        /// 添加事件监听
        /// </summary>
        /// <param name="protocolEnum"></param>
        /// <param name="kHandler"></param>
        public static void AddListener(CvListenerEven protocolEnum, Callback<object> kHandler)
        {
            lock (mProtocolEventTable)
            {
                if (!mProtocolEventTable.ContainsKey(protocolEnum))
                {
                    // Seeding the key with null lets the + below work, since null plus a handler
                    // is just that handler. Adding the same handler twice registers it twice, so
                    // it then runs twice per Invoke.
                    mProtocolEventTable.Add(protocolEnum, null);
                }
                mProtocolEventTable[protocolEnum] = (Callback<object>)mProtocolEventTable[protocolEnum] + kHandler;
            }
        }
        /// <summary>
        /// 移除事件监听
        /// </summary>
        public static void RemoveListener(CvListenerEven protocolEnum, Callback<object> kHandler)
        {
            lock (mProtocolEventTable)
            {
                if (mProtocolEventTable.ContainsKey(protocolEnum))
                {
                    mProtocolEventTable[protocolEnum] = (Callback<object>)mProtocolEventTable[protocolEnum] - kHandler;
                    // Subtracting the last remaining handler yields null, and the key is then
                    // removed so the table holds no empty entries.
                    if (mProtocolEventTable[protocolEnum] == null)
                    {
                        mProtocolEventTable.Remove(protocolEnum);
                    }
                }
            }
        }

        /// <summary>
        /// 调用事件
        /// </summary>
        public static void Invoke(CvListenerEven protocolEnum, object arg1)
        {
            try
            {
                System.Delegate d;
                // If a handler throws, the handlers after it in the chain do not run, and the
                // exception is logged instead of reaching the caller.
                if (mProtocolEventTable.TryGetValue(protocolEnum, out d))
                {
                    Callback<object> handle = (Callback<object>)d;
                    if (handle != null)
                        handle(arg1);
                }
            }
            catch (System.Exception e)
            {
                UnityEngine.Debug.LogException(e);
            }
        }

        public static void UnInit()
        {
            mProtocolEventTable.Clear();
        }
    }
}
