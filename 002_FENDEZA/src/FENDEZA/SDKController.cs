using CloudVoiceVideoTroops;
using LitJson;
using UnityEngine;

namespace FENDEZA
{
    public class SDKController : QMonoSingleton<SDKController>
    {
        /// <summary>
        /// Set only when CreateSDKController builds the object; left unchanged when one already
        /// exists.
        /// </summary>
        public static GameObject _SDKController;
        public bool VoiceInited;
        public static void CreateSDKController()
        {
            if (GameObject.Find("_SDKController") != null)
            {
                return;
            }
            _SDKController = new GameObject();
            _SDKController.name = "_SDKController";
            _SDKController.AddComponent<DontDestroyOnLoad>();
            _SDKController.AddComponent<SDKController>();
            _SDKController.AddComponent<SDKCallBack>();
        }


        private void Awake()
        {
            if (Application.platform != RuntimePlatform.WindowsEditor && Application.platform != RuntimePlatform.OSXEditor)
            {
                SDKInit();
            }
        }
        private void Start()
        {

        }
        public void SDKInit()
        {
            I = this;
            CvMonoSingleton<VideoTroopsAPI>.Instance.ChatSDKInit(0, "YOUR_APP_ID", 1, VoiceInitResponse);
        }


        public void VoiceInitResponse(string response)
        {
            //{"msg":"success","result":0}
            JsonData jsonData = JsonMapper.ToObject(response);
            int result = JsonHelp.getIntValue(jsonData, "result");
            string msg = JsonHelp.getStringValue(jsonData, "msg");
            Debug.Log("result:" + result + "   msg:" + msg);
            if (result == 0)
            {
                TCross.RunStaticMethod("FENDEZA.Radio", "Init");
                VoiceInited = true;
            }
            else
            {
                VoiceInited = false;
            }

        }
    }
}
