/*
 * Drives the main menu bar. Init looks up the buttons under the view and under the Go_Three and
 * Go_Seed children, hides the House or Courtyard button when that scene is active, and then wires
 * the click handlers. Most handlers play a click sound and open a named window through
 * WindowsController. The House and Courtyard handlers mark the window Busy and load their scene
 * once the click sound's callback runs. SetFirstOpen sets the view's alpha to 0, blocks input and
 * registers AnimEnd for the length of the Animation clip, so it should precede PlayFirstAnim;
 * AnimEnd restores input and the Show state.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
namespace FENDEZA
{
	public class wMenuView : View
	{
		private Button BtnRe;
		private Button Btn_House;
		private Button Btn_Courtyard;
		private Button Btn_Three;
		/// <summary>
		/// Parent of the Settings, Items and Album buttons, which Init finds under this panel
		/// rather than under the view root.
		/// </summary>
		public GameObject Go_Three;
		private GameObject Go_Seed;
		private Button Btn_Equipments;
		private Button Btn_Store;
		private Button Btn_Setting;
		private Button Btn_Items;
		private Button Btn_Album;
		private Text Currency;
		/// <summary>
		/// Guards ShowThree and HideThree so a tween runs only when the state changes; a repeated
		/// call would otherwise shift the panel another 200 units.
		/// </summary>
		public bool isThreeAppear = false;

		public wMenuView()
		{

		}


		#region Override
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
			Btn_Setting = Go_Three.transform.Find("Btn_Setting").GetComponent<Button>();
			Btn_Items = Go_Three.transform.Find("Btn_Items").GetComponent<Button>();
			Btn_Album = Go_Three.transform.Find("Btn_Album").GetComponent<Button>();
			// Init only finds this text, and SetCurrency is what fills it from the profile.
			Currency = Go_Seed.transform.Find("Num").GetComponent<Text>();
			InitMenu();
		}

		#endregion

		private void InitMenu()
		{
			// Any scene other than House or Courtyard keeps both buttons visible.
			switch (SceneManager.GetActiveScene().name)
			{
				case "House":
					Btn_House.gameObject.SetActive(false);
					break;
				case "Courtyard":
					Btn_Courtyard.gameObject.SetActive(false);
					break;
			}
			// Listeners are added once per Init; running InitMenu again would register every
			// handler a second time.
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

		//货币数量设置
		public void SetCurrency()
		{
			Currency.text = GameProfile.Profile.Currency.ToString();
		}
		
		#region 初始化动画
		public void SetFirstOpen()
		{
			// While Busy, onHouseClick and onCourtyardClick ignore clicks until AnimEnd sets Show.
			WinState = WindowsState.Busy;
			_view.gameObject.GetComponent<CanvasGroup>().alpha = 0;
			_view.gameObject.GetComponent<CanvasGroup>().interactable = false;
			// The clip length is passed so AnimEnd is tied to the end of the clip that
			// PlayFirstAnim plays.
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
		#endregion

		#region 按钮事件

		private void OnReClick()
		{
			AudioManager.PlayClickEffect();
			WindowsController.ShowWin("wRecharge");
		}
		private void onHouseClick()
		{
			// The Busy check drops repeated clicks, and nothing here resets the state, so the
			// window stays Busy while the scene loads.
			if (WinState == WindowsState.Busy) return;
			WinState = WindowsState.Busy;
			{
				// The scene load happens only in the callback given to PlayClickEffect.
				AudioManager.PlayClickEffect(() =>
			   {
				   ScenesManager.LoadingScene("House", true);
			   });
			}	
		}



		private void onCourtyardClick()
		{
			if (WinState == WindowsState.Busy) return;
			WinState = WindowsState.Busy;

				   AudioManager.PlayClickEffect(() =>
			   {
				   ScenesManager.LoadingScene("Courtyard", true);
			   });
		}

		private void onThreeClick()
		{
			AudioManager.PlayClickEffect();
			ShowThree();
		}
		public void HideThree()
		{
			if (isThreeAppear)
			{
				isThreeAppear = false;
				// Moving the button down 200 and the panel up 200 undoes ShowThree's offsets; both
				// tweens take 0.2 seconds.
				Btn_Three.transform.DOBlendableLocalMoveBy(new Vector3(0, -200, 0), 0.2f);
				Go_Three.transform.DOBlendableLocalMoveBy(new Vector3(0, 200, 0), 0.2f);
			}
		}
		public void ShowThree()
		{
			if (!isThreeAppear)
			{
				isThreeAppear = true;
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
			// The settings button opens the window named wSound.
			WindowsController.ShowWin("wSound");
		}
		#endregion
	}
}
