/*
 * Presenter for the items window. OnShow picks the treasure tab for type 1 or the article tab for
 * type 2, and leaves the toggles as they are for any other type. Each refresh reloads item data
 * before rebuilding the item list, and OnExit clears the static TreaItem. Resh repeats the refresh
 * on the shared _view and also rebuilds the treasure group.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace FENDEZA
{
    public class wItems : Presenter<wItemsView>
    {
        #region Mono Func ===============================

        public override void Init()
        {

        }

        public override void OnClose()
        {

        }

        public override void OnDestory() { base.OnDestory(); }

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
                    break;
                case 2:
                    _view.Toggle_Article.isOn = true;
                    break;
            }
        }

        public override void OnUpdate()
        {

        }

        #endregion

        #region Fuc ==================================

        public static void Resh()
        {
            _view.GetItemData();
            _view.ResetItems();
            _view.SetTreasureGroup();
        }
        #endregion
    }
}
