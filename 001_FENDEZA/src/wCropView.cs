/*
 * Builds the crop window's plant-prompt buttons, one per child of CropNotice, and shows a prompt
 * only for plots without a saved crop. Clicking a prompt plays a click and opens the planting
 * window for that plot's 1-based index. For the first launch, SetFirstOpen hides and locks the
 * window until its own intro clip, started by PlayFirstAnim, ends.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace FENDEZA
{
    public class wCropView:View
    {
        private GameObject CropNotice;
        /// <summary>
        /// Prompt objects keyed by 1-based position in child order as a string, the index
        /// SetCropNotice also uses to check the saved crops.
        /// </summary>
        private Dictionary<string, GameObject > noticeDic=new Dictionary<string, GameObject>();

        public override void Init(GameObject view)
        {
            base.Init(view);
            CropNotice = _view.transform.Find("CropNotice").gameObject;

            InitCrop();
        }

        private void InitCrop()
        {
            InitNotice();
            SetBtnEvent();
        }
        /// <summary>
        /// noticeDic初始化
        /// 事件初始化
        /// </summary>
        private void InitNotice()
        {
            int i = 1;
            foreach (Transform notice in CropNotice.transform)
            {
                noticeDic.Add(i.ToString(), notice.gameObject);

                Button Btn_PlantNotice = notice.Find("Btn_PlantNotice").GetComponent<Button>();
                Btn_PlantNotice.onClick.AddListener(delegate () 
                {
                    // The sibling index is read at click time and shifted to 1-based; foreach
                    // gives each closure its own notice.
                    onPlantNoticeClick(notice.GetSiblingIndex()+1);
                });
                i++;
            }

        }

        private void SetBtnEvent()
        {
        }

        /// <summary>
        /// 设置种植提示
        /// </summary>
        /// <param name="landIndex"></param>
        public void SetCropNotice(int landIndex)
        {
            Button Btn_Notice = noticeDic[landIndex.ToString()].transform.Find("Btn_PlantNotice").GetComponent<Button>();

            // The prompt appears only when the plot has no saved crop.
            if (!GameProfile.Profile.Crop.ContainsKey(landIndex.ToString()))
            {
                Btn_Notice.gameObject.SetActive(true);
            }
            else
            {
                Btn_Notice.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// 种植提示点击事件
        /// </summary>
        /// <param name="index"></param>
        private void onPlantNoticeClick(int index)
        {
            AudioManager.PlayClickEffect();
            wPlant.OpenPlant(index);
        }
        /// <summary>
        /// 解决第一次无法点击问题
        /// </summary>
        public void SetFirstOpen()
        {
            WinState = WindowsState.Busy;
            // Alpha 0 and interactable false keep the window invisible and unclickable; AnimEnd,
            // registered with the clip's length, turns interaction back on and restores Show.
            _view.gameObject.GetComponent<CanvasGroup>().alpha = 0;
            _view.gameObject.GetComponent<CanvasGroup>().interactable = false;
            TAnim.SetAnimEndEvent(_view.gameObject.GetComponent<Animation>(), AnimEnd, _view.gameObject.GetComponent<Animation>().clip.length,"AnimEnd");
        }

        public void PlayFirstAnim()
        {
            _view.gameObject.GetComponent<Animation>().Play();
        }

        private void AnimEnd()
        {
            _view.gameObject.GetComponent<CanvasGroup>().interactable = true;
            WinState = WindowsState.Show;
        }

    }

}
