/*
 * Forwards window lifecycle calls to wTreasureView: show and refresh redraw the treasure, updates
 * run each frame, exit destroys the spawned break prefab, and hide clears the treasure. SetTrea
 * must come first, because SetImage reads TreaItem.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace FENDEZA
{
	public class wTreasure : Presenter<wTreasureView>
	{
		public override void Init()
		{

		}

		public override void OnRefresh()
		{
			_view.SetImage();
		}

		public override void OnShow()
		{
			_view.SetImage();
		}

		public override void OnExit()
		{
			TResource.Destory(wTreasureView.PrefabItem);
		}

		public override void OnHide()
		{
			wTreasureView.TreaItem = null;
		}

		public override void OnClose()
		{
		}

		public override void OnUpdate()
		{
			_view.OnUpdate();
		}

		public override void OnDestory()
		{
			base.OnDestory();
		}

		public static void SetTrea(Treasure treasure, int Num)
		{
			wTreasureView.TreaItem = treasure;
			wTreasureView.InitNum = Num;
		}
	}
}
