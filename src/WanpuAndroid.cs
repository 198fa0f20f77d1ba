/*
 * Calls Java methods on UnityPlayer.currentActivity by name through JNI: ShowOffers, GetCurPoints,
 * and SpendPoints with an int. AndroidOffers uses the same Java names, so both classes reach the
 * same activity methods.
 */
using UnityEngine;

public class WanpuAndroid
{
    public static void ShowOffers()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("ShowOffers");
    }

    public static void GetPoints()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("GetCurPoints");
    }
	
	public static void SpendPoints(int g)
    {  
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");  
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");  
        jo.Call("SpendPoints",g);  
    }
}
