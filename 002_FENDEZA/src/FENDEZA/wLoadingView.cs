/*
 * View for the loading window; it runs only the base initialisation.
 */
using UnityEngine;

namespace FENDEZA
{
    public class wLoadingView : View
    {
        public override void Init(GameObject view)
        {
            base.Init(view);

        }
    }
}
