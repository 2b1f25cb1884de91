/*
 * Empty view paired with wUpdate; Init only forwards to View.
 */
using UnityEngine;

namespace FENDEZA
{
    public class wUpdateView : View
    {
        public override void Init(GameObject view)
        {
            base.Init(view);
        }
    }


}
