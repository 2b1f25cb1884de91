/*
 * Shows one owned treasure and lets the player break it. Type 1 loses HP on each tap, and type 0
 * loses HP on each shake of the device. At zero HP, Crush spawns a break prefab, and when its
 * animation ends the treasure is removed and its first drop item is granted and shown. The static
 * TreaItem and InitNum come from wTreasure.SetTrea.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace FENDEZA
{

	public class wTreasureView : View
	{
		bool Shaking = false;
		bool IsLive = true;
		Button BtnBag;
		Button BtnTrea;
		Text lblDes;
		Image ItemIco;
		Animator PlayItem;

		public static Transform WTrea;
		public static int InitNum;
		public static Treasure TreaItem;
		Vector3 Acceleration;

		XTreasure trea;
		int HP;
		int MaxHP;

		public static Animator PreName;
		public static GameObject PrefabItem;
		public override void Init(GameObject view)
		{
			base.Init(view);
			WTrea = _view.transform.Find("Germ");
			BtnBag = _view.transform.Find("Germ/Button_Bag").GetComponent<Button>();
			lblDes = _view.transform.Find("Germ/Des").GetComponent<Text>();
			PlayItem = _view.transform.Find("Germ/PlayItem").GetComponent<Animator>();
			ItemIco = _view.transform.Find("Germ/PlayItem/IcoItem").GetComponent<Image>();
			BtnTrea = _view.transform.Find("Germ/Button_Trea").GetComponent<Button>();
			SetImage();
			SetBtnEvent();
		}

		/// <summary>
		/// Resets IsLive and shows the icon that Crush hid, so a refreshed window starts over from
		/// the treasure's stored HP.
		/// </summary>
		public void SetImage()
		{
			ItemIco.transform.gameObject.SetActive(true);
			IsLive = true;
			HP = TreaItem.HP;
			MaxHP = TreaItem.MaxHP;
			trea = GameData.Data.Treasure[TreaItem.ID];
			int ID = GameData.Data.Treasure[TreaItem.ID].ID;
			TImage.SetSprite(ItemIco, ID.ToString(), "Item");
			lblDes.text = GameData.Data.Treasure[TreaItem.ID].Des;
		}

		private void SetBtnEvent()
		{
			BtnBag.onClick.AddListener(OnBagClick);
			BtnTrea.onClick.AddListener(OnTreaClick);
		}

		void OnBagClick()
		{
			wItems.Resh();
			AudioManager.PlayClickEffect();
			WTrea.transform.DOLocalMoveY(-2500, 0.2f).OnComplete(() =>
			{
				wItemsView.transBag.transform.DOLocalMoveY(0, 0.2f);
				WindowsController.HideWin("wTreasure");
			});
		}

		void OnTreaClick()
		{
			if (trea.TreasureType == 1)
			{
				// Guarding before and after the decrement means Crush runs only on the tap that
				// brings HP to zero.
				if (HP <= 0)
					return;
				HP--;
				TAnim.SwitchActionAnim(PlayItem, PlayItem.name.Split('_')[0] + "_2", false);
                AudioManager.PlayClickEffect();
                if (HP <= 0)
					Crush(TreaItem);
			}
		}

		public void OnUpdate()
		{
			switch (trea.TreasureType)
			{
				case 0:
					IsShake();
					break;
			}
		}

		void IsShake()
		{
			//返回的加速计坐标，为一个三轴变量  
			Acceleration = Input.acceleration;
			//获取到向量中的实际大小  
			float mValue = Vector3.Magnitude(Acceleration);

			if (IsLive)
			{
				// A reading of magnitude 3 or more counts as a shake. Shaking makes one continuous
				// shake count as a single hit until the reading falls below the threshold.
				if (mValue >= 3)
				{

					if (Shaking)
						return;
					if (HP > 0)
					{
						HP--;
						Shaking = true;
					}
					TAnim.SwitchActionAnim(PlayItem, PlayItem.name.Split('_')[0] + "_2", false);
					Handheld.Vibrate();
				}
				else
				{
					// This branch runs on every calm frame, saving HP into profile entry InitNum
					// each time. IsLive set to false stops further shake handling, so Crush runs
					// once.
					GameProfile.Profile.Treasures[InitNum].HP = HP;
					GameProfile.SaveProfile();
					Shaking = false;
					if (HP <= 0)
					{
						IsLive = false;
						Crush(TreaItem);
					}
				}
			}
		}

		

		private void Crush(Treasure CItem)
		{
			ItemIco.transform.gameObject.SetActive(false);

			// The instance is looked up by the name it was loaded with. It is kept in the static
			// PrefabItem so wTreasure.OnExit can destroy it.
			TResource.LoadAndInstantiate(_view.transform, trea.Prefab, trea.Prefab);
			PrefabItem = _view.transform.Find(trea.Prefab).gameObject;
			Animator PreAnim = PrefabItem.transform.Find("posui").GetComponent<Animator>();
			TAnim.SetAtorEndEvent(PreAnim, trea.State, onAniEnd, 1, "AnimEnd");
		}

		void onAniEnd()
		{
			//减少该藏品
			Treasures.MinusAndSave(InitNum);
			//增加道具
			Items.AddAndSave(trea.ItemDrop[0], 1);
			//展示道具
			wItemNotice.ShowItem(trea.ItemDrop[0],1);
		}
	}
}
