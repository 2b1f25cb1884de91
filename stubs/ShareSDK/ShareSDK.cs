// Stand-in for the ShareSDK share service (cn.sharesdk.unity3d). No share sheet exists here: a
// share is answered at once through shareHandler as delivered, with what was shared.
using System.Collections;
using UnityEngine;

namespace cn.sharesdk.unity3d
{
    public enum PlatformType
    {
        WeChat
    }

    // Both copies of Share pass ContentType.MiniProgram to SetShareType as an int.
    public enum ContentType
    {
        MiniProgram = 11
    }

    public enum ResponseState
    {
        Success,
        Fail,
        Cancel
    }

    public class ShareContent
    {
        internal Hashtable Fields = new Hashtable();

        public void SetText(string text) { Fields["text"] = text; }
        public void SetImageUrl(string url) { Fields["imageUrl"] = url; }
        public void SetTitle(string title) { Fields["title"] = title; }
        public void SetUrl(string url) { Fields["url"] = url; }
        public void SetMiniProgramPath(string path) { Fields["wxPath"] = path; }
        public void SetMiniProgramType(int type) { Fields["wxMiniProgramType"] = type; }
        public void SetMiniProgramWithShareTicket(bool ticket) { Fields["wxWithShareTicket"] = ticket; }
        public void SetShareType(int type) { Fields["type"] = type; }
        public void SetShareContentCustomize(PlatformType platform, ShareContent content) { Fields["customize_" + platform] = new Hashtable(content.Fields); }
    }

    public class ShareSDK : MonoBehaviour
    {
        public delegate void EventHandler(int reqID, ResponseState state, PlatformType type, Hashtable data);
        public EventHandler shareHandler;
        int reqID;

        public int ShareContent(PlatformType platform, ShareContent content)
        {
            reqID++;
            if (shareHandler != null)
                shareHandler(reqID, ResponseState.Success, platform, content.Fields);
            return reqID;
        }

        public int ShowPlatformList(PlatformType[] platforms, ShareContent content, int x, int y)
        {
            // The platform list and the x and y position are ignored, and the share always goes to
            // WeChat; ShareSDK's own call shows a menu of the given platforms at that point and
            // lets the user pick one.
            return ShareContent(PlatformType.WeChat, content);
        }
    }

    public class MiniJSON
    {
        public static string jsonEncode(object json)
        {
            return LitJson.JsonMapper.ToJson(json);
        }
    }
}
