/*
 * Drives the recording overlay: an icon fill that grows over Record.MaxTime, and a record/cancel
 * display that follows whether the held pointer is over the house view's phonograph. Record.isSend
 * is the shared flag that TouchHold reads and SwitchState writes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
namespace FENDEZA
{
    public class wRecordView : View
    {
        private GameObject Go_Record;
        private GameObject Go_Canceled;
        private Image Img_Icon;
        private Image Img_Canceled;

        public override void Init(GameObject view)
        {
            base.Init(view);
            Go_Record = _view.transform.Find("Record").gameObject;
            Go_Canceled = _view.transform.Find("Canceled").gameObject;
            Img_Icon = Go_Record.transform.Find("Record_Icon").GetComponent<Image>();
            Img_Canceled = Go_Canceled.transform.Find("Record_Canceled").GetComponent<Image>();

            SetBtnEvent();
        }

        public void Refresh()
        {
            // Resets the fill and starts in the recording state with isSend true.
            Img_Icon.fillAmount = 0;
            SwitchState(true);
        }

        public void TouchHold(GameObject Go)
        {
            // Only a change of target switches state; staying on the phonograph while sending, or
            // staying off it while cancelled, returns early.
            if (Go == Presenter<wHouseView>._view.Go_Phonograph && Record.isSend == true)
            {
                return;
            }

            if (Go != Presenter<wHouseView>._view.Go_Phonograph && Record.isSend == false)
            {
                return;
            }

            SwitchState(Go == Presenter<wHouseView>._view.Go_Phonograph);
        }

        public void SwitchState(bool canRecord)
        {
            Record.isSend = canRecord;
            Go_Record.SetActive(canRecord);
            Go_Canceled.SetActive(!canRecord);
        }

        public IEnumerator StartRecord()
        {
            DateTime startTime = DateTime.Now;
            // Measures progress with wall-clock time rather than Unity's Time; with MaxTime 10,
            // the fill is 0.25 after 2.5 s.
            while ((DateTime.Now - startTime).TotalSeconds < Record.MaxTime)
            {
                yield return new WaitForEndOfFrame();
                Img_Icon.fillAmount = (float)((DateTime.Now - startTime).TotalSeconds / Record.MaxTime);
            }
            // Snaps the fill to full once time is up, then turns the phonograph off.
            Img_Icon.fillAmount = 1;
            Presenter<wHouseView>._view.Phonograph(false);
        }

        private void SetBtnEvent()
        {
        }
    }
}
