/*
 * The view class behind wUpdate; it adds nothing beyond View.
 */
using UnityEngine;

namespace FENDEZA
{
    public class wUpdateView : View
    {
        public wUpdateView( ) {
        }

        public override void Init( GameObject view ) {
            base.Init( view );
        }


    }
}
