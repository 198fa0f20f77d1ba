/*
 * Calls the current Android activity's Java methods Share1, Share2 and Rate by name through JNI,
 * without arguments. Each call builds its own AndroidJavaClass and activity reference, and no
 * result comes back to C#.
 */
using UnityEngine;

public class ShareAndroid
{
    public static void Share1()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("Share1");
    }

    public static void Share2()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("Share2");
    }

    public static void Rate()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("Rate");
    }
}
