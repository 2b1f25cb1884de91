using System;
using System.Collections;
using UnityEngine;

namespace FENDEZA
{
	public class TAysc
	{
        public static IEnumerator DelayAction(float delaySeconds, Action action)
        {
            yield return new WaitForSeconds(delaySeconds);
            action.Invoke();
        }
    }
}
