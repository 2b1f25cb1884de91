/*
 * View for the obtain window: Init runs the base setup and then a SetBtnEvent that wires no
 * buttons.
 */
using UnityEngine;
using UnityEngine.UI;

namespace FENDEZA
{
    public class wObtainView : View
    {
        public override void Init(GameObject view)
        {
            base.Init(view);
            SetBtnEvent();
        }

        private void SetBtnEvent()
        {

        }
    }
}
