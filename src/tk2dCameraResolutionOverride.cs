/*
 * Serializable resolution entry with a width, height and scale. Match is true only when both pixel
 * sizes are exactly equal.
 */
using System;
using UnityEngine;

///<summary>
/// Use this to override resolutions
///</summary>
[Serializable]
public class tk2dCameraResolutionOverride
{
	public int width = 0;
	public int height = 0;
	public float scale;
	
	public bool Match(int pixelWidth, int pixelHeight)
	{
		return pixelWidth == width && pixelHeight == height;
	}
}
