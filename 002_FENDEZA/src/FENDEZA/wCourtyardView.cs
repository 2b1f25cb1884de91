/*
 * Runs the courtyard scene view. Init finds the fixed scene objects and numbers the crop plots.
 * TouchDown then acts on the touched object's name: it plays an action clip, opens the mail
 * window, loads the House scene, hands a plot to Plant.HarvestCrop, checks the NPC or passes the
 * object to MoneyPlus. SetBehavior and SetNpc spawn prefabs chosen by the profile under the view.
 * SetCrop, PlantCrop and HarvestCrop update one plot, found by its 1-based key in landDic, so
 * InitLand must run before them. The first-launch sequence is split into steps: SetFirstOpen
 * registers the end callbacks, PlayFirstAnim starts the clips, and FirstAnimEnd clears the shared
 * static firstOpen flag.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections.Generic;
using DG.Tweening;

namespace FENDEZA
{
    public class wCourtyardView : View
    {
        /// <summary>
        /// Set in Init to the root of the most recently initialized courtyard view, so static code
        /// can reach it without an instance.
        /// </summary>
        public static GameObject wCour;
        //------
        Transform Go_Boat;
        Animator Ani_Boat;
        Transform Go_Swing;
        Animator Ani_Swing;
        Transform Go_LotusLeaf;
        Animator Ani_LotusLeaf;
        /// <summary>
        /// Go_Bathing/Ani_Bathing and Go_Watering/Ani_Watering are not looked up in Init. They stay
        /// null until SetBehavior loads the matching behavior prefab.
        /// </summary>
        Transform Go_Bathing;
        Animator Ani_Bathing;
        Transform Go_Watering;
        Animator Ani_Watering;
        Transform Go_Jump;
        Animator Ani_Jump;
        bool npcCanTouch;
        Animator Ani_Touch;
        string animationName = string.Empty;
        Transform Go_First;
        
        /// <summary>
        /// Maps plot numbers "1", "2", … to plot objects, in the child order of Go_CropLand;
        /// InitLand fills it.
        /// </summary>
        Dictionary<string, GameObject> landDic = new Dictionary<string, GameObject>();
        Transform Go_CropLand;
        public override void Init(GameObject view)
        {
            base.Init(view);

            wCour = _view;
            // Find with a plain name searches only direct children, so each of these objects must
            // sit directly under the view root.
            Go_Boat = _view.transform.Find("Go_Boat");
            Ani_Boat = Go_Boat.GetComponent<Animator>();
            Go_Swing = _view.transform.Find("Go_Swing");
            Ani_Swing= Go_Swing.GetComponent<Animator>();
            Go_LotusLeaf= _view.transform.Find("Go_LotusLeaf");
            Ani_LotusLeaf = Go_LotusLeaf.GetComponent<Animator>();
            Go_Jump= _view.transform.Find("Go_Jump");
            Ani_Jump = Go_Jump.GetComponent<Animator>();
            Go_First= _view.transform.Find("Go_First");
            Go_CropLand = _view.transform.Find("Go_CropLand");
            InitCourtyard();
        }
        /// <summary>
        /// 普通初始化
        /// </summary>
        void InitCourtyard()
        {
            InitLand();
        }

        /// <summary>
        /// 初始化土地
        /// </summary>
        void InitLand()
        {
            // Keys start at 1, not 0, so the first child becomes "1". SetCrop and the "Crop" touch
            // case use the same 1-based numbering.
            int i = 1;
            // Clearing first means InitLand can run again without Add throwing on keys that
            // already exist.
            landDic.Clear();
            foreach (Transform trans in Go_CropLand.transform)
            {
                landDic.Add(i.ToString(), trans.gameObject);
                i++;
            }
        }
        /// <summary>
        /// 按下屏幕
        /// </summary>
        /// <param name="Go"></param>
        public void TouchDown(GameObject Go)
        {
            // The switch matches on the GameObject name, so a renamed scene object no longer
            // receives its touch handling.
            switch (Go.name)
            {
                case "Go_Boat":
                    // The clip name comes from the animator's object name: "Go_Boat" splits into
                    // "Go" and "Boat", which gives "Boat_Action". The sound plays only when the
                    // switch returns true, but the mail window opens on every touch.
                    if (TAnim.SwitchActionAnim(Ani_Boat, Ani_Boat.name.Split('_')[1] + "_Action", false))
                        AudioManager.PlayOneShotEffect("Boat");
                    WindowsController.ShowWin("wMails");
                    break;
                case "Go_Swing":
                    TAnim.SwitchActionAnim(Ani_Swing, Ani_Swing.name.Split('_')[1] + "_Action", false);
                    break;
                case "Go_LotusLeaf":
                    TAnim.SwitchActionAnim(Ani_LotusLeaf, Ani_LotusLeaf.name.Split('_')[1] + "_Action", false);
                    break;
                case "Go_Bathing":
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
                    // GetSiblingIndex is 0-based, and adding 1 gives the 1-based plot number used
                    // as the landDic key. For example, the third child becomes plot 3.
                    Plant.HarvestCrop(Go.transform.GetSiblingIndex() + 1);
                    break;
                // SetNpc names its spawned NPC "Go_Npc", which is what sends its touches here.
                case "Go_Npc":
                    TouchNpc(Go);
                    break;
                case "Go_Npc1":
                    TouchNpc(Go);
                    break;
                case "FX_shuizhu":
                    AudioManager.PlayClickEffect();
                    MoneyPlus.HaveMoney(Go);
                    break;
            }
        }
        /// <summary>
        /// 抬起
        /// </summary>
        /// <param name="Go"></param>
        public void TouchUp(GameObject Go)
        {
            switch (Go.name)
            {
                
            }
        }
        /// <summary>
        /// 前往种地
        /// </summary>
        void Gate()
        {
            // The view is marked Busy before the scene load starts, and Gate itself does not set
            // it back.
            WinState = WindowsState.Busy;
            AudioManager.PlayOneShotEffect("OpenDoor");
            ScenesManager.LoadingScene("House", false);
        }


        /// <summary>
        /// 加载一人专属玩具Prefab
        /// </summary>
        public void SetBehavior()
        {
            // The behavior row is read from GameData.Data.Behavior by enum value before the
            // None/Trip check. The table therefore needs a row for those values as well.
            EBehavior type = GameProfile.Profile.Behavior;
            XBehavior behavior = GameData.Data.Behavior[(int)type];

            if(type==EBehavior.None|| type == EBehavior.Trip)
                return;

            // The prefab is spawned only when the current scene is the one the behavior belongs
            // to.
            if (behavior.Scene != ScenesManager.NowScene)
                return;

            Transform ToyTrans = _view.transform.Find(behavior.Path);
            // The instance is named behavior.GoName so the Find calls below can locate it under
            // the view root.
            GameObject Go = TResource.LoadAndInstantiate(ToyTrans, behavior.PrefabName, behavior.GoName);
            // Only Bathing and Watering keep references for touch handling; other behaviors are
            // spawned without any.
            switch (type)
            {
                case EBehavior.Bathing:
                    Go_Bathing = _view.transform.Find(behavior.GoName);
                    Ani_Bathing = Go_Bathing.GetComponent<Animator>();
                    break;
                case EBehavior.Watering:
                    Go_Watering = _view.transform.Find(behavior.GoName);
                    Ani_Watering = Go_Watering.GetComponent<Animator>();
                    break;
            }
        }

        /// <summary>
        /// 加载NPC
        /// </summary>
        /// 
        public void SetNpc()
        {
            ENpc type = GameProfile.Profile.NPC;

            // The same gating as SetBehavior applies: nothing is spawned for ENpc.None, or when
            // the NPC's scene is not the current one.
            if (type == ENpc.None)
                return;

            if (GameData.Data.Npc[(int)type].Scene != ScenesManager.NowScene)
                return;

            // Naming the instance "Go_Npc" is what lets TouchDown pass touches on it to TouchNpc.
            GameObject Go = TResource.LoadAndInstantiate(_view.transform, GameData.Data.Npc[(int)type].PrefabName, "Go_Npc");
        }


        public void TouchNpc(GameObject npc)
        {
            // Once NpcGift is set in the profile, touches on the NPC do nothing.
            if (GameProfile.Profile.NpcGift)
                return;

            // The gift is requested only while the NPC's animator is in its "<Name>_Idle" state.
            // For example, an NPC named X must be in "X_Idle"; touches during any other state are
            // ignored.
            if (TAnim.IsState(npc.GetComponent<Animator>(),  GameData.Data.Npc[(int)GameProfile.Profile.NPC].Name + "_Idle"))
            {
                Partner.GetNpcGift();
                Debug.Log("TouchNpc!!!");
            }
        }


        #region 第一次打开游戏如果当前窗口打开
        
        /// <summary>
        /// It is static so that wCrop.OnShow can read it. It stays true until FirstAnimEnd clears
        /// it.
        /// </summary>
        public static bool firstOpen = true;
        /// <summary>
        /// Starts the opening clips on the main camera and on Go_First, then passes the call on to
        /// wMenu and wCrop. SetFirstOpen must run before this so the end callbacks are already
        /// registered.
        /// </summary>
        public void PlayFirstAnim()
        {
            WinState = WindowsState.Busy;
            AudioManager.PlayFirstMusic();

            Camera.main.GetComponent<Animation>().Play();
            Go_First.GetComponent<Animation>().Play();
            wMenu.PlayFirstAnim();
            wCrop.PlayFirstAnim();
        }


        public  void SetFirstOpen()
        
        {
            // The camera and Go_First are both placed at y = 26.39, with x and z unchanged, so
            // both clips start from the same height.
            Camera.main.transform.localPosition = new Vector3(Camera.main.transform.localPosition.x, 26.39f, Camera.main.transform.localPosition.z);
            Go_First.localPosition = new Vector3(Go_First.localPosition.x, 26.39f, Go_First.localPosition.z);
            // Go_First stays active until FirstAnimEnd hides it. Its "Go_First" case in TouchDown
            // is what starts PlayFirstAnim.
            Go_First.gameObject.SetActive(true);
            // An end callback is registered for each of the two clips, and each uses its own
            // clip's length.
            TAnim.SetAnimEndEvent(Go_First.GetComponent<Animation>(), FirstAnimEnd, Go_First.GetComponent<Animation>().clip.length, "AnimEnd");
            TAnim.SetAnimEndEvent(Camera.main.GetComponent<Animation>(), CameraAnimEnd, Camera.main.GetComponent<Animation>().clip.length, "AnimEnd");
        }

        void FirstAnimEnd()
        {
            Go_First.gameObject.SetActive(false);
            // Once firstOpen is cleared, later calls to wCrop.OnShow skip SetFirstOpen, so the
            // opening runs only once per process.
            firstOpen = false;
            QMonoSingleton<GameController>.I.isCanRefresh = true;
            WinState = WindowsState.Show;
            wNotice.ShowNotice();
        }

        void CameraAnimEnd()
        {
            // The background music starts only when the camera clip ends, after the PlayFirstMusic
            // call made in PlayFirstAnim.
            AudioManager.PlayBGM();
        }

        #endregion

        #region 种地

        public void SetCrop(int landIndex)
        {
            // landIndex is the 1-based plot number; an index that is not in landDic throws
            // KeyNotFoundException.
            GameObject land = landDic[landIndex.ToString()];
            SpriteRenderer image = land.transform.Find("Image").GetComponent<SpriteRenderer>();
            GameObject seed = land.transform.Find("Seed").gameObject;
            BoxCollider BC = land.GetComponent<BoxCollider>();

            // The seed is hidden on every refresh, so a planted seed shows only between PlantCrop
            // and the next SetCrop.
            seed.SetActive(false);
            if (!GameProfile.Profile.Crop.ContainsKey(landIndex.ToString()))
            {
                // For an empty plot the image is made transparent and hidden, and the collider is
                // disabled, so the plot ignores touches.
                image.color = new Color(1, 1, 1, 0);
                image.gameObject.SetActive(false);
                BC.enabled = false;
                return;
            }

            Crop crop = GameProfile.Profile.Crop[landIndex.ToString()];
            if (Plant.isMature(crop))
            {
                // A fresh "Mature" instance replaces the plot's old one on every call while the crop
                // is mature.
                Transform oldMature = land.transform.Find("Mature");
                if (oldMature != null)
                {
                    TResource.Destory(oldMature.gameObject);
                }
                GameObject mature = TResource.LoadAndInstantiate(land.transform, "Mature", "Mature");
                image.gameObject.SetActive(false);
                // Only a mature crop leaves the plot's collider enabled, which is what lets the
                // plot receive touches.
                BC.enabled = true;
                // The children of "Mature" are shown from the end. As index counts 3, 2, 1, child
                // k (0-based) is shown when times >= 3 - k. For times = 2 the first child is
                // hidden and the second and third are shown.
                int times = crop.times;
                int index = 3;
                foreach (Transform trans in mature.transform)
                {
                    if (times >= index) {
                        trans.gameObject.SetActive(true);
                    }
                    else
                    {
                        trans.gameObject.SetActive(false);
                    }
                    index--;
                }
            }
            else
            {
                image.gameObject.SetActive(true);
                BC.enabled = false;
                // For a growing crop, the sprite name is the text of Plant.GetCropState(crop),
                // looked up with "a_crop.ab".
                TImage.SetSprite(image, Plant.GetCropState(crop).ToString(), "a_crop.ab");
            }
        }
        public void PlantCrop(int landIndex)
        {
            GameObject land = landDic[landIndex.ToString()];
            SpriteRenderer image = land.transform.Find("Image").GetComponent<SpriteRenderer>();
            GameObject seed = land.transform.Find("Seed").gameObject;
            BoxCollider BC = land.GetComponent<BoxCollider>();

            image.gameObject.SetActive(false);
            
            seed.gameObject.SetActive(true);
            
            // The collider stays off so the new seed cannot be touched until SetCrop finds the
            // crop mature.
            BC.enabled = false;
            VibrateTool.Start(100);
        }
        public void HarvestCrop(int landIndex)
        {
            GameObject land = landDic[landIndex.ToString()];
            // This needs a "Mature" child, which SetCrop creates only for a mature crop.
            GameObject mature = land.transform.Find("Mature").gameObject;
            BoxCollider BC = land.GetComponent<BoxCollider>();
            List<GameObject> cropList = new List<GameObject>();
            Debug.Log("收获");
            AudioManager.PlayClickEffect();



            
            mature.gameObject.SetActive(true);
           



            foreach (Transform item in mature.transform)
            {
                cropList.Add(item.gameObject);
            }
            Crop crop = GameProfile.Profile.Crop[landIndex.ToString()];

            // The harvested child is the first one SetCrop still shows. times = 3 gives index 0
            // and "Crop1_Action"; times = 1 gives index 2 and "Crop3_Action".
            int index = 3 - crop.times;

            string animName = "Crop" + (index + 1).ToString();
            // Only the last harvest (times == 1) registers an end callback, which hands the plot
            // back to Plant.SetCrop through HarvestEnd. Earlier harvests only play the clip.
            if (crop.times == 1)
            {
                TAnim.SwitchActionAnim(cropList[index].GetComponent<Animator>(), false, animName + "_Action", animName + "_Action", () => { 
                    HarvestEnd(landIndex); }, 1, "AnimEnd");
            }
            else
            {
                TAnim.SwitchActionAnim(cropList[index].GetComponent<Animator>(), animName + "_Action", false);
            }
            
        }

        void HarvestEnd(int landIndex)
        {
            Plant.SetCrop(landIndex);
        }

        #endregion


    }
}
