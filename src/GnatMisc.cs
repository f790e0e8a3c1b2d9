/*
 * Static helpers used across the game. They cover random draws that skip given values, plus a
 * shuffle and a random enum pick that share one static System.Random. There is also a modulo whose
 * result is never negative for a positive modulus, and small vector helpers for plane projection,
 * distance from a line and left/right side tests.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Linq;


public static class GnatMisc
{
	public static System.Random random = new System.Random();
	/// <summary>
	/// Re-rolls with rand. With maxValue 1 and excluding 0 the loop cannot end.
	/// </summary>
	public static int NextExcluding(this System.Random rand, int maxValue, int excluding)
	{
		int ret = rand.Next(maxValue);
		while (ret == excluding) ret = rand.Next(maxValue); return ret;
	}
	
	public static int NextExcluding(this System.Random rand, int maxValue, IEnumerable<int> excluding)
	{
		// Draws from the range left once the excluded values are removed, then walks them in
		// ascending order and bumps ret past each one it reaches. Example: with maxValue 5 and
		// excluding {1,3}, the draw is 0..2; a draw of 2 becomes 3 at 1, then 4 at 3, so the
		// possible results are 0, 2 and 4.
		int ret = rand.Next(maxValue - excluding.Count());
		foreach (int skipped in excluding.OrderBy(e => e)) if (skipped <= ret) ret++; return ret;
	}
	
	public static IEnumerable<T> RandomPermutation<T>(IEnumerable<T> sequence)
	{
		T[] retArray = sequence.ToArray();
		
		
		// The swap partner is drawn from i on, so any order can come out, the first one too.
		for (int i = 0; i < retArray.Length - 1; i += 1)
		{
			int swapIndex = random.Next(i, retArray.Length);
			T temp = retArray[i];
			retArray[i] = retArray[swapIndex];
			retArray[swapIndex] = temp;
		}
		
		// The shuffle works on a copy made by ToArray, so the input sequence keeps its order.
		return retArray;
	}
	
	public static T RandomEnumValue<T>()
	{
		var values = Enum.GetValues(typeof(T));
		// Picks a uniform index into the array from Enum.GetValues, using the shared random.
		return (T) values.GetValue(random.Next(values.Length));
	}
	
	public static int mod(int x, int m) {
		// C# % keeps the sign of x, so a negative remainder is shifted up by m: mod(-1, 5) gives
		// -1 from %, then 4.
		int r = x%m;
		return r<0 ? r+m : r;
	}
	
	public static float mod(float x, float m) {
		float r = x%m;
		return r<0 ? r+m : r;
	}
	
	
	public static Vector3 ProjectOntoPlane (this Vector3 vec, Vector3 planeNormal) 
	{
		// Subtracts the component along planeNormal; the result lies in the plane only when
		// planeNormal has unit length.
		return vec - Vector3.Dot(vec, planeNormal) * planeNormal;
	}
	public static Vector3 Project (this Vector3 vec, Vector3 targetVec) 
	{
		return Vector3.Project(vec, targetVec);
	}
	
	public static float DistanceFromLine(Vector3 lineStartPoint, Vector3 lineEndPoint, Vector3 myPosition) {
		// With a unit line direction, the cross product's magnitude is the perpendicular distance
		// from myPosition to the infinite line through both points.
		return Vector3.Cross((lineEndPoint-lineStartPoint).normalized, myPosition-lineStartPoint).magnitude;
	}
	
	public static float AngleDir(Vector3 fwd, Vector3 targetDir, Vector3 up) {
		// The sign of the cross product's dot with up tells which side of fwd targetDir lies on; 0
		// means the two are parallel or in line.
		Vector3 perp = Vector3.Cross(fwd, targetDir);
		float dir = Vector3.Dot(perp, up);
		if(dir > 0.0)  return 1.0f;
		else if(dir < 0.0) return -1.0f;
		else return 0.0f;
	}
}
