/*
 * Presenter for the album view that picks the star tab and reloads the cards. On show it turns on
 * the toggle matching the static wAlbumView.rank; on refresh it reloads card data, then resets the
 * album.
 */
namespace FENDEZA
{

    public class wAlbum : Presenter<wAlbumView>
    {
        public override void Init()
        { }

        public override void OnClose()
        { }

        public override void OnDestory()
        {
            base.OnDestory();
        }

        public override void OnExit()
        { }

        public override void OnHide()
        { }

        public override void OnRefresh()
        {
            // Card data is read before the reset, so the album is rebuilt from current data.
            _view.GetCardData();
            _view.ResetAlbum();
        }

        public override void OnShow()
        {
            // A rank other than 1 to 3 leaves every toggle as it was.
            _view.isFirst = true;
            if (wAlbumView.rank == 1)
                _view.Toggle_OneStar.isOn = true;
            else if (wAlbumView.rank == 2)
                _view.Toggle_TwoStar.isOn = true;
            else if (wAlbumView.rank == 3)
                _view.Toggle_ThreeStar.isOn = true;
        }

        public override void OnUpdate()
        { }
    }
}
