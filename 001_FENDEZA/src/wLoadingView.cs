/*
 * Loading window view that adds nothing to the base View setup.
 */
namespace FENDEZA
{
    public class wLoadingView : View
    {
        public override void Init(UnityEngine.GameObject view)
        {
            base.Init(view);
        }
    }
}
