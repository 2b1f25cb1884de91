/*
 * Drives the courtyard scene's view: it caches the animated props and the crop plots under the
 * view root, then reacts to objects that a presenter hands it by name through TouchDown. Crop
 * plots are kept in landDic under keys "1", "2", … in child order, and SetCrop, PlantCrop and
 * HarvestCrop redraw a plot from the saved GameProfile.Profile.Crop entry with the same index; the
 * harvest of the last fruit calls back into Plant. SetBehavior and SetNpc spawn the profile's
 * current behavior prefab or NPC only when its configured scene is the current one. The intro runs
 * in two steps: SetFirstOpen positions the camera and intro object and registers end callbacks,
 * then PlayFirstAnim, triggered by touching Go_First, plays them together with the menu and crop
 * windows, and FirstAnimEnd clears the shared static firstOpen flag and hands control back.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;
using DG.Tweening;

namespace FENDEZA
{
    public class wCourtyardView : View
    {
        /// <summary>
        /// Root object of this view, exposed statically and assigned in Init.
        /// </summary>
        public static GameObject wCour;

        /// <summary>
        /// Crop plot objects keyed by their 1-based position under Go_CropLand as a string;
        /// SetCrop, PlantCrop and HarvestCrop look plots up here, so a land index with no plot
        /// throws KeyNotFoundException.
        /// </summary>
        private Dictionary<string, GameObject> landDic = new Dictionary<string, GameObject>();

        private bool npcCanTouch = false;

        private Transform Go_Boat;
        private Animator Ani_Boat;
        private Transform Go_Swing;
        private Animator Ani_Swing;
        private Transform Go_LotusLeaf;
        private Animator Ani_LotusLeaf;
        /// <summary>
        /// The bathing and watering props are not found in Init; these fields are filled only by
        /// SetBehavior once the matching behavior prefab is instantiated.
        /// </summary>
        private Transform Go_Bathing;
        private Animator Ani_Bathing;

        private Transform Go_Watering;
        private Animator Ani_Watering;

        private Transform Go_Jump;
        private Animator Ani_Jump;

        private Transform Go_First;
        private Transform Go_CropLand;

        private Animator Ani_Touch = null;
        private string animationName = "";

        /// <summary>
        /// Static so wCrop.OnShow can check it; it stays true until FirstAnimEnd runs, and while
        /// true the crop window prepares its intro on show.
        /// </summary>
        public static bool firstOpen = true;

        public override void Init(GameObject view)
        {
            base.Init(view);

            wCour = _view;
            // Each prop is found by child name and must carry an Animator; TouchDown derives the
            // clip name from the same object name.
            Go_Boat = _view.transform.Find("Go_Boat");
            Ani_Boat = Go_Boat.GetComponent<Animator>();

            Go_Swing = _view.transform.Find("Go_Swing");
            Ani_Swing = Go_Swing.GetComponent<Animator>();

            Go_LotusLeaf = _view.transform.Find("Go_LotusLeaf");
            Ani_LotusLeaf = Go_LotusLeaf.GetComponent<Animator>();

            Go_Jump = _view.transform.Find("Go_Jump");
            Ani_Jump = Go_Jump.GetComponent<Animator>();

            Go_First = _view.transform.Find("Go_First");
            Go_CropLand = _view.transform.Find("Go_CropLand");

            InitCourtyard();
        }

        private void InitCourtyard()
        {
            InitLand();
        }

        private void InitLand()
        {
            // Keys start at 1 so they match the land indices used by Plant and by the Crop case in
            // TouchDown (sibling index + 1).
            int index=1;
            // Clearing first lets the map be rebuilt without Dictionary.Add throwing on a key that
            // already exists.
            landDic.Clear();
            foreach(Transform land in Go_CropLand.transform)
            {
                landDic.Add(index.ToString(), land.gameObject);
                index++;
            }
        }

        #region --触碰--
        public void TouchDown(GameObject Go)
        {
            // Dispatch is by the touched object's name, so renaming a scene object drops its touch
            // behavior; names not listed are ignored.
            switch (Go.name)
            {
                case "Go_Boat":
                    // The state name comes from the Animator's object name: "Go_Boat" splits to
                    // "Boat", giving "Boat_Action". The boat sound plays only when
                    // SwitchActionAnim returns true, but the mail window opens either way.
                    if (TAnim.SwitchActionAnim(Ani_Boat, Ani_Boat.name.Split('_')[1] + "_Action", false))
                    {
                        AudioManager.PlayOneShotEffect("Boat");
                    }
                    WindowsController.ShowWin("wMails");
                    break;
                case "Go_Swing":
                    TAnim.SwitchActionAnim(Ani_Swing, Ani_Swing.name.Split('_')[1] + "_Action", false);
                    break;
                case "Go_LotusLeaf":
                    TAnim.SwitchActionAnim(Ani_LotusLeaf, Ani_LotusLeaf.name.Split('_')[1] + "_Action", false);
                    break;
                case "Go_Bathing":
                    // Ani_Bathing and Ani_Watering are set only by SetBehavior, so these two cases
                    // rely on that behavior having been placed in the current scene.
                    TAnim.SwitchActionAnim(Ani_Bathing, Ani_Bathing.name.Split('_')[1] + "_Action", false);
                    break;
                case "Go_Watering":
                    TAnim.SwitchActionAnim(Ani_Watering, Ani_Watering.name.Split('_')[1] + "_Action", false);
                    break;
                case "Go_Jump":
                    TAnim.SwitchActionAnim(Ani_Jump, Ani_Jump.name.Split('_')[1] + "_Action", false);
                    break;
                case "Go_Gate":
                    Gate();
                    break;

                case "Go_First":
                    PlayFirstAnim();
                    break;
                case "Crop":
                    // Plots are numbered from 1 while sibling indices start at 0: the third plot
                    // (sibling 2) harvests land 3.
                    Plant.HarvestCrop(Go.transform.GetSiblingIndex() + 1);
                    break;
                case "Go_Npc":
                    // Both NPC object names route to the same gift check.
                    TouchNpc(Go);
                    break;
                case "Go_Npc1":
                    TouchNpc(Go);
                    break;
                case "FX_shuizhu":
                    AudioManager.PlayClickEffect();
                    // After the click sound the touched object itself is passed to
                    // MoneyPlus.HaveMoney.
                    MoneyPlus.HaveMoney(Go);
                    break;
            }
        }

        public void TouchUp(GameObject Go)
        {
            string name = Go.name;
        }
        /// <summary>
        /// 大门
        /// </summary>
        private void Gate()
        {
            // Marking the window Busy before loading the House scene lets input handlers that
            // check WinState, as wHouse.OnUpdate does, skip clicks during the transition.
            WinState = WindowsState.Busy;
            AudioManager.PlayOneShotEffect("OpenDoor");
            ScenesManager.LoadingScene("House");
        }
        #endregion

        #region --行为--

        /// <summary>
        /// 进场景时显示该显示的行为
        /// </summary>
        public void SetBehavior()
        {
            EBehavior type = GameProfile.Profile.Behavior;

            // Behavior config is indexed by the enum's integer value, and this lookup runs before
            // the None/Trip check, so the table needs entries for those values too.
            XBehavior behavior = GameData.Data.Behavior[ (int)type];
            // None and Trip place nothing in the scene.
            if (type == EBehavior.None || type==EBehavior.Trip)
            {
                return;
            }
            if (behavior.Scene != ScenesManager.NowScene)
                return;

            // The prefab is created under the child named by behavior.Path and named
            // behavior.GoName, the name the switch below looks up.
            Transform prefabPath = _view.transform.Find(behavior.Path);
            GameObject behaviorPrefab = TResource.LoadAndInstantiate(prefabPath, behavior.PrefabName, behavior.GoName);

            // Only bathing and watering have touch animations, so only they are cached for
            // TouchDown.
            switch (type)
            {
                case EBehavior.Bathing:
                    Go_Bathing= _view.transform.Find(behavior.GoName);
                    Ani_Bathing = Go_Bathing.GetComponent<Animator>();
                    break;
                case EBehavior.Watering:
                    Go_Watering = _view.transform.Find(behavior.GoName);
                    Ani_Watering = Go_Watering.GetComponent<Animator>();
                    break;
                default:
                    break;
            }
        }
        #endregion

        #region --Npc--
        public void SetNpc()
        {
            ENpc type = GameProfile.Profile.NPC;
            if (type == ENpc.None)
                return;
            // The NPC is spawned only when its configured scene is the active one; the instance is
            // named "Go_Npc" so TouchDown routes touches to TouchNpc.
            if (GameData.Data.Npc[(int)type].Scene != ScenesManager.NowScene)
                return;


            GameObject Go_Npc = TResource.LoadAndInstantiate(_view.transform, GameData.Data.Npc[(int)type].PrefabName, "Go_Npc");
        }

        public void TouchNpc(GameObject npc)
        {
            // Once the gift flag is set, further touches do nothing.
            if (GameProfile.Profile.NpcGift)
                return;
            // The gift is granted only while the NPC's Animator is in its "<Name>_Idle" state,
            // with the name read from the NPC table for the profile's current NPC.
            if (TAnim.IsState(npc.GetComponent<Animator>(), GameData.Data.Npc[(int)GameProfile.Profile.NPC].Name + "_Idle"))
            {
                Partner.GetNpcGift();
                Debug.Log("TouchNpc!!!");
            }
        }

        #endregion

        #region --第一次动画--
        public void SetFirstOpen()
        {
            // Camera and intro object are both moved to local y 26.39 before their clips play; x
            // and z are kept.
            Camera.main.transform.localPosition = new Vector3(Camera.main.transform.localPosition.x,
                26.39f, Camera.main.transform.localPosition.z);

            Go_First.localPosition = new Vector3(Go_First.localPosition.x,
            26.39f, Go_First.localPosition.z);
            Go_First.gameObject.SetActive(true);

            // End callbacks are registered with each clip's own length, so FirstAnimEnd and
            // CameraAnimEnd can fire at different times; this setup must run before PlayFirstAnim
            // for them to be registered.
            TAnim.SetAnimEndEvent(Go_First.GetComponent<Animation>(), FirstAnimEnd, Go_First.GetComponent<Animation>().clip.length,"AnimEnd");
            TAnim.SetAnimEndEvent(Camera.main.GetComponent<Animation>(), CameraAnimEnd, Camera.main.GetComponent<Animation>().clip.length, "AnimEnd");
        }

        public void PlayFirstAnim()
        {
            // Busy holds the window while the intro plays; FirstAnimEnd sets it back to Show.
            WinState = WindowsState.Busy;

            AudioManager.PlayFirstMusic();

            Camera.main.GetComponent<Animation>().Play();
            Go_First.GetComponent<Animation>().Play();
            // The menu and crop windows start their intro clips in the same call.
            wMenu.PlayFirstAnim();
            wCrop.PlayFirstAnim();
        }
        #endregion


        #region --作物种植--
        /// <summary>
        /// 根据 存储信息 生成作物
        /// 在openWindow时或者save生成
        /// </summary>
        /// <param name="landIndex">土地索引</param>
        public void SetCrop(int landIndex)
        {
            // The seed is hidden on every call; the plot then shows nothing (no saved crop), the
            // mature fruit set (ripe), or a growth-stage sprite.
            GameObject Go_Land = landDic[landIndex.ToString()];

            SpriteRenderer cropRenderer = Go_Land.transform.Find("Image").GetComponent<SpriteRenderer>();
            GameObject seedGo = Go_Land.transform.Find("Seed").gameObject;
            BoxCollider cropCollider = Go_Land.GetComponent<BoxCollider>();

            seedGo.SetActive(false);
            if (!GameProfile.Profile.Crop.ContainsKey(landIndex.ToString()))
            {
                // Empty plot: sprite made transparent and hidden, collider off so the plot takes
                // no touches.
                cropRenderer.color = new Color(1, 1, 1, 0);
                cropRenderer.gameObject.SetActive(false);
                cropCollider.enabled = false;
                return;
            }
            else
            {
                Crop crop = GameProfile.Profile.Crop[landIndex.ToString()];
                if (Plant.isMature(crop))
                {
                    // A new "Mature" object replaces the plot's old one on each call; the collider
                    // is turned on only for ripe crops so they can be harvested.
                    Transform oldMature = Go_Land.transform.Find("Mature");
                    if (oldMature != null)
                    {
                        TResource.Destory(oldMature.gameObject);
                    }
                    GameObject matureCrop = TResource.LoadAndInstantiate(Go_Land.transform, "Mature", "Mature");
                    cropRenderer.gameObject.SetActive(false);
                    cropCollider.enabled = true;
                    int time = crop.times;
                    int count = 3;
                    // Children are shown from the end: count runs 3, 2, 1, so with times = 2 the
                    // first child is hidden and the other two shown; for three children the number
                    // visible equals times.
                    foreach(Transform child in matureCrop.transform)
                    {
                        if (time >= count)
                        {
                            child.gameObject.SetActive(true);
                        }
                        else
                        {
                            child.gameObject.SetActive(false);
                        }
                        count--;
                    }
                }
                else
                {
                    cropRenderer.gameObject.SetActive(true);
                    cropCollider.enabled = false;
                    // The sprite name is the growth state from Plant.GetCropState, loaded from
                    // "a_crop.ab"; the collider stays off until the crop is mature.
                    TImage.SetSprite(cropRenderer, Plant.GetCropState(crop).ToString(), "a_crop.ab");
                }
            }
        }

        /// <summary>
        /// 种植作物
        /// 须在存储作物 后调用
        /// </summary>
        /// <param name="landIndex"></param>
        public void PlantCrop(int landIndex)
        {
            GameObject Go_Land = landDic[landIndex.ToString()];

            SpriteRenderer cropRenderer = Go_Land.transform.Find("Image").GetComponent<SpriteRenderer>();
            GameObject seedGo = Go_Land.transform.Find("Seed").gameObject;
            BoxCollider cropCollider = Go_Land.GetComponent<BoxCollider>();

            // Right after planting only the seed shows and the plot takes no touches; a later
            // SetCrop replaces this with the growth sprite or fruit.
            cropRenderer.gameObject.SetActive(false);
            seedGo.gameObject.SetActive(true);
            cropCollider.enabled = false;
        }
        /// <summary>
        /// 收获作物
        /// 须在PlayerPrefs清除crop信息(Plant.HarvestCrop)
        /// </summary>

        public void HarvestCrop(int landIndex)
        {
            GameObject Go_Land = landDic[landIndex.ToString()];
            // Expects both the "Mature" object that SetCrop created and the plot's saved crop
            // entry to exist.
            GameObject matureCrop = Go_Land.transform.Find("Mature").gameObject;
            BoxCollider cropCollider = Go_Land.GetComponent<BoxCollider>();

            List<GameObject> animCrops = new List<GameObject>();
            Debug.Log("收获");
            AudioManager.PlayClickEffect();
            matureCrop.gameObject.SetActive(true);

            foreach(Transform child in matureCrop.transform)
            {
                animCrops.Add(child.gameObject);
            }

           Crop crop = GameProfile.Profile.Crop[landIndex.ToString()];
            // Picks the first still-visible fruit: times 3 gives child 0 ("Crop1"), times 2 child
            // 1, times 1 child 2 ("Crop3"), matching the children SetCrop left visible.
            int index = 3 - crop.times;
            string cropName = "Crop" + (index + 1).ToString();
            // Only the last fruit waits for its animation end to call HarvestEnd, which redraws
            // the plot through Plant.SetCrop; earlier picks just play the action clip.
            if (crop.times == 1)
            {
                TAnim.SwitchActionAnim(animCrops[index].GetComponent<Animator>(), false, cropName + "_Action", cropName + "_Action",()=> {
                    HarvestEnd(landIndex);
                },1.0f,"AnimEnd");
            }
            else               
            {
                TAnim.SwitchActionAnim(animCrops[index].GetComponent<Animator>(), cropName + "_Action", false);
            }



        }

        private void HarvestEnd(int landIndex)
        {
            Plant.SetCrop(landIndex);
        }


        #endregion

        #region --其他--
        private void FirstAnimEnd()
        {

            // Ends the intro: hides the intro object, clears firstOpen, lets GameController
            // refresh again, reopens the window to input and shows the notice.
            Go_First.gameObject.SetActive(false);

            firstOpen = false;

            QMonoSingleton<GameController>.I.isCanRefresh = true;

            WinState = WindowsState.Show;

            wNotice.ShowNotice();
        }

        private void CameraAnimEnd()
        {
            // Background music starts only once the camera clip ends.
            AudioManager.PlayBGM();
        }
        #endregion


    }

}
