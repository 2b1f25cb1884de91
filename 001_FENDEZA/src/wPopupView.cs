/*
 * View subclass whose initialization only defers to the base View.
 */
using UnityEngine;

namespace FENDEZA
{
    public class wPopupView : View
    {
        #region 弹窗操作
        public override void Init(GameObject view)
        {
            base.Init(view);
        }
        #endregion
    }
}
