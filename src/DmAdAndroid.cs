/*
 * Calls the current Android activity's ShowAd and LoadAd Java methods by name through JNI,
 * fetching UnityPlayer.currentActivity afresh on every call and returning nothing.
 */
using UnityEngine;

public class DmAdAndroid
{
    public static void ShowAd()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("ShowAd");
    }

    public static void LoadAd()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("LoadAd");
    }
}
