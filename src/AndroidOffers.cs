/*
 * Static bridges to the Android activity: each method looks up UnityPlayer.currentActivity through
 * JNI and calls a Java method by name, passing the point amount where one is given. Nothing is
 * returned to C#.
 */
using UnityEngine;  

public class AndroidOffers : MonoBehaviour {  
	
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
        // The Java side must define GetCurPoints; the C# name GetPoints does not match it.
        jo.Call("GetCurPoints");  
    } 
	
	public static void SpendPoints(int num)
    {  
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");  
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");  
        // num is passed as a Java int argument.
        jo.Call("SpendPoints",num);  
    }	

    public static void AwardPoints(int num)
    {  
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");  
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");  
        jo.Call("AwardPoints",num);  
    }
}
