/*
 * Runs the crop window view. Init numbers the CropNotice children from 1 and gives each plant
 * button a click handler that opens wPlant for that plot. SetCropNotice shows a plot's plant
 * button only while the profile holds no crop for that plot. SetFirstOpen hides the window and
 * marks it Busy until the clip's end callback makes it interactive again.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections.Generic;

namespace FENDEZA
{
    public class wCropView : View
    {
        GameObject CropNotice;
        Dictionary<string, GameObject> noticeDic = new Dictionary<string, GameObject>();
        public override void Init(GameObject view)
        {
            base.Init(view);
            CropNotice = _view.transform.Find("CropNotice").gameObject;
            InitCrop();
        }

        void InitCrop()
        {
            InitNotice();
            SetBtnEvent();
        }

        /// <summary>
        ///  初始化成长阶段文字
        /// </summary>
        private void InitNotice()
        {
            int i = 1;
            foreach (Transform notice in CropNotice.transform) {
                noticeDic.Add(i.ToString(), notice.gameObject);
                // Each click passes its notice's sibling index + 1, the same 1-based plot number
                // used as the noticeDic key. The foreach variable is captured per iteration, so
                // each button keeps its own value.
                notice.Find("Btn_PlantNotice").GetComponent<Button>().onClick.AddListener(() => { onPlantNoticeClick(notice.GetSiblingIndex()+1); });
                i++;
            }
        }
        

        void SetBtnEvent()
        {
            
        }

        public void SetCropNotice(int landIndex)
        {
            Button Btn_PlantNotice = noticeDic[landIndex.ToString()].transform.Find("Btn_PlantNotice").GetComponent<Button>();

            if (!GameProfile.Profile.Crop.ContainsKey(landIndex.ToString()))
            {
                Btn_PlantNotice.gameObject.SetActive(true);
            }
            else
            {
                Btn_PlantNotice.gameObject.SetActive(false);
            }
        }


        void onPlantNoticeClick(int index)
        {
            AudioManager.PlayClickEffect();

            wPlant.OpenPlant(index);
        }

        #region 第一次打开游戏当前窗口打开

        public void SetFirstOpen()
        {
            WinState = WindowsState.Busy;
            // Alpha is set to 0 here, but AnimEnd does not set it back; it restores only
            // interactability and the window state.
            _view.gameObject.GetComponent<CanvasGroup>().alpha = 0;
            _view.gameObject.GetComponent<CanvasGroup>().interactable = false;
            TAnim.SetAnimEndEvent(_view.gameObject.GetComponent<Animation>(), AnimEnd, _view.gameObject.GetComponent<Animation>().clip.length, "AnimEnd");
        }

        public void PlayFirstAnim()
        {
            _view.gameObject.GetComponent<Animation>().Play();
            
        }

        void AnimEnd()
        {
            _view.gameObject.GetComponent<CanvasGroup>().interactable = true;
           WinState = WindowsState.Show;
        }

        #endregion
    }
}
