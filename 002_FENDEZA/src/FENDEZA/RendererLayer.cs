/*
 * Exposes the sortingOrder of the Renderer on the same object; reading gives 0 when there is none,
 * but setting requires one to exist.
 */
using UnityEngine;

namespace FENDEZA
{
    /// <summary>
    /// 利用SortingOrder显示层级
    /// </summary>
    public class RendererLayer : MonoBehaviour
    {
        public int Layer
        {
            get
            {
                if (GetComponent<Renderer>() != null)
                {
                    return GetComponent<Renderer>().sortingOrder;
                }
                return 0;
            }
            set
            {
                GetComponent<Renderer>().sortingOrder = value;
            }
        }
    }
}
