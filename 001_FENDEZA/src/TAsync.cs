/*
 * Provides a coroutine that waits the given seconds of scaled game time and then runs the action.
 */
using System;
using System.Collections;
using UnityEngine;

namespace FENDEZA
{
	public class TAsync
	{
        public static IEnumerator DelayAction(float delaySeconds, Action action)
        {
            yield return new WaitForSeconds(delaySeconds);
            action.Invoke();
        }
    }
}
