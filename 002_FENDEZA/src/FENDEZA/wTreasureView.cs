/*
 * Shows one treasure from the profile and lets the player break it, by tapping when its
 * TreasureType is 1 or by shaking the device when it is 0, each hit taking one HP. SetImage copies
 * HP from the static TreaItem and loads the icon and text, and OnUpdate, driven by the presenter,
 * polls the accelerometer. When HP reaches 0, Crush spawns the break prefab and waits for its
 * animation, after which onAniEnd removes the treasure from the profile and grants its first drop
 * item.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace FENDEZA
{
    public class wTreasureView : View
    {
        private Button BtnBag;
        private Button BtnTrea;
        private Text lblDes;
        private Image ItemIco;
        private Animator PlayItem;
        public static Transform WTrea;
        #region 传送变量
        public static int InitNum;
        public static Treasure TreaItem;
        #endregion
        private Vector3 Acceleration;
        private bool Shaking = false;
        private bool IsLive = true;
        private XTreasure trea;
        private int HP;
        private int MaxHP;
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
        /// Needs TreaItem from wTreasure.SetTrea; it re-arms IsLive and shows the icon again so the
        /// view can be reused for another treasure.
        /// </summary>
        public void SetImage()
        {
            ItemIco.transform.gameObject.SetActive(true);
            IsLive = true;
            HP = TreaItem.HP;
            MaxHP = TreaItem.MaxHP;
            trea = GameData.Data.Treasure[TreaItem.ID];
            int id = GameData.Data.Treasure[TreaItem.ID].ID;
            TImage.SetSprite(ItemIco, id.ToString(), "Item", 1f, true);
            lblDes.text = GameData.Data.Treasure[TreaItem.ID].Des;
        }

        private void SetBtnEvent()
        {
            BtnBag.onClick.AddListener(OnBagClick);
            BtnTrea.onClick.AddListener(OnTreaClick);
        }

        /// <summary>
        /// Slides this panel down 2500 units over 0.2 s, and only after that tween finishes slides
        /// the bag panel back to 0 and hides the window, so the slide is seen before the hide.
        /// </summary>
        private void OnBagClick()
        {
            wItems.Resh();
            AudioManager.PlayClickEffect(null);
            WTrea.transform.DOLocalMoveY(-2500, 0.2f).OnComplete(() =>
            {
                wItemsView.transBag.transform.DOLocalMoveY(0, 0.2f);
                WindowsController.HideWin("wTreasure");
            });
        }

        /// <summary>
        /// Tap path for type 1 only; the first HP &lt;= 0 guard stops taps after the treasure
        /// breaks, so Crush runs once.
        /// </summary>
        private void OnTreaClick()
        {
            if (trea.TreasureType != 1)
            {
                return;
            }
            if (HP <= 0)
            {
                return;
            }
            HP -= 1;
            // The animation name is the Animator object's name up to its first underscore plus
            // "_2": an object named Box_1 would play Box_2.
            TAnim.SwitchActionAnim(PlayItem, PlayItem.name.Split('_')[0] + "_2", false);
            AudioManager.PlayClickEffect(null);
            if (HP <= 0)
            {
                Crush(TreaItem);
            }
        }

        public void OnUpdate()
        {
            switch (trea.TreasureType)
            {
                //摇一摇
                case 0:
                    IsShake();
                    break;
            }
        }

        private void IsShake()
        {
            Acceleration = Input.acceleration;
            float magnitude = Vector3.Magnitude(Acceleration);
            if (IsLive)
            {
                // A shake counts when acceleration reaches 3 or more. Shaking lets one continuous
                // shake remove only one HP, until the reading drops below 3 again.
                if (magnitude >= 3)
                {
                    if (Shaking)
                    {
                        return;
                    }
                    if (HP > 0)
                    {
                        HP -= 1;
                        Shaking = true;
                    }
                    TAnim.SwitchActionAnim(PlayItem, PlayItem.name.Split('_')[0] + "_2", false);
                    
                    VibrateTool.Start(150);
                }
                else
                {
                    // While acceleration stays below 3, the current HP is written to the profile
                    // entry at InitNum and saved on every such frame, and clearing Shaking re-arms
                    // the next shake.
                    GameProfile.Profile.Treasures[InitNum].HP = HP;                  
                    GameProfile.SaveProfile();
                    Shaking = false;
                    if (HP <= 0)
                    {
                        // IsLive turns false before Crush, so later frames skip all of IsShake and
                        // Crush runs once.
                        IsLive = false;
                        Crush(TreaItem);
                    }
                }
            }
        }

        /// <summary>
        /// Hides the icon, instantiates trea.Prefab under the view, then finds it by that same name
        /// and hooks onAniEnd to the end of the trea.State animation on its posui animator.
        /// PrefabItem is static so the presenter's OnExit can destroy it.
        /// </summary>
        private void Crush(Treasure CItem)
        {
            ItemIco.transform.gameObject.SetActive(false);
            TResource.LoadAndInstantiate(_view.transform, trea.Prefab, trea.Prefab);
            PrefabItem = _view.transform.Find(trea.Prefab).gameObject;
            Animator ators = PrefabItem.transform.Find("posui").GetComponent<Animator>();
            TAnim.SetAtorEndEvent(ators, trea.State, onAniEnd, 1f, "AnimEnd");
        }

        /// <summary>
        /// Runs when the break animation ends: the treasure at InitNum is removed and saved, then
        /// one of ItemDrop[0] is added and announced; only the first drop entry is granted.
        /// </summary>
        private void onAniEnd()
        {
            Treasures.MinusAndSave(InitNum);
            Items.AddAndSave(trea.ItemDrop[0], 1);
            wItemNotice.ShowItem(trea.ItemDrop[0], 1);
        }
    }

}
