/*
 * Plain data record for a voice message: ID, version, creation time and server URL.
 */
using System;
using UnityEngine;

public class VoiceMessage
{
    public int MessageId;               //消息ID
    public int MessageVersion;          //消息版本
    public System.DateTime CreateTime;  //创建语音的时间
    public string Url;                  //语音文件在服务器上的地址
    public VoiceMessage() { }


}
