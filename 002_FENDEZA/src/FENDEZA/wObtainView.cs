/*
 * View for the obtain window; Init runs only the base setup and an empty event binding.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
namespace FENDEZA
{
	public class wObtainView : View
	{
		public wObtainView()
		{

		}

		#region Override
		public override void Init(GameObject view)
		{
			base.Init(view);
			SetBtnEvent();
		}

		private void SetBtnEvent()
		{

		}
		#endregion
	}
}
