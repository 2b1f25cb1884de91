/*
 * Drives the interactive house scene. Init caches the fixed props' objects and animators from the
 * view hierarchy. Each touch is routed by the touched object's name to a handler that plays an
 * animation, toggles a sprite, plays a sound or opens a window. Behavior props are created by
 * InitBehavior from the Behavior table and must then be bound by SetBehavior before their handlers
 * run, because Init does not fill their fields. The phonograph and the radio exclude each other,
 * since starting either stops the other, and the pressed object is remembered between TouchDown
 * and TouchUp so a phonograph hold ends even when released elsewhere.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

namespace FENDEZA
{
    public class wHouseView : View
    {
        #region Var ===============================

        /// <summary>
        /// Photo 相关变量
        /// </summary>
        static GameObject Go_Photo;
        Animator Ani_Photo;
        /// <summary>
        /// Audio 相关变量
        /// </summary>
        GameObject Go_Audio;
        Animator Ani_Audio;
        /// <summary>
        /// Chair 相关变量
        /// </summary>
        GameObject Go_Chair;
        Animator Ani_Chair;
        /// <summary>
        /// Sleep 相关变量
        /// </summary>
        GameObject Go_Sleep;
        Animator Ani_Sleep;
        /// <summary>
        /// Sweep 相关变量
        /// </summary>
        GameObject Go_Sweep;
        Animator Ani_Sweep;
        /// <summary>
        /// Write 相关变量
        /// </summary>
        GameObject Go_Write;
        Animator Ani_Write;
        /// <summary>
        /// Duster 相关变量
        /// </summary>
        GameObject Go_Duster;
        Animator Ani_Duster;
        /// <summary>
        /// Map 相关变量
        /// </summary>
        GameObject Go_Map;
        Animator Ani_Map;
        GameObject Go_Eat;
        Animator Ani_Eat;
        GameObject Go_LookMap;
        Animator Ani_LookMap;
        public GameObject Go_Phonograph;
        public Animator Ani_Phonograph;
        /// <summary>
        /// 抽屉 相关变量
        /// </summary>
        GameObject Go_Drawer;
        SpriteRenderer Sr_Drawer;
        /// <summary>
        /// 橱柜 相关变量
        /// </summary>
        GameObject Go_Cupboard;
        SpriteRenderer Sr_Cupboard;
        /// <summary>
        /// 账本 相关变量
        /// </summary>
        GameObject Go_Book;
        SpriteRenderer Sr_Book;

        #endregion

        #region Base Func =========================

        public override void Init(GameObject view)
        {
            base.Init(view);

            Go_Photo = _view.transform.Find("Go_Photo").gameObject;
            Ani_Photo = Go_Photo.GetComponent<Animator>();

            Go_Audio = _view.transform.Find("Go_Audio").gameObject;
            Ani_Audio = Go_Audio.GetComponent<Animator>();

            Go_Chair = _view.transform.Find("Go_Chair").gameObject;
            Ani_Chair = Go_Chair.GetComponent<Animator>();

            Go_Map = _view.transform.Find("Go_Map").gameObject;
            Ani_Map = Go_Map.GetComponent<Animator>();

            Go_Phonograph = _view.transform.Find("Go_Phonograph").gameObject;
            Ani_Phonograph = Go_Phonograph.GetComponent<Animator>();

            Go_Drawer = _view.transform.Find("Go_Drawer").gameObject;
            Sr_Drawer = Go_Drawer.GetComponent<SpriteRenderer>();

            Go_Cupboard = _view.transform.Find("Go_Cupboard").gameObject;
            Sr_Cupboard = Go_Cupboard.GetComponent<SpriteRenderer>();

            Go_Book = _view.transform.Find("Go_Book").gameObject;
            Sr_Book = Go_Book.GetComponent<SpriteRenderer>();

            // Runs after Go_Photo is assigned, because SetPhoto reads it.
            SetPhoto();
        }

        #endregion

        #region TouchEvent Func =====

        /// <summary>
        /// Object under the last TouchDown; TouchUp compares against it to tell a release on the
        /// same object from a release elsewhere.
        /// </summary>
        GameObject go_touchDown;
        public void TouchDown(GameObject GameObject)
        {
            go_touchDown = GameObject;

            // Dispatch is by GameObject name, so a prop whose name matches no case falls to the
            // default branch and does nothing.
            switch (GameObject.name)
            {
                case "Go_Photo":
                    Photo();
                    break;
                case "Go_Audio":
                    // Passing Radio.isRunning makes Audio a toggle: a running radio is stopped, an
                    // idle one is started.
                    Audio(Radio.isRunning);
                    break;
                case "Go_Chair":
                    Chair();
                    break;
                case "Go_Sleep":
                    Sleep();
                    break;
                case "Go_Sweep":
                    Sweep();
                    break;
                case "Go_Duster":
                    Duster();
                    break;
                case "Go_Map":
                    Map();
                    break;
                case "Go_Eat":
                    Eat();
                    break;
                case "Go_LookMap":
                    LookMap();
                    break;
                case "Go_Write":
                    Write();
                    break;
                case "Go_Drawer":
                    Drawer();
                    break;
                case "Go_Cupboard":
                    Cupboard();
                    break;
                case "Go_Book":
                    Book();
                    break;
                case "Go_Gate":
                    Gate();
                    break;
                case "Go_Npc":
                    // SetNpc passes "Go_Npc" as the name when instantiating the partner, which
                    // matches this case.
                    TouchNpc(GameObject);
                    break;
                case "Go_Phonograph":
                    // A press starts the phonograph and the matching release in TouchUp or
                    // UpOnOther stops it, so it plays only while held.
                    Phonograph(true);
                    break;
                default:
                    break;
            }
        }

        public void TouchUp(GameObject Go)
        {
            if (Go == go_touchDown)
            {
                switch (Go.name)
                {
                    case "Go_Phonograph":
                        Phonograph(false);
                        break;
                    default:
                        break;
                }
            }
            else
            {
                // Released over a different object, so the handler is chosen by the object
                // originally pressed and a held phonograph still stops.
                UpOnOther(go_touchDown);
            }
        }

        void UpOnOther(GameObject go_touchDown)
        {
            switch (go_touchDown.name)
            {
                case "Go_Phonograph":
                    Phonograph(false);
                    break;
                default:
                    break;
            }
        }

        public void TouchHold(GameObject Go)
        {
            var goName = Go.name;
        }

        void Gate()
        {
            // The window is marked busy before the Courtyard scene load starts.
            WinState = WindowsState.Busy;
            AudioManager.PlayOneShotEffect("OpenDoor");
            ScenesManager.LoadingScene("Courtyard");
        }

        #endregion

        #region Fuc ===============

        public static void SetPhoto()
        {
            // 0 means no photo is chosen, and the frame keeps whatever sprite it has.
            if (GameProfile.Profile.ChamberPhoto == 0)
                return;

            // The profile's photo value indexes the Card table; that card's ImgDisplay, as text,
            // names the sprite loaded from the a_photo.ab bundle into XiangKuang/Photo.
            var ImgDisplay = GameData.Data.Card[GameProfile.Profile.ChamberPhoto].ImgDisplay.ToString();
            var img_Photo = Go_Photo.transform.Find("XiangKuang/Photo").GetComponent<SpriteRenderer>();
            TImage.SetSprite(img_Photo, ImgDisplay, "a_photo.ab");
        }

        void SpriteStateSwitch(SpriteRenderer sr)
        {
            sr.enabled = !sr.enabled;
        }

        /// <summary>
        /// ·橱柜
        /// </summary>

        void Cupboard()
        {
            // The sound is chosen from the state before the flip: a shown sprite plays the close
            // sound and is then hidden, while a hidden one plays the open sound and is then shown.
            if (Sr_Cupboard.enabled)
                AudioManager.PlayOneShotEffect("CloseCupBoard");
            else
                AudioManager.PlayOneShotEffect("OpenCupBoard");
            SpriteStateSwitch(Sr_Cupboard);
        }

        /// <summary>
        /// 抽屉
        /// </summary>
        void Drawer()
        {
            // Same order as Cupboard: the sound is chosen before SpriteStateSwitch changes the
            // state.
            if (Sr_Drawer.enabled)
                AudioManager.PlayOneShotEffect("CloseDrawer");
            else
                AudioManager.PlayOneShotEffect("OpenDrawer");
            SpriteStateSwitch(Sr_Drawer);
        }

        /// <summary>
        /// 相片点击
        /// </summary>
        void Photo()
        {
            // An Animator's name is its GameObject's name, so "Go_Photo" splits to "Photo" and the
            // state is "Photo_Action". Every handler builds state names this way, which needs at
            // least one underscore in the prop's name or the [1] index throws.
            TAnim.SwitchActionAnim(Ani_Photo, Ani_Photo.name.Split('_')[1] + "_Action");
            WindowsController.ShowWin("wPhoto");
        }

        void Map()
        {
            // While the LookMap behavior is active, the map is driven only through LookMap, so
            // direct taps on it are ignored.
            if (GameProfile.Profile.Behavior == EBehavior.LookMap)
                return;
            ChangeMap();
        }


        /// <summary>
        /// ·账本
        /// </summary>
        void Book()
        {
            // During the Write behavior, a tap on the book runs the full writing animation instead
            // of a plain open/close toggle.
            if (GameProfile.Profile.Behavior != EBehavior.Write)
            {
                if (Sr_Book.enabled)
                    AudioManager.PlayOneShotEffect("CloseBook");
                else
                    AudioManager.PlayOneShotEffect("OpenBook");
                SpriteStateSwitch(Sr_Book);
            }
            else
            {
                Write();
            }

        }

        #endregion

        #region Behavior Func =====

        /// <summary>
        /// 进门初始化个人行为界面
        /// </summary>
        public void InitBehavior()
        {
            var behavior = GameProfile.Profile.Behavior;
            // The table lookup runs before the None/Trip check, so the Behavior table needs a row
            // for those two values as well.
            var behaviorData = GameData.Data.Behavior[(int)behavior];

            if (behavior == EBehavior.None || behavior == EBehavior.Trip)
                return;
            // Behaviors that belong to another scene are not created here.
            if (behaviorData.Scene != ScenesManager.NowScene)
                return;

            var parent = _view.transform.Find(behaviorData.Path);
            // behaviorData.GoName is passed along here, and SetBehavior later looks up that same
            // name under _view.
            TResource.LoadAndInstantiate(parent, behaviorData.PrefabName, behaviorData.GoName);
        }

        public void SetBehavior()
        {
            var behavior = GameProfile.Profile.Behavior;
            var behaviorData = GameData.Data.Behavior[(int)behavior];
            // Must run after InitBehavior has created the behavior object; Find returns null for a
            // missing name, and reading .gameObject then throws.
            switch (behavior)
            {
                case EBehavior.Sleep:
                    Go_Sleep = _view.transform.Find(behaviorData.GoName).gameObject;
                    Ani_Sleep = Go_Sleep.GetComponent<Animator>();
                    break;
                case EBehavior.Sweep:
                    Go_Sweep = _view.transform.Find(behaviorData.GoName).gameObject;
                    Ani_Sweep = Go_Sweep.GetComponent<Animator>();
                    break;
                case EBehavior.Write:
                    Go_Write = _view.transform.Find(behaviorData.GoName).gameObject;
                    Ani_Write = Go_Write.GetComponent<Animator>();
                    break;
                case EBehavior.Eat:
                    Go_Eat = _view.transform.Find(behaviorData.GoName).gameObject;
                    Ani_Eat = Go_Eat.GetComponent<Animator>();
                    break;
                case EBehavior.Duster:
                    Go_Duster = _view.transform.Find(behaviorData.GoName).gameObject;
                    Ani_Duster = Go_Duster.GetComponent<Animator>();
                    break;
                case EBehavior.LookMap:
                    Go_LookMap = _view.transform.Find(behaviorData.GoName).gameObject;
                    Ani_LookMap = Go_LookMap.GetComponent<Animator>();
                    // Entering LookMap also switches the map prop to its Open state, "Map_Open"
                    // for Go_Map.
                    TAnim.SwitchActionAnim(Ani_Map, Ani_Map.name.Split('_')[1] + "_Open");
                    break;
                case EBehavior.Chair:
                    break;
                default:
                    break;
            }
            // Sits outside the switch so the chair effect is turned on for Chair and off for every
            // other behavior.
            Go_Chair.transform.Find("weizhi_01/FX_BiTiPao_Bao").gameObject.SetActive(behavior == EBehavior.Chair);
        }

        void Chair()
        {
            // Taps are ignored while Chair_Action is still the current state.
            if (TAnim.IsState(Ani_Chair, Ani_Chair.name.Split('_')[1] + "_Action"))
                return;
            AudioManager.PlayOneShotEffect("Chair");
            TAnim.SwitchActionAnim(Ani_Chair, Ani_Chair.name.Split('_')[1] + "_Action");
        }

        void Write()
        {
            if (TAnim.IsState(Ani_Write, Ani_Write.name.Split('_')[1] + "_Action"))
                return;
            if (Sr_Book.enabled)
                AudioManager.PlayOneShotEffect("CloseBook");
            else
                AudioManager.PlayOneShotEffect("OpenBook");
            SpriteStateSwitch(Sr_Book);
            // The book sprite is flipped once above and flipped again by the callback passed here,
            // so once the callback runs the book is back in its earlier state.
            TAnim.SwitchActionAnim(Ani_Write, false, Ani_Write.name.Split('_')[1] + "_Action", Ani_Write.name.Split('_')[1] + "_Action", () => { SpriteStateSwitch(Sr_Book); }, 1f, "AnimEnd");
        }

        void ChangeMap()
        {
            // Flips between the Close and Open states; in any other state nothing happens.
            if (TAnim.IsState(Ani_Map, Ani_Map.name.Split('_')[1] + "_Close"))
                TAnim.SwitchActionAnim(Ani_Map, Ani_Map.name.Split('_')[1] + "_Open");
            else if (TAnim.IsState(Ani_Map, Ani_Map.name.Split('_')[1] + "_Open"))
                TAnim.SwitchActionAnim(Ani_Map, Ani_Map.name.Split('_')[1] + "_Close");
        }

        void LookMap()
        {
            if (TAnim.IsState(Ani_LookMap, Ani_LookMap.name.Split('_')[1] + "_Action"))
                return;
            // ChangeMap runs now and again from the callback, so the map is flipped for the look
            // and then flipped back.
            TAnim.SwitchActionAnim(Ani_LookMap, false, Ani_LookMap.name.Split('_')[1] + "_Action", Ani_LookMap.name.Split('_')[1] + "_Action", () => ChangeMap(), 0.85f, "AnimEnd");
            ChangeMap();
        }

        void Eat()
        {
            TAnim.SwitchActionAnim(Ani_Eat, Ani_Eat.name.Split('_')[1] + "_Action");
        }

        void Sweep()
        {
            TAnim.SwitchActionAnim(Ani_Sweep, Ani_Sweep.name.Split('_')[1] + "_Action");
        }

        void Sleep()
        {
            TAnim.SwitchActionAnim(Ani_Sleep, Ani_Sleep.name.Split('_')[1] + "_Action");
        }

        void Duster()
        {
            TAnim.SwitchActionAnim(Ani_Duster, Ani_Duster.name.Split('_')[1] + "_Action");
        }

        #endregion

        #region Partner =====

        public void SetNpc()
        {
            var npc = GameProfile.Profile.NPC;
            if (npc == ENpc.None)
                return;
            if (GameData.Data.Npc[(int)npc].Scene != ScenesManager.NowScene)
                return;

            // Only an NPC that is set in the profile and belongs to the current scene is
            // instantiated under the view root.
            var Go_Npc = TResource.LoadAndInstantiate(_view.transform, GameData.Data.Npc[(int)npc].PrefabName, "Go_Npc");
        }

        public void TouchNpc(GameObject npc)
        {
            // No further gift is granted once the profile's NpcGift flag is set.
            if (GameProfile.Profile.NpcGift)
                return;
            // The gift is granted only while the NPC's animator is in "<Name>_Idle", where Name
            // comes from the NPC table entry for the profile's NPC.
            if (TAnim.IsState(npc.GetComponent<Animator>(), GameData.Data.Npc[(int)GameProfile.Profile.NPC].Name + "_Idle"))
            {
                Partner.GetNpcGift();
                Debug.Log("TouchNpc!!!");
            }


        }

        #endregion

        #region Record ========

        public void Phonograph(bool isDown)
        {
            // Within Record.RecordCD seconds of the profile's RecordTime, both press and release
            // are ignored.
            if ((System.DateTime.Now - GameProfile.Profile.RecordTime).TotalSeconds < Record.RecordCD)
                return;
            if (isDown)
            {
                // The radio is stopped first so that only one sound source plays.
                StopAudio();
                PlayPhonograph();
            }
            else
            {
                StopPhonograph();
            }
        }

        void PlayPhonograph()
        {
            // Loop is set before switching to the action state; StopPhonograph clears it and
            // closes wRecord.
            TAnim.SetBool(Ani_Phonograph, "Loop", true);
            TAnim.SwitchActionAnim(Ani_Phonograph, Ani_Phonograph.name.Split('_')[1] + "_Action", true);
            WindowsController.ShowWin("wRecord");
        }

        void StopPhonograph()
        {
            TAnim.SetBool(Ani_Phonograph, "Loop", false);
            WindowsController.CloseWin("wRecord");
        }

        void Audio(bool isRunning)
        {
            if (!isRunning)
            {
                // Starting the radio stops the phonograph, mirroring Phonograph, which stops the
                // radio.
                StopPhonograph();
                PlayAudio();
            }
            else
            {
                StopAudio();
            }
        }

        void PlayAudio()
        {
            TAnim.SetBool(Ani_Audio, "Loop", true);
            TAnim.SwitchActionAnim(Ani_Audio, Ani_Audio.name.Split('_')[1] + "_Action", true);
            // StopAudio is handed to Radio.Play as a callback, so Radio can run this view's stop
            // logic itself.
            Radio.Play(StopAudio);
        }

        void StopAudio()
        {
            TAnim.SetBool(Ani_Audio, "Loop", false);
            Radio.Stop();
        }

        #endregion
    }
}
