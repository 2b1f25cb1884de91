/*
 * Coroutine that waits delaySeconds of scaled game time, then invokes action; run it through a
 * MonoBehaviour's StartCoroutine.
 */
using System.Collections;
using UnityEngine;

namespace FENDEZA
{
    /// <summary>
    /// 异步类
    /// </summary>
    public class TAsync
    {
        public static IEnumerator DelayAction(float delaySeconds, System.Action action)
        {
            yield return new WaitForSeconds(delaySeconds);
            action.Invoke();
        }
    }
}
