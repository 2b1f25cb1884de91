/*
 * Presenter for the album window. Refresh reloads card data and rebuilds the album, and Show
 * switches on the star toggle that matches the static rank.
 */
namespace FENDEZA
{
    public class wAlbum : Presenter<wAlbumView>
    {
        public override void Init()
        {
            
        }
        public override void OnClose()
        {
            
        }
        public override void OnDestory()
        {
            base.OnDestory();
        }
        public override void OnExit()
        {
            
        }
        public override void OnHide()
        {
            
        }
        public override void OnRefresh()
        {
            // Card data is fetched before the album is reset, so the rebuild works from fresh
            // data.
            _view.GetCardData();
            _view.ResetAlbum();
        }
        public override void OnShow()
        {
            _view.isFirst = true;
            // Only ranks 1 to 3 are matched; any other rank leaves every toggle as it was.
            switch (wAlbumView.rank)
            {
                case 1:
                    _view.Toggle_OneStar.isOn = true;
                    break;
                case 2:
                    _view.Toggle_TwoStar.isOn = true;
                    break;
                case 3:
                    _view.Toggle_ThreeStar.isOn = true;
                    break;
            }
        }
        public override void OnUpdate()
        {

        }
    }
}
