/*
 * Binds seven native functions from the executable through "__Internal" and declares public static
 * methods with matching names; only Share takes an argument, a path string.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class ShareBanding {
	
	
	/// <summary>
	/// Each EntryPoint must equal the exported symbol, leading underscore included, or calling the
	/// extern throws when it is first used.
	/// </summary>
	[DllImport("__Internal",EntryPoint="_Share")]
	extern static private void _Share(string path);
	
	[DllImport("__Internal",EntryPoint="_ShowRate")]
	extern static private void _ShowRate();
	
	[DllImport("__Internal",EntryPoint="_PlXiuLian")]
	extern static private void _PlXiuLian();
	
	[DllImport("__Internal",EntryPoint="_PlWuQi")]
	extern static private void _PlWuQi();

    [DllImport("__Internal", EntryPoint = "_PlIAP")]
    extern static private void _PlIAP();

    [DllImport("__Internal", EntryPoint = "_PlOffer")]
    extern static private void _PlOffer();

    [DllImport("__Internal", EntryPoint = "_PlScore100")]
    extern static private void _PlScore100();
	
	public static void Share(string path)
	{
	}
	
	public static void ShowRate()
	{
	}
	#region PriroNor
	public static void PlXiuLian()
	{
	}
	
	public static void PlWuQi()
	{
	}

    public static void PlIAP()
    {
    }

    public static void PlOffer()
    {
    }

    public static void PlScore100()
    {
    }

	
	#endregion
}
