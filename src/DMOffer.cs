/*
 * Declares four native functions resolved from the app's own executable, and public static
 * wrappers that each check whether the app runs in the macOS editor.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class DMOffer
{
	
	/// <summary>
	/// With "__Internal" the symbol is looked up in code linked into the executable, so each
	/// EntryPoint string must match the exported native name exactly.
	/// </summary>
	[DllImport("__Internal",EntryPoint="_ShowOffer")]
	extern static private void _ShowOffer();
    [DllImport("__Internal", EntryPoint = "_GetTotalPoints")]
    extern static private void _GetTotalPoints();
    [DllImport("__Internal", EntryPoint = "_ConsumPointsWithNum")]
    extern static private void _ConsumPointsWithNum(int num);
    [DllImport("__Internal", EntryPoint = "_LoadOffer")]
    extern static private void _LoadOffer();

    public static void ShowOffer()
    {
        if (Application.platform != RuntimePlatform.OSXEditor)
        {
        }
    }

    public static void GetTotalPoints()
    {
        if (Application.platform != RuntimePlatform.OSXEditor)
        {
        }
    }

    public static void ConsumPointsWithNum(int num)
    {
        if (Application.platform != RuntimePlatform.OSXEditor)
        {
        }
    }

    public static void LoadOffer()
    {
        if (Application.platform != RuntimePlatform.OSXEditor)
        {
        }
    }
    
}
