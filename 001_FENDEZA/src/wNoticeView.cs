/*
 * Shows a batch of notices one at a time, each as a message, a grid of items and treasures, or a
 * run of cards. ShowNotice reads the shared static list at NoticeIndex and turns on the one panel
 * that matches the notice type. Each click on the mask first steps through the cards of a card
 * notice, then moves on to the next notice, and after the last one resets both indexes and closes
 * the window. The two item grids get their slots once from the children found at Init.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

namespace FENDEZA
{
    public class wNoticeView : View
    {
        GameObject Go_Message;
        GameObject Go_Item;
        GameObject Go_Card;

        GameObject Grid_Treasure;
        GameObject Grid_Article;
        Image Img_Card;
        Text Txt_Message;
        Button Btn_Mask;

        /// <summary>
        /// Filled by wNotice.AddNotice; ShowNotice needs at least one entry, because it indexes the
        /// list directly.
        /// </summary>
        public static List<Notice> BehaviorNotice = new List<Notice>();
        List<GameObject> Article_Items = new List<GameObject>();
        List<GameObject> Treasure_Items = new List<GameObject>();
        Notice Notice;
        /// <summary>
        /// NoticeIndex and CardIndex go back to the first notice when the window closes, so the next
        /// batch starts at its first entry.
        /// </summary>
        int NoticeIndex = 0;
        /// <summary>
        /// Position inside the current card notice's Card list; it only moves forward in a card
        /// notice.
        /// </summary>
        int CardIndex = 0;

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
            Init();
            SetBtnEvent();
        }

        public void Init()
        {
            // The grid slots are collected once; InitGrid adds to the lists without clearing them
            // first.
            InitGrid();
        }

        private void InitGrid()
        {
            for (int i = 0; i < Grid_Article.transform.childCount; i++)
            {
                Transform child = Grid_Article.transform.GetChild(i);
                Article_Items.Add(child.gameObject);
            }
            for (int i = 0; i < Grid_Treasure.transform.childCount; i++)
            {
                Transform child = Grid_Treasure.transform.GetChild(i);
                Treasure_Items.Add(child.gameObject);
            }
        }

        private void SetBtnEvent()
        {
            Btn_Mask.onClick.AddListener(onMaskClick);
        }

        public void ShowNotice()
        {
            Notice = BehaviorNotice[NoticeIndex];
            // All three panels are turned off first, then only the one matching the type is turned
            // on; a type other than these three leaves every panel off.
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
            // Every slot is cleared first, so slots beyond this notice's lists show empty.
            ResetItems();
            for (int i = 0; i < Notice.Treasures.Count; i++)
            {
                // Treasure i and article i go into slot i of their grids, so each list can be no
                // longer than its grid's child count.
                SetItem(Treasure_Items[i], Notice.Treasures[i]);
            }
            for (int i = 0; i < Notice.Articles.Count; i++)
            {
                SetItem(Article_Items[i], Notice.Articles[i]);
            }
        }

        private void SetItem(GameObject go_item, Item itemData)
        {
            TImage.SetSprite(go_item.transform.Find("Image").GetComponent<Image>(),
                GameData.Data.Item[itemData.ID].IconID.ToString(), "Item");
            go_item.transform.Find("Num").GetComponent<Text>().text = itemData.Count.ToString();
        }

        private void SetItem(GameObject go_item, Treasure itemData)
        {
            TImage.SetSprite(go_item.transform.Find("Image").GetComponent<Image>(),
               GameData.Data.Treasure[itemData.ID].CloseIcon.ToString(), "Item");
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
            item.transform.Find("Num").GetComponent<Text>().text = "";
        }

        private void ShowCard()
        {
            // Shows only the card at CardIndex; clicks on the mask move through the rest.
            TImage.SetSprite(Img_Card, GameData.Data.Card[Notice.Card[CardIndex]].ImgNotice.ToString(), "ImgNotice", 1f, true);
        }

        private void onMaskClick()
        {
            // Example: a batch holding a card notice with two cards and then a message. The first
            // click sets CardIndex to 1, the second moves to the message with CardIndex 0, and the
            // third resets both and closes the window.
            if (Notice.Type == ENoticeType.Card && BehaviorNotice[NoticeIndex].Card.Count - 1 > CardIndex)
            {
                CardIndex++;
                ShowNotice();
            }
            else if (BehaviorNotice.Count - 1 > NoticeIndex)
            {
                NoticeIndex++;
                // Each new notice starts at its first card.
                CardIndex = 0;
                ShowNotice();
            }
            else
            {
                // Both indexes go back to 0, so the next batch starts at its first entry.
                NoticeIndex = 0;
                CardIndex = 0;
                WindowsController.CloseWin("wNotice");
            }
        }
    }
}
