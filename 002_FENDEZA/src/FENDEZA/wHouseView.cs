using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

namespace FENDEZA
{
	// Token: 0x02000067 RID: 103
	public class wHouseView: View
    {
		// Token: 0x060005D5 RID: 1493 RVA: 0x0001F7F8 File Offset: 0x0001D9F8
		public override void Init(GameObject view)
        {
            base.Init(view);
            // Go_Photo is static, so each Init rebinds it for the static SetPhoto; SetPhoto runs
            // last because it reads this field.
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

		// Token: 0x060005D6 RID: 1494 RVA: 0x0001F950 File Offset: 0x0001DB50
		public void TouchDown(GameObject GameObject)
		{
			// Remembered so TouchUp can tell whether the release landed on the same object that
			// was pressed.
			this.go_touchDown = GameObject;
			string name = GameObject.name;
			if (name != null)
			{
				// Dispatch is by GameObject name, so renaming a scene object silently disconnects
				// its handler.
				if (name == "Go_Photo")
				{
					this.Photo();
					return;
				}
				if (name == "Go_Audio")
				{
					// The radio button toggles: the current running state decides whether this
					// press stops or starts it.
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
					// The phonograph plays only while held; TouchUp or UpOnOther stops it.
					this.Phonograph(true);
				}
			}
		}

		// Token: 0x060005D7 RID: 1495 RVA: 0x0001FB14 File Offset: 0x0001DD14
		public void TouchUp(GameObject Go)
		{
			// A release on the pressed object stops only the phonograph; every other object acts
			// on press alone.
			if (Go == this.go_touchDown)
			{
				if (Go.name == "Go_Phonograph")
				{
					this.Phonograph(false);
				}
                return;
            }
            // Releasing over a different object still has to stop a held phonograph, otherwise it
            // would keep looping.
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

        // Token: 0x060005D8 RID: 1496 RVA: 0x0001FBA0 File Offset: 0x0001DDA0
        public void TouchHold(GameObject Go)
		{
			string name = Go.name;
		}

		// Token: 0x060005DC RID: 1500 RVA: 0x0001FD5F File Offset: 0x0001DF5F
		private void Gate()
		{
			WinState = WindowsState.Busy;
			AudioManager.PlayOneShotEffect("OpenDoor");
			ScenesManager.LoadingScene("Courtyard", false);
        }

		// Token: 0x060005E1 RID: 1505 RVA: 0x0001FEA4 File Offset: 0x0001E0A4
		public static void SetPhoto()
		{
            // A ChamberPhoto of 0 means no photo is chosen, and the frame keeps its existing
            // sprite.
            if(GameProfile.Profile.ChamberPhoto==0)
            {
                return;
            }
			// ChamberPhoto is used directly as the index into the Card table.
			string name = GameData.Data.Card[GameProfile.Profile.ChamberPhoto].ImgDisplay.ToString();
			SpriteRenderer sr = Go_Photo.transform.Find("XiangKuang/Photo").GetComponent<SpriteRenderer>();
			TImage.SetSprite(sr, name, "a_photo.ab");
		}

		// Token: 0x060005E8 RID: 1512 RVA: 0x0002015E File Offset: 0x0001E35E
		private void SpriteStateSwitch(SpriteRenderer sr)
		{
			// The renderer's enabled flag doubles as the open/closed state of drawer, cupboard and
			// book.
			sr.enabled = !sr.enabled;
		}

		// Token: 0x060005E9 RID: 1513 RVA: 0x00020170 File Offset: 0x0001E370
		private void Cupboard()
		{
			// The sound is picked from the state before the switch: enabled means currently open,
			// so this press closes it.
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

		// Token: 0x060005EA RID: 1514 RVA: 0x000201A2 File Offset: 0x0001E3A2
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



		// Token: 0x060005F0 RID: 1520 RVA: 0x00020347 File Offset: 0x0001E547
		private void Photo()
		{
			// Animation state names come from the text after the first underscore of the
			// Animator's object name, e.g. "Go_Photo" gives "Photo_Action"; a name with no
			// underscore throws.
			TAnim.SwitchActionAnim(Ani_Photo, Ani_Photo.name.Split(new char[]
			{
				'_'
			})[1] + "_Action", false);
			WindowsController.ShowWin("wPhoto");
		}

		// Token: 0x060005F1 RID: 1521 RVA: 0x00020388 File Offset: 0x0001E588
		private void Map()
		{
			// While the LookMap behaviour is active the map is driven by LookMap, so a direct
			// touch is ignored.
			if (GameProfile.Profile.Behavior == EBehavior.LookMap)
			{
				return;
			}
			this.ChangeMap();
		}

		// Token: 0x060005F2 RID: 1522 RVA: 0x000203A2 File Offset: 0x0001E5A2
		private void Book()
		{
			// During the Write behaviour the book is part of the writing animation, so the touch
			// goes to Write instead.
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



		// Token: 0x06000605 RID: 1541 RVA: 0x00020728 File Offset: 0x0001E928
		public void InitBehavior()
		{
			EBehavior behavior = GameProfile.Profile.Behavior;
			// The behaviour enum value is the index into the Behavior table, so the lookup happens
			// before the None check.
			XBehavior behaviorData = GameData.Data.Behavior[(int)behavior];
			if (behavior == EBehavior.None || behavior == (EBehavior)0)
			{
				return;
			}
			// Behaviours belonging to another scene are not spawned here.
			if (behaviorData.Scene != ScenesManager.NowScene)
			{
				return;
			}
			Transform parent = _view.transform.Find(behaviorData.Path);
			TResource.LoadAndInstantiate(parent, behaviorData.PrefabName, behaviorData.GoName);
		}

		// Token: 0x06000606 RID: 1542 RVA: 0x000207A4 File Offset: 0x0001E9A4
		public void SetBehavior()
		{
			EBehavior behavior = GameProfile.Profile.Behavior;
			XBehavior behaviorData = GameData.Data.Behavior[(int)behavior];
			switch (behavior)
			{
			case EBehavior.Sleep:
				// These lookups expect InitBehavior to have instantiated the object under the same
				// GoName; otherwise Find returns null and .gameObject throws.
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
				// Under LookMap the map starts open so the first ChangeMap closes it.
				TAnim.SwitchActionAnim(Ani_Map, Ani_Map.name.Split(new char[]
				{
					'_'
				})[1] + "_Open", false);
				break;
			case EBehavior.Chair:
				break;
			}
			// The chair effect is shown only for the Chair behaviour and hidden for every other
			// one.
			Go_Chair.transform.Find("weizhi_01/FX_BiTiPao_Bao").gameObject.SetActive(behavior == EBehavior.Chair);
		}

		// Token: 0x06000607 RID: 1543 RVA: 0x00020978 File Offset: 0x0001EB78
		private void Chair()
		{
			// A touch during the running chair animation is ignored so the sound does not restart
			// over it.
			if (TAnim.IsState(Ani_Chair, Ani_Chair.name.Split(new char[]
			{
				'_'
			})[1] + "_Action"))
			{
				return;
			}
			AudioManager.PlayOneShotEffect("Chair", null);
			TAnim.SwitchActionAnim(Ani_Chair, Ani_Chair.name.Split(new char[]
			{
				'_'
			})[1] + "_Action", false);
		}

		// Token: 0x06000608 RID: 1544 RVA: 0x000209F0 File Offset: 0x0001EBF0
		private void Write()
		{
			if (TAnim.IsState(Ani_Write, Ani_Write.name.Split(new char[]
			{
				'_'
			})[1] + "_Action"))
			{
				return;
			}
			// The book is opened for writing and switched back by the AnimEnd callback, which
			// returns it to its earlier state.
			if (!Sr_Book.enabled)
			{
				AudioManager.PlayOneShotEffect("OpenBook", null);
			}
			else
			{
				AudioManager.PlayOneShotEffect("CloseBook", null);
			}
			SpriteStateSwitch(Sr_Book);
			// The callback fires on the "AnimEnd" event of the action state.
			TAnim.SwitchActionAnim(Ani_Write, false, Ani_Write.name.Split(new char[]
			{
				'_'
			})[1] + "_Action", Ani_Write.name.Split(new char[]
			{
				'_'
			})[1] + "_Action", delegate
			{
				SpriteStateSwitch(Sr_Book);
			}, 1f, "AnimEnd");
		}

		// Token: 0x06000609 RID: 1545 RVA: 0x00020AE8 File Offset: 0x0001ECE8
		private void ChangeMap()
		{
			// The map only toggles from a settled Open or Close state; during a transition nothing
			// happens.
			bool flag = TAnim.IsState(Ani_Map, Ani_Map.name.Split(new char[]
			{
				'_'
			})[1] + "_Close");
			if (flag)
			{
				TAnim.SwitchActionAnim(Ani_Map, Ani_Map.name.Split(new char[]
				{
					'_'
				})[1] + "_Open", false);
			}
			else
			{
				flag = TAnim.IsState(Ani_Map, Ani_Map.name.Split(new char[]
				{
					'_'
				})[1] + "_Open");
				if (flag)
				{
					TAnim.SwitchActionAnim(Ani_Map, Ani_Map.name.Split(new char[]
					{
						'_'
					})[1] + "_Close", false);
				}
			}
		}

		// Token: 0x0600060A RID: 1546 RVA: 0x00020BB4 File Offset: 0x0001EDB4
		private void LookMap()
		{
			if (TAnim.IsState(Ani_LookMap, Ani_LookMap.name.Split(new char[]
			{
				'_'
			})[1] + "_Action"))
			{
				return;
			}
			// ChangeMap runs once now and again at animation end, so the map opens and then closes
			// again.
			TAnim.SwitchActionAnim(Ani_LookMap, false, Ani_LookMap.name.Split(new char[]
			{
				'_'
			})[1] + "_Action", Ani_LookMap.name.Split(new char[]
			{
				'_'
			})[1] + "_Action", delegate
			{
				this.ChangeMap();
			}, 0.85f, "AnimEnd");
			this.ChangeMap();
		}

		// Token: 0x0600060B RID: 1547 RVA: 0x00020CC0 File Offset: 0x0001EEC0
		private void Eat()
		{
			TAnim.SwitchActionAnim(Ani_Eat, Ani_Eat.name.Split(new char[]
			{
				'_'
			})[1] + "_Action", false);
		}

		// Token: 0x0600060C RID: 1548 RVA: 0x00020D02 File Offset: 0x0001EF02
		private void Sweep()
		{
			TAnim.SwitchActionAnim(Ani_Sweep, Ani_Sweep.name.Split(new char[]
			{
				'_'
			})[1] + "_Action", false);
		}

		// Token: 0x0600060D RID: 1549 RVA: 0x00020D44 File Offset: 0x0001EF44
		private void Sleep()
		{
			TAnim.SwitchActionAnim(Ani_Sleep, Ani_Sleep.name.Split(new char[]
			{
				'_'
			})[1] + "_Action", false);
		}

		// Token: 0x0600060E RID: 1550 RVA: 0x00020D86 File Offset: 0x0001EF86
		private void Duster()
		{
			TAnim.SwitchActionAnim(Ani_Duster, Ani_Duster.name.Split(new char[]
			{
				'_'
			})[1] + "_Action", false);
		}

		// Token: 0x0600060F RID: 1551 RVA: 0x00020DC8 File Offset: 0x0001EFC8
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

		// Token: 0x06000610 RID: 1552 RVA: 0x00020ED0 File Offset: 0x0001F0D0
		public void TouchNpc(GameObject npc)
		{
			// Only one gift is given per NPC visit; NpcGift marks that it was taken.
			if (GameProfile.Profile.NpcGift)
			{
				return;
			}
			// Gifts are given only while the NPC plays its Idle state, not during other
			// animations.
			if (TAnim.IsState(npc.GetComponent<Animator>(), GameData.Data.Npc[(int)GameProfile.Profile.NPC].Name + "_Idle"))
			{
				Partner.GetNpcGift();
				UnityEngine.Debug.Log("TouchNpc!!!");
			}
		}

		// Token: 0x06000612 RID: 1554 RVA: 0x00020F48 File Offset: 0x0001F148
		public void Phonograph(bool isDown)
		{
			// Within RecordCD seconds of RecordTime the phonograph ignores both press and release.
			if ((DateTime.Now - GameProfile.Profile.RecordTime).TotalSeconds < (double)Record.RecordCD)
			{
				return;
			}
			if (isDown)
			{
				// Radio and phonograph never play together; starting one stops the other.
				StopAudio();
				PlayPhonograph();
			}
			else
			{
				StopPhonograph();
			}
		}

		// Token: 0x06000613 RID: 1555 RVA: 0x00020F97 File Offset: 0x0001F197
		private void PlayPhonograph()
		{
			TAnim.SetBool(Ani_Phonograph, "Loop", true);
			TAnim.SwitchActionAnim(Ani_Phonograph, Ani_Phonograph.name.Split(new char[]
			{
				'_'
			})[1] + "_Action", true);
			WindowsController.ShowWin("wRecord");
		}

		// Token: 0x06000614 RID: 1556 RVA: 0x00020FD3 File Offset: 0x0001F1D3
		private void StopPhonograph()
		{
			TAnim.SetBool(Ani_Phonograph, "Loop", false);
			WindowsController.CloseWin("wRecord");
		}



		// Token: 0x06000618 RID: 1560 RVA: 0x0002108D File Offset: 0x0001F28D
		private void Audio(bool isRunnning)
		{
			if (isRunnning)
			{
				this.StopAudio();
			}
			else
			{
				this.StopPhonograph();
				this.PlayAudio();
			}
		}

		// Token: 0x06000619 RID: 1561 RVA: 0x000210A7 File Offset: 0x0001F2A7
		private void PlayAudio()
		{
			TAnim.SetBool(Ani_Audio, "Loop", true);
			TAnim.SwitchActionAnim(Ani_Audio, Ani_Audio.name.Split(new char[]
			{
				'_'
			})[1] + "_Action", true);
			// StopAudio is passed as a callback so the radio animation stops when playback ends.
			Radio.Play(new Action(this.StopAudio));
		}

		// Token: 0x0600061A RID: 1562 RVA: 0x000210E6 File Offset: 0x0001F2E6
		private void StopAudio()
		{
			TAnim.SetBool(Ani_Audio, "Loop", false);
			Radio.Stop();
		}


		// Token: 0x0400052B RID: 1323
		private static GameObject Go_Photo;

		// Token: 0x0400052C RID: 1324
		private Animator Ani_Photo;

		// Token: 0x0400052D RID: 1325
		private GameObject Go_Audio;

		// Token: 0x0400052E RID: 1326
		private Animator Ani_Audio;

		// Token: 0x0400052F RID: 1327
		private GameObject Go_Chair;

		// Token: 0x04000530 RID: 1328
		private Animator Ani_Chair;

		// Token: 0x04000535 RID: 1333
		private GameObject Go_Sleep;

		// Token: 0x04000536 RID: 1334
		private Animator Ani_Sleep;

        // Token: 0x04000537 RID: 1335
        private GameObject Go_Sweep;

        // Token: 0x04000538 RID: 1336
        private Animator Ani_Sweep;

        // Token: 0x04000539 RID: 1337
        private GameObject Go_Write;

        // Token: 0x0400053A RID: 1338
        private Animator Ani_Write;

        // Token: 0x0400053B RID: 1339
        private GameObject Go_Duster;

        // Token: 0x0400053C RID: 1340
        private Animator Ani_Duster;

        // Token: 0x0400053D RID: 1341
        private GameObject Go_Map;

        // Token: 0x0400053E RID: 1342
        private Animator Ani_Map;

        // Token: 0x0400053F RID: 1343
        private GameObject Go_Eat;

        // Token: 0x04000540 RID: 1344
        private Animator Ani_Eat;

        // Token: 0x04000541 RID: 1345
        private GameObject Go_LookMap;

        // Token: 0x04000542 RID: 1346
        private Animator Ani_LookMap;

        // Token: 0x0400054D RID: 1357
        public GameObject Go_Phonograph;

        // Token: 0x0400054E RID: 1358
        public Animator Ani_Phonograph;

        // Token: 0x0400054F RID: 1359
        private GameObject Go_Drawer;

		// Token: 0x04000550 RID: 1360
		private SpriteRenderer Sr_Drawer;

		// Token: 0x04000551 RID: 1361
		private GameObject Go_Cupboard;

		// Token: 0x04000552 RID: 1362
		private SpriteRenderer Sr_Cupboard;

		// Token: 0x04000554 RID: 1364
		private GameObject Go_Book;

		// Token: 0x04000555 RID: 1365
		private SpriteRenderer Sr_Book;

		// Token: 0x04000572 RID: 1394
		private GameObject go_touchDown;

		// Token: 0x0400058A RID: 1418
		private static Dictionary<string, int> cz;
	}
}
