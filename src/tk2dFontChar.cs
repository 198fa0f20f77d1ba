/*
 * Serializable font data. Each character stores a vertex offset and size, UV bounds, a flip flag,
 * gradient UVs and an advance. Kerning pairs hold the spacing adjustment applied when c1 follows
 * c0.
 */
using UnityEngine;

///<summary>
/// Font character - backing data
///</summary>
[System.Serializable]
public class tk2dFontChar
{
	public Vector3 p0; 		// offset of the vertices
	public Vector3 p1;		// dimensions of the vertices
	public Vector3 uv0;		// lower uv
	public Vector3 uv1;		// upper uv
	public bool flipped;

	public Vector2[] gradientUv;
	public float advance;
}

///<summary>
/// Font kerning - backing data
///</summary>
[System.Serializable]
public class tk2dFontKerning
{
	public int c0; // first char
	public int c1; // second char
	public float amount; // kern amount between these character pairs
}
