/*
 * EncryptData returns a copy with one zero byte appended, and DecryptData returns a copy without
 * the last byte, so each undoes the other.
 */
using System;
using System.Collections.Generic;

public class Encrypt
{
    public static byte[] EncryptData(byte[] data)
    {
        byte[] jiami = new byte[data.Length + 1];
        data.CopyTo(jiami, 0);
        jiami[jiami.Length - 1] = 0;
        return jiami;
    }

    public static byte[] DecryptData(byte[] data)
    {
        byte[] jiemi = new byte[data.Length - 1];
        Array.Copy(data, jiemi, data.Length - 1);
        return jiemi;
    }

}
