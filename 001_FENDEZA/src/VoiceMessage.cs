/*
 * Holds a voice message's id, version, creation time and URL.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class VoiceMessage
{
    public int MessageId;
    public int MessageVersion;
    public DateTime CreateTime;
    public string Url;
}
