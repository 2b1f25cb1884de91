/*
 * AnimEnd invokes whatever animEnd callback is assigned and does nothing when none is.
 */
using UnityEngine;

namespace FENDEZA
{
    public class AnimEvent : MonoBehaviour
    {
        public System.Action animEnd;
        public void AnimEnd()
        {
            if (animEnd != null)
                animEnd();
        }
    }
}
