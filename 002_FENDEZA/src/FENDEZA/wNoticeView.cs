/*
 * Shows a batch of notices one at a time, each as message text, a grid of treasures and articles,
 * or a series of card images. Init collects the existing grid slots once. ShowNotice takes the
 * notice at NoticeIndex from the static BehaviorNotice list, turns on only the panel for its type
 * and fills it. Each mask click first steps through the remaining cards of a card notice using
 * CardIndex, then moves to the next notice; after the last one it resets both indexes and closes
 * the window.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
namespace FENDEZA
{
	public class wNoticeView : View
	{
		private GameObject Go_Message;
		private GameObject Go_Item;
		private GameObject Go_Card;
		private GameObject Grid_Treasure;
		private GameObject Grid_Article;

		private Image Img_Card;
		private Text Txt_Message;
		private Button Btn_Mask;



		/// <summary>
		/// Slots taken from the grid's children in sibling order; ShowItems fills them by index,
		/// one slot per entry.
		/// </summary>
		private List<GameObject> Article_Items = new List<GameObject>();
		private List<GameObject> Treasure_Items = new List<GameObject>();

		/// <summary>
		/// Static so wNotice.AddNotice can fill it before the window opens; ShowNotice reads the
		/// entry at NoticeIndex.
		/// </summary>
		public static List<Notice> BehaviorNotice = new List<Notice>();

		private Notice Notice;
		/// <summary>
		/// NoticeIndex and CardIndex go back to the first notice when the window closes, so the next
		/// batch starts at its first entry.
		/// </summary>
		private int NoticeIndex = 0;
		private int CardIndex = 0;

		public wNoticeView()
		{

		}

		#region Override
		public override void Init(GameObject view)
		{
			base.Init(view);

			Go_Message = _view.transform.Find("Message").gameObject;
			Go_Item = _view.transform.Find("Item").gameObject;
			Go_Card = _view.transform.Find("Card").gameObject;
			Grid_Treasure = Go_Item.transform.Find("Treasure/Grid_Treasure").gameObject;
			Grid_Article = Go_Item.transform.Find("Article/Grid_Article").gameObject;
			Img_Card = Go_Card.transform.Find("Image").GetComponent<Image>();
			Txt_Message = Go_Message.transform.Find("Txt_Message").GetComponent<Text>();
			Btn_Mask = _view.transform.Find("Btn_Mask").GetComponent<Button>();
			// Calls this class's parameterless Init, which collects the grid slots before any
			// notice is shown.
			Init();
			SetBtnEvent();
		}

		#endregion

		public void Init()
		{
			InitGrid();
		}

		private void InitGrid()
		{
			for (int i = 0; i < Grid_Article.transform.childCount; i++)
			{
				Transform article = Grid_Article.transform.GetChild(i);
				Article_Items.Add(article.gameObject);
			}

			for (int i = 0; i < Grid_Treasure.transform.childCount; i++)
			{
				Transform treasure = Grid_Treasure.transform.GetChild(i);
				Treasure_Items.Add(treasure.gameObject);
			}
		}

		private void SetBtnEvent()
		{
			Btn_Mask.onClick.AddListener(onMaskClick);
		}

		public void ShowNotice()
		{
			Notice = BehaviorNotice[NoticeIndex];
			// All three panels are turned off first, and the next lines turn on only the one whose
			// type matches.
			Go_Message.SetActive(false);
			Go_Item.SetActive(false);
			Go_Card.SetActive(false);

			Go_Message.SetActive(Notice.Type == ENoticeType.Message);
			Go_Item.SetActive(Notice.Type == ENoticeType.Item);
			Go_Card.SetActive(Notice.Type == ENoticeType.Card);

			switch (Notice.Type)
			{
				case ENoticeType.Message:
					ShowMessage();
					break;
				case ENoticeType.Item:
					ShowItems();
					break;
				case ENoticeType.Card:
					ShowCard();
					break;
			}

		}


		private void ShowMessage()
		{
			Txt_Message.text = Notice.Message;
		}

		private void ShowItems()
		{
			// Clearing every slot first keeps icons from an earlier item notice out of slots that
			// this notice leaves unused.
			ResetItems();
			for (int i = 0; i < Notice.Treasures.Count; i++)
			{
				SetItem(Treasure_Items[i], Notice.Treasures[i]);
			}
			for (int i = 0; i < Notice.Articles.Count; i++)
			{
				SetItem(Article_Items[i], Notice.Articles[i]);
			}
		}

		private void SetItem(GameObject go_item, Item itemData)
		{
			TImage.SetSprite(go_item.transform.Find("Image").GetComponent<Image>(), GameData.Data.Item[itemData.ID].IconID.ToString(), "Item", 1, false);
			go_item.transform.Find("Num").GetComponent<Text>().text = itemData.Count.ToString();
		}
		private void SetItem(GameObject go_item, Treasure itemData)
		{
			// Treasures use the treasure table's CloseIcon and always show a count of 1.
			TImage.SetSprite(go_item.transform.Find("Image").GetComponent<Image>(), GameData.Data.Treasure[itemData.ID].CloseIcon.ToString(), "Item", 1, false);
			go_item.transform.Find("Num").GetComponent<Text>().text = "1";
		}
		private void ResetItems()
		{
			for (int i = 0; i < Article_Items.Count; i++)
			{
				ResetItem(Article_Items[i]);
			}
			for (int i = 0; i < Treasure_Items.Count; i++)
			{
				ResetItem(Treasure_Items[i]);
			}
		}
		private void ResetItem(GameObject item)
		{
			TImage.ResetSprite(item.transform.Find("Image").GetComponent<Image>());
			item.transform.Find("Num").GetComponent<Text>().text = string.Empty;
		}

		private void ShowCard()
		{
			// Shows only the card at CardIndex; onMaskClick steps through the rest.
			TImage.SetSprite(Img_Card, GameData.Data.Card[Notice.Card[CardIndex]].ImgNotice.ToString(), "ImgNotice", 1, true);
		}



		private void onMaskClick()
		{
			// True when the current notice is a card notice with a card after CardIndex; e.g. with
			// 3 cards and CardIndex 1, 3 - 1 > 1 holds, so the next click shows card 2.
			bool hasMoreCards = Notice.Type == ENoticeType.Card && BehaviorNotice[NoticeIndex].Card.Count - 1 > CardIndex;
			// Closes only on the last notice with no cards left; e.g. with 2 notices, NoticeIndex
			// 1 meets 2 - 1 <= 1.
			if (BehaviorNotice.Count - 1 <= NoticeIndex && !hasMoreCards)
			{
				NoticeIndex = 0;
				CardIndex = 0;
				WindowsController.CloseWin("wNotice");
			}
			else
			{
				if (hasMoreCards)
				{
					CardIndex++;
				}
				else
				{
					NoticeIndex++;
					// A new notice starts at its first card.
					CardIndex = 0;

				}
				ShowNotice();
			}

		}

	}
}
