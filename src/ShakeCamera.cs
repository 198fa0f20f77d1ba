/*
 * Shakes an object by flipping its local position between opposite offsets every 0.02 seconds for
 * t seconds of real time, then restores the starting position.
 */
using UnityEngine;
using System.Collections.Generic;

public static class ShakeCamera
{
	
	public  static System.Collections.IEnumerator ShakePo( this GameObject ca, Vector3 range, float t)
	{
	    float rx = range.x;
	    float ry = range.y;
	    float rz = range.z;
	
	    float sx = 1.0f;
	    float sy = -1.0f;
	    float sz = 1.0f;
		Vector3 curP = ca.transform.localPosition;
		float last_t = Time.realtimeSinceStartup;
	    float cur_t = Time.realtimeSinceStartup;
        while(cur_t-last_t<t)
        {
		    ca.transform.localPosition = new Vector3(curP.x+sx*range.x,curP.y+sy*range.y,curP.z+sz*range.z);
			cur_t = Time.realtimeSinceStartup;
			sx *= -1f;
	        sy *= -1f;
	        sz *= -1f;
		    // Each step shrinks the offset by a tenth of the starting range, so a range of (1,1,0)
		    // reaches zero after ten steps and stays there.
		    range = Vector3.MoveTowards(range, Vector3.zero, new Vector3(rx, ry, rz).magnitude/10f);
		    yield return new WaitForSeconds(0.02f);
		}
		yield return null;
		ca.transform.localPosition = curP;
		
		
	}
	
}
