/*
 * Drives the interactive objects of a room scene. Init looks up named children and their Animator
 * or SpriteRenderer components, TouchDown routes a press to a handler by the pressed object's
 * name, and TouchUp ends a held press. Handlers toggle sprites with open and close sounds, switch
 * animator states and open or close windows. Animator state names come from the text after the
 * first underscore of each Animator's object name. The behavior and NPC stored in the profile
 * decide which extra objects exist, and SetBehavior must run before the matching handler so that
 * handler's Animator field is set. The phonograph and the radio each stop the other when started.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

namespace FENDEZA
{
	public class wHouseView: View
    {
		/// <summary>
		/// Each child is found by exact name directly under the view root; if a child is missing,
		/// Find returns null and the following .gameObject throws. SetPhoto runs last because it
		/// reads Go_Photo, which is assigned just above.
		/// </summary>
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
            SetPhoto();
        }

		/// <summary>
		/// Remembers the pressed object so TouchUp can tell whether the release lands on the same
		/// one. Names not listed here fall through with no effect. Go_Audio toggles according to
		/// Radio.isRunning, and Go_Phonograph starts playback that lasts only while the press is
		/// held.
		/// </summary>
		public void TouchDown(GameObject GameObject)
		{
			this.go_touchDown = GameObject;
			string name = GameObject.name;
			if (name != null)
			{
				if (name == "Go_Photo")
				{
					this.Photo();
					return;
				}
				if (name == "Go_Audio")
				{
					this.Audio(Radio.isRunning);
					return;
				}
				if (name == "Go_Chair")
				{
					this.Chair();
					return;
				}
				if (name == "Go_Sleep")
				{
					this.Sleep();
					return;
				}
				if (name == "Go_Sweep")
				{
					this.Sweep();
					return;
				}
				if (name == "Go_Duster")
				{
					this.Duster();
					return;
				}
				if (name == "Go_Map")
				{
					this.Map();
					return;
				}
				if (name == "Go_Eat")
				{
					this.Eat();
					return;
				}
				if (name == "Go_LookMap")
				{
					this.LookMap();
					return;
				}
				if (name == "Go_Write")
				{
					this.Write();
					return;
				}
				if (name == "Go_Drawer")
				{
					this.Drawer();
					return;
				}
				if (name == "Go_Cupboard")
				{
					this.Cupboard();
					return;
				}
				if (name == "Go_Book")
				{
					this.Book();
					return;
				}
				if (name == "Go_Gate")
				{
					this.Gate();
					return;
				}
				if (name == "Go_Npc")
				{
					this.TouchNpc(GameObject);
					return;
				}
				if (name == "Go_Phonograph")
				{
					this.Phonograph(true);
				}
			}
		}

		/// <summary>
		/// A release on the pressed object matters only for the phonograph, which stops. A release
		/// anywhere else goes to UpOnOther with the remembered object, so dragging off the
		/// phonograph also stops it.
		/// </summary>
		public void TouchUp(GameObject Go)
		{
			if (Go == this.go_touchDown)
			{
				if (Go.name == "Go_Phonograph")
				{
					this.Phonograph(false);
				}
                return;
            }
            UpOnOther(go_touchDown);
        }

        private void UpOnOther(GameObject go_touchDown)
        {
            string name = go_touchDown.name;
            if (name != "Go_Phonograph")
            {
                return;
            }
            this.Phonograph(false);
        }

        public void TouchHold(GameObject Go)
		{
			string name = Go.name;
		}

		/// <summary>
		/// Marks the window busy, plays the door sound, then loads the Courtyard scene.
		/// </summary>
		private void Gate()
		{
			WinState = WindowsState.Busy;
			AudioManager.PlayOneShotEffect("OpenDoor");
			ScenesManager.LoadingScene("Courtyard", false);
        }

		/// <summary>
		/// Static so it can run without an instance, using the static Go_Photo set by the last
		/// Init. A ChamberPhoto of 0 leaves the frame as it is. Any other value indexes the card
		/// table, and that card's ImgDisplay names the sprite loaded from the a_photo.ab bundle.
		/// </summary>
		public static void SetPhoto()
		{
            if(GameProfile.Profile.ChamberPhoto==0)
            {
                return;
            }
			string name = GameData.Data.Card[GameProfile.Profile.ChamberPhoto].ImgDisplay.ToString();
			SpriteRenderer sr = Go_Photo.transform.Find("XiangKuang/Photo").GetComponent<SpriteRenderer>();
			TImage.SetSprite(sr, name, "a_photo.ab");
		}

		/// <summary>
		/// The enabled flag is the open or closed state of the drawer, cupboard and book. The
		/// callers pick their sound before the flip, from the old state, so an enabled sprite plays
		/// the close sound.
		/// </summary>
		private void SpriteStateSwitch(SpriteRenderer sr)
		{
			sr.enabled = !sr.enabled;
		}

		private void Cupboard()
		{
			if (Sr_Cupboard.enabled)
			{
				AudioManager.PlayOneShotEffect("CloseCupBoard", null);
			}
			else
			{
				AudioManager.PlayOneShotEffect("OpenCupBoard", null);
			}
			this.SpriteStateSwitch(Sr_Cupboard);
		}

		private void Drawer()
		{
			if (Sr_Drawer.enabled)
			{
				AudioManager.PlayOneShotEffect("CloseDrawer", null);
			}
			else
			{
				AudioManager.PlayOneShotEffect("OpenDrawer", null);
			}
			this.SpriteStateSwitch(Sr_Drawer);
		}



		/// <summary>
		/// The state name is built from the Animator's object name. For Go_Photo, Split('_')[1]
		/// gives Photo, so the state is Photo_Action. The same rule names every state switched
		/// below.
		/// </summary>
		private void Photo()
		{
			TAnim.SwitchActionAnim(Ani_Photo, Ani_Photo.name.Split('_')[1] + "_Action", false);
			WindowsController.ShowWin("wPhoto");
		}

		/// <summary>
		/// While the LookMap behavior is active the map is driven by LookMap, so a direct press on
		/// the map is ignored.
		/// </summary>
		private void Map()
		{
			if (GameProfile.Profile.Behavior == EBehavior.LookMap)
			{
				return;
			}
			this.ChangeMap();
		}

		/// <summary>
		/// During the Write behavior, a book press plays the writing animation through Write
		/// instead of only toggling the book.
		/// </summary>
		private void Book()
		{
			if (GameProfile.Profile.Behavior != EBehavior.Write)
			{
				if (Sr_Book.enabled)
				{
					AudioManager.PlayOneShotEffect("CloseBook", null);
				}
				else
				{
					AudioManager.PlayOneShotEffect("OpenBook", null);
				}
				this.SpriteStateSwitch(Sr_Book);
				return;
			}
			this.Write();
		}



		/// <summary>
		/// Instantiates the current behavior's prefab under the path taken from the behavior table.
		/// This happens only when the behavior belongs to the current scene; None and Trip create
		/// nothing.
		/// </summary>
		public void InitBehavior()
		{
			EBehavior behavior = GameProfile.Profile.Behavior;
			XBehavior behaviorData = GameData.Data.Behavior[(int)behavior];
			if (behavior == EBehavior.None || behavior == EBehavior.Trip)
			{
				return;
			}
			if (behaviorData.Scene != ScenesManager.NowScene)
			{
				return;
			}
			Transform parent = _view.transform.Find(behaviorData.Path);
			TResource.LoadAndInstantiate(parent, behaviorData.PrefabName, behaviorData.GoName);
		}

		/// <summary>
		/// Binds the object for the current behavior so its press handler has an Animator. LookMap
		/// also opens the map at once. The chair effect child is shown only for the Chair behavior,
		/// and every other behavior turns it off.
		/// </summary>
		public void SetBehavior()
		{
			EBehavior behavior = GameProfile.Profile.Behavior;
			XBehavior behaviorData = GameData.Data.Behavior[(int)behavior];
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
				Go_Write= _view.transform.Find(behaviorData.GoName).gameObject;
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
				TAnim.SwitchActionAnim(Ani_Map, Ani_Map.name.Split('_')[1] + "_Open", false);
				break;
			case EBehavior.Chair:
				break;
			}
			Go_Chair.transform.Find("weizhi_01/FX_BiTiPao_Bao").gameObject.SetActive(behavior == EBehavior.Chair);
		}

		/// <summary>
		/// A press while Chair_Action is still playing is ignored, so the sound and action do not
		/// restart over a running action.
		/// </summary>
		private void Chair()
		{
			if (TAnim.IsState(Ani_Chair, Ani_Chair.name.Split('_')[1] + "_Action"))
			{
				return;
			}
			AudioManager.PlayOneShotEffect("Chair", null);
			TAnim.SwitchActionAnim(Ani_Chair, Ani_Chair.name.Split('_')[1] + "_Action", false);
		}

		/// <summary>
		/// The book sprite flips now, and the delegate passed to SwitchActionAnim with 1f and
		/// AnimEnd flips it back. A closed book therefore shows open during writing and ends closed
		/// again once that delegate runs.
		/// </summary>
		private void Write()
		{
			if (TAnim.IsState(Ani_Write, Ani_Write.name.Split('_')[1] + "_Action"))
			{
				return;
			}
			if (!Sr_Book.enabled)
			{
				AudioManager.PlayOneShotEffect("OpenBook", null);
			}
			else
			{
				AudioManager.PlayOneShotEffect("CloseBook", null);
			}
			SpriteStateSwitch(Sr_Book);
			TAnim.SwitchActionAnim(Ani_Write, false, Ani_Write.name.Split('_')[1] + "_Action", Ani_Write.name.Split('_')[1] + "_Action", delegate
			{
				SpriteStateSwitch(Sr_Book);
			}, 1f, "AnimEnd");
		}

		/// <summary>
		/// Toggles between Map_Open and Map_Close. In any other state the map is left unchanged.
		/// </summary>
		private void ChangeMap()
		{
			if (TAnim.IsState(Ani_Map, Ani_Map.name.Split('_')[1] + "_Close"))
			{
				TAnim.SwitchActionAnim(Ani_Map, Ani_Map.name.Split('_')[1] + "_Open", false);
			}
			else
			{
				if (TAnim.IsState(Ani_Map, Ani_Map.name.Split('_')[1] + "_Open"))
				{
					TAnim.SwitchActionAnim(Ani_Map, Ani_Map.name.Split('_')[1] + "_Close", false);
				}
			}
		}

		/// <summary>
		/// ChangeMap runs once now and once more in the delegate passed with 0.85f. Toggling twice
		/// returns the map to its starting state once that delegate has run.
		/// </summary>
		private void LookMap()
		{
			if (TAnim.IsState(Ani_LookMap, Ani_LookMap.name.Split('_')[1] + "_Action"))
			{
				return;
			}
			TAnim.SwitchActionAnim(Ani_LookMap, false, Ani_LookMap.name.Split('_')[1] + "_Action", Ani_LookMap.name.Split('_')[1] + "_Action", delegate
			{
				this.ChangeMap();
			}, 0.85f, "AnimEnd");
			this.ChangeMap();
		}

		private void Eat()
		{
			TAnim.SwitchActionAnim(Ani_Eat, Ani_Eat.name.Split('_')[1] + "_Action", false);
		}

		private void Sweep()
		{
			TAnim.SwitchActionAnim(Ani_Sweep, Ani_Sweep.name.Split('_')[1] + "_Action", false);
		}

		private void Sleep()
		{
			TAnim.SwitchActionAnim(Ani_Sleep, Ani_Sleep.name.Split('_')[1] + "_Action", false);
		}

		private void Duster()
		{
			TAnim.SwitchActionAnim(Ani_Duster, Ani_Duster.name.Split('_')[1] + "_Action", false);
		}

		/// <summary>
		/// Adds the NPC prefab under the name Go_Npc so that TouchDown routes presses on it to
		/// TouchNpc. Nothing is added when no NPC is set or when the NPC belongs to another scene.
		/// </summary>
		public void SetNpc()
		{
			ENpc npc = GameProfile.Profile.NPC;
			if (npc == ENpc.None)
			{
				return;
			}
			if (GameData.Data.Npc[(int)npc].Scene != ScenesManager.NowScene)
			{
				return;
			}
			GameObject go = TResource.LoadAndInstantiate(_view.transform,
				GameData.Data.Npc[(int)npc].PrefabName, "Go_Npc");
        }

		/// <summary>
		/// Once NpcGift is true, no gift is requested. Otherwise a gift is requested only while the
		/// NPC's Animator is in its Name_Idle state, where Name comes from the NPC table.
		/// </summary>
		public void TouchNpc(GameObject npc)
		{
			if (GameProfile.Profile.NpcGift)
			{
				return;
			}
			if (TAnim.IsState(npc.GetComponent<Animator>(), GameData.Data.Npc[(int)GameProfile.Profile.NPC].Name + "_Idle"))
			{
				Partner.GetNpcGift();
				UnityEngine.Debug.Log("TouchNpc!!!");
			}
		}

		/// <summary>
		/// Both press and release are ignored until RecordCD seconds have passed since RecordTime.
		/// Starting playback stops the radio first so only one source plays.
		/// </summary>
		public void Phonograph(bool isDown)
		{
			if ((DateTime.Now - GameProfile.Profile.RecordTime).TotalSeconds < Record.RecordCD)
			{
				return;
			}
			if (isDown)
			{
				StopAudio();
				PlayPhonograph();
			}
			else
			{
				StopPhonograph();
			}
		}

		/// <summary>
		/// Loop is set before the action starts so the animation keeps repeating until
		/// StopPhonograph clears it.
		/// </summary>
		private void PlayPhonograph()
		{
			TAnim.SetBool(Ani_Phonograph, "Loop", true);
			TAnim.SwitchActionAnim(Ani_Phonograph, Ani_Phonograph.name.Split('_')[1] + "_Action", true);
			WindowsController.ShowWin("wRecord");
		}

		private void StopPhonograph()
		{
			TAnim.SetBool(Ani_Phonograph, "Loop", false);
			WindowsController.CloseWin("wRecord");
		}



		/// <summary>
		/// A press stops the radio when it is running. Otherwise the phonograph is stopped before
		/// the radio starts.
		/// </summary>
		private void Audio(bool isRunning)
		{
			if (isRunning)
			{
				this.StopAudio();
			}
			else
			{
				this.StopPhonograph();
				this.PlayAudio();
			}
		}

		/// <summary>
		/// StopAudio is handed to Radio.Play as a callback, so the radio stops through the same
		/// path that clears the Loop flag.
		/// </summary>
		private void PlayAudio()
		{
			TAnim.SetBool(Ani_Audio, "Loop", true);
			TAnim.SwitchActionAnim(Ani_Audio, Ani_Audio.name.Split('_')[1] + "_Action", true);
			Radio.Play(StopAudio);
		}

		private void StopAudio()
		{
			TAnim.SetBool(Ani_Audio, "Loop", false);
			Radio.Stop();
		}


		/// <summary>
		/// Static so that SetPhoto can reach the frame without an instance.
		/// </summary>
		private static GameObject Go_Photo;

		private Animator Ani_Photo;

		private GameObject Go_Audio;

		private Animator Ani_Audio;

		private GameObject Go_Chair;

		private Animator Ani_Chair;

		/// <summary>
		/// Go_Sleep through Ani_LookMap stay null until SetBehavior binds the pair for the matching
		/// behavior.
		/// </summary>
		private GameObject Go_Sleep;

		private Animator Ani_Sleep;

        private GameObject Go_Sweep;

        private Animator Ani_Sweep;

        private GameObject Go_Write;

        private Animator Ani_Write;

        private GameObject Go_Duster;

        private Animator Ani_Duster;

        private GameObject Go_Map;

        private Animator Ani_Map;

        private GameObject Go_Eat;

        private Animator Ani_Eat;

        private GameObject Go_LookMap;

        private Animator Ani_LookMap;

        public GameObject Go_Phonograph;

        public Animator Ani_Phonograph;

        private GameObject Go_Drawer;

		private SpriteRenderer Sr_Drawer;

		private GameObject Go_Cupboard;

		private SpriteRenderer Sr_Cupboard;

		private GameObject Go_Book;

		private SpriteRenderer Sr_Book;

		/// <summary>
		/// Object under the last press, compared against the released object in TouchUp.
		/// </summary>
		private GameObject go_touchDown;

		private static Dictionary<string, int> cz;
	}
}
