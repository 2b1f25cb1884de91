/*
 * Presents the items window. A refresh reloads item data and rebuilds the list. On show, the
 * treasure tab is selected when wItemsView.type is 1 and the article tab when it is 2. Exiting
 * clears TreaItem.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace FENDEZA
{
	public class wItems : Presenter<wItemsView>
	{
		public override void Init()
		{
		}

		public override void OnClose()
		{
		}

		public override void OnDestory()
		{
			base.OnDestory();
		}

		public override void OnExit()
		{
			wItemsView.TreaItem = null;
		}

		public override void OnHide()
		{
		}

		public override void OnRefresh()
		{
			_view.GetItemData();
			_view.ResetItems();
		}

		public override void OnShow()
		{
			_view.isFirst = true;
			switch (wItemsView.type)
			{
			case 1:
				_view.Toggle_Treasure.isOn = true;
				return;
			case 2:
				_view.Toggle_Article.isOn = true;
				return;
			default:
				return;
			}
		}

		public override void OnUpdate()
		{
		}

		/// <summary>
		/// Static refresh that reloads the data and also rebuilds the treasure group.
		/// </summary>
		public static void Resh()
		{
			_view.GetItemData();
			_view.ResetItems();
			_view.SetTreasureGroup();
		}
	}
}
