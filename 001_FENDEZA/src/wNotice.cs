/*
 * Queues a batch of notices and opens the notice window for them once. While the window is being
 * refreshed it turns off the game controller's refresh flag, and it turns the flag back on when
 * the window exits.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

namespace FENDEZA
{
    public class wNotice : Presenter<wNoticeView>
    {
        public static bool HasNotice = false;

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
            // Gives back the refresh that OnRefresh turned off for the game controller.
            QMonoSingleton<GameController>.I.isCanRefresh = true;
        }

        public override void OnHide()
        {

        }

        public override void OnRefresh()
        {
            QMonoSingleton<GameController>.I.isCanRefresh = false;
            _view.ShowNotice();
        }

        public override void OnShow()
        {

        }

        public override void OnUpdate()
        {

        }

        public static void AddNotice(List<Notice> Notice)
        {
            // Copies the caller's list, so later changes to that list do not touch the shown
            // batch; a second call before ShowNotice replaces the earlier batch.
            wNoticeView.BehaviorNotice = new List<Notice>(Notice);
            HasNotice = true;
        }

        public static void ShowNotice()
        {
            // The flag makes the window open once per batch, and ShowNotice does nothing when no
            // batch is waiting.
            if (HasNotice)
            {
                WindowsController.ShowWin("wNotice");
                HasNotice = false;
            }
        }
    }
}
