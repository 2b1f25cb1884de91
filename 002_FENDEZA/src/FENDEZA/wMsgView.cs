/*
 * Message dialog view. Its static ShowMsg keeps the title and content in static fields and opens
 * the wMsg window. SetMsg, called from the presenter's refresh, copies them into the two Text
 * components, and clicking the mask closes the window.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
namespace FENDEZA
{
	public class wMsgView : View
	{
		private Button Btn_Mask;
		public Text Txt_Title;
		public Text Txt_Content;

		/// <summary>
		/// Static, so ShowMsg can store text without a view instance; only the last call's text is
		/// shown.
		/// </summary>
		private static string Title = string.Empty;
		private static string Content = string.Empty;

		public wMsgView()
		{

		}

		#region Override
		public override void Init(GameObject view)
		{
			base.Init(view);
			Btn_Mask = _view.transform.Find("Btn_Mask").GetComponent<Button>();
			Txt_Title = _view.transform.Find("Msg/Txt_Title").GetComponent<Text>();
			Txt_Content = _view.transform.Find("Msg/Txt_Content").GetComponent<Text>();
			SetBtnEvent();
		}

		private void SetBtnEvent()
		{
			Btn_Mask.onClick.AddListener(onMaskClick);
		}
		#endregion

		// 设置显示文本

		public static void ShowMsg(string title, string content)
		{
			Title = title;
			Content = content;
			WindowsController.ShowWin("wMsg");
		}

		public void SetMsg()
		{
			Txt_Title.text = Title;
			Txt_Content.text = Content;
		}

		// 关闭对话框
		private void onMaskClick()
		{
			WindowsController.CloseWin("wMsg");
		}

	}
}
