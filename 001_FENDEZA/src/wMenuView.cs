/*
 * Builds the main menu bar: it finds its buttons and the seed counter under the view by child
 * path, hides the button for the scene that is already loaded, and wires every button to a
 * handler. Scene buttons lock the view as Busy and load a scene once the click sound finishes,
 * while the other buttons open named windows through WindowsController. For the first opening,
 * SetFirstOpen must run before PlayFirstAnim: it hides the menu and blocks input until the
 * animation's end event puts the view back in the Show state. ShowThree and HideThree slide a
 * sub-menu in and out.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Events;

using DG.Tweening;

using FENDEZA;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;

namespace FENDEZA
{
    public class wMenuView : View
    {
        Button BtnRe;

        Button Btn_House;
        Button Btn_Courtyard;

        Button Btn_Three;
        /// <summary>
        /// Holds the Setting, Items and Album buttons, so those three move with it when the
        /// sub-menu slides.
        /// </summary>
        public GameObject Go_Three;

        GameObject Go_Seed;
        Button Btn_Equipments;
        Button Btn_Store;
        Button Btn_Setting;
        Button Btn_Items;
        Button Btn_Album;

        Text Currency;

        /// <summary>
        /// Tracks whether the sub-menu is out, so each slide in is matched by exactly one slide
        /// back.
        /// </summary>
        public bool isThreeAppear = false;

        public override void Init(GameObject view)
        {
            base.Init(view);
            Go_Three = _view.transform.Find("Go_Three").gameObject;
            Go_Seed = _view.transform.Find("Go_Seed").gameObject;
            BtnRe = _view.transform.Find("BtnRe").GetComponent<Button>();

            Btn_House = _view.transform.Find("Btn_House").GetComponent<Button>();
            Btn_Courtyard = _view.transform.Find("Btn_Courtyard").GetComponent<Button>();

            Btn_Three = _view.transform.Find("Btn_Three").GetComponent<Button>();
            Btn_Equipments = _view.transform.Find("Btn_Equipments").GetComponent<Button>();
            Btn_Store = _view.transform.Find("Btn_Store").GetComponent<Button>();
            // Unlike the other buttons, these three are looked up under Go_Three rather than the
            // view root.
            Btn_Setting = Go_Three.transform.Find("Btn_Setting").GetComponent<Button>();
            Btn_Items = Go_Three.transform.Find("Btn_Items").GetComponent<Button>();
            Btn_Album = Go_Three.transform.Find("Btn_Album").GetComponent<Button>();
            Currency = Go_Seed.transform.Find("Num").GetComponent<Text>();
            InitMenu();
        }
        private void InitMenu()
        {
            // The button for the current scene is hidden; a scene with another name keeps both
            // scene buttons.
            switch (SceneManager.GetActiveScene().name)
            {
                case "House":
                    Btn_House.gameObject.SetActive(false);
                    break;
                case "Courtyard":
                    Btn_Courtyard.gameObject.SetActive(false);
                    break;
            }
            // Listeners are added only here, and Init is the only caller, so each button gets one
            // handler per Init.
            SetBtnEvent();
        }
        private void SetBtnEvent()
        {
            BtnRe.onClick.AddListener(OnReClick);
            Btn_House.onClick.AddListener(onHouseClick);
            Btn_Courtyard.onClick.AddListener(onCourtyardClick);
            Btn_Three.onClick.AddListener(onThreeClick);
            Btn_Equipments.onClick.AddListener(onEquipmentsClick);
            Btn_Store.onClick.AddListener(onStoreClick);
            Btn_Setting.onClick.AddListener(onSettingClick);
            Btn_Items.onClick.AddListener(onItemsClick);
            Btn_Album.onClick.AddListener(onAlbumClick);
        }
        public void SetCurrency()
        {
            // Shows the profile's currency value as plain integer text, with no formatting.
            Currency.text = GameProfile.Profile.Currency.ToString();
        }
        public void SetFirstOpen()
        {
            // Busy makes the scene buttons ignore clicks until AnimEnd sets Show again.
            WinState = WindowsState.Busy;
            _view.gameObject.GetComponent<CanvasGroup>().alpha = 0;
            _view.gameObject.GetComponent<CanvasGroup>().interactable = false;
            // AnimEnd is scheduled at the clip's length, so input comes back when the first
            // animation has played through; the clip must be set on the Animation component.
            TAnim.SetAnimEndEvent(_view.gameObject.GetComponent<Animation>(), AnimEnd, _view.gameObject.GetComponent<Animation>().clip.length, "AnimEnd");
        }
        public void PlayFirstAnim()
        {
            _view.gameObject.GetComponent<Animation>().Play();
        }

        private void AnimEnd()
        {
            _view.gameObject.GetComponent<CanvasGroup>().interactable = true;
            WinState = WindowsState.Show;
        }

        private void OnReClick()
        {
            AudioManager.PlayClickEffect();
            WindowsController.ShowWin("wRecharge");
        }

        private void onHouseClick()
        {
            // The Busy check and flag stop a second click from starting another scene load while
            // the click sound is still playing.
            if (WinState == WindowsState.Busy) return;
            WinState = WindowsState.Busy;
            AudioManager.PlayClickEffect(() =>
            {
                // The scene load runs in the click-effect callback, after the sound, and WinState
                // stays Busy.
                ScenesManager.LoadingScene("House");
            });
        }

        private void onCourtyardClick()
        {
            if (WinState == WindowsState.Busy) return;
            WinState = WindowsState.Busy;
            AudioManager.PlayClickEffect(() =>
            {
                ScenesManager.LoadingScene("Courtyard");
            });
        }

        private void onThreeClick()
        {
            AudioManager.PlayClickEffect();
            // The sub-menu button only slides it out; HideThree is public and is not called
            // anywhere in this class.
            ShowThree();
        }
        public void HideThree()
        {
            if (isThreeAppear)
            {
                isThreeAppear = false;
                // Reverses ShowThree's moves over the same 0.2 s; blendable tweens add to any move
                // still running, so a quick show then hide still ends with a net offset of zero.
                Btn_Three.transform.DOBlendableLocalMoveBy(new Vector3(0, -200, 0), 0.2f);
                Go_Three.transform.DOBlendableLocalMoveBy(new Vector3(0, 200, 0), 0.2f);
            }
        }
        public void ShowThree()
        {
            if (!isThreeAppear)
            {
                isThreeAppear = true;
                // Moves the button up 200 local units and the panel down 200 at the same moment.
                Btn_Three.transform.DOBlendableLocalMoveBy(new Vector3(0, 200, 0), 0.2f);
                Go_Three.transform.DOBlendableLocalMoveBy(new Vector3(0, -200, 0), 0.2f);
            }
        }
        private void onEquipmentsClick()
        {
            AudioManager.PlayClickEffect();
            WindowsController.ShowWin("wEquipments");
        }

        private void onStoreClick()
        {
            AudioManager.PlayClickEffect();
            WindowsController.ShowWin("wStore");
        }

        private void onAlbumClick()
        {
            AudioManager.PlayClickEffect();
            WindowsController.ShowWin("wAlbum");
        }

        private void onItemsClick()
        {
            AudioManager.PlayClickEffect();
            WindowsController.ShowWin("wItems");
        }

        private void onSettingClick()
        {
            AudioManager.PlayClickEffect();
            WindowsController.ShowWin("wSound");
        }
    }
}
