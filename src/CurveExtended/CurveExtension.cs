using UnityEngine;

namespace CurveExtended
{
	public static class CurveExtension
	{
		
		public static void UpdateAllLinearTangents(this AnimationCurve curve)
		{
			// Uses each key's own stored tangent modes, so non-linear keys are left as they were,
			// except for smoothing.
			for(var i = 0; i < curve.keys.Length; i++)
			{
				UpdateTangentsFromMode(curve, i);
			}
		}
		
		/// <summary>
		/// Update the tangents based for the keyframe. Will only handle broken tangents for now. Borrowed/modified from:
		/// http://wiki.unity3d.com/index.php?title=Curves
		/// </summary>
		/// <param name="curve">
		/// A <see cref="AnimationCurve"/>
		/// </param>
		/// <param name="index">
		/// A <see cref="System.Int32"/>
		/// </param>
		public static void UpdateTangentsFromMode(AnimationCurve curve, int index)
		{
			// An index out of range is ignored.
			if (index < 0 || index >= curve.length)
			{
				return;
			}
			
			Keyframe key = curve[index];
			
			// An in-tangent needs a key before it, and an out-tangent needs one after it.
			if (KeyframeUtil.GetKeyTangentMode(key, 0) == TangentMode.Linear && index >= 1)
			{
				key.inTangent = CalculateLinearTangent(curve, index, index - 1);
				// Keyframe is a struct, so the edited copy has to be written back with MoveKey.
				curve.MoveKey(index, key);
			}
			
			if (KeyframeUtil.GetKeyTangentMode(key, 1) == TangentMode.Linear && index + 1 < curve.length)
			{
				key.outTangent = CalculateLinearTangent(curve, index, index + 1);
				curve.MoveKey(index, key);
			}
			
			if (KeyframeUtil.GetKeyTangentMode(key, 0) == TangentMode.Smooth || KeyframeUtil.GetKeyTangentMode(key, 1) == TangentMode.Smooth)
			{
				curve.SmoothTangents(index, 0);
			}
		}
		
		public static float CalculateLinearTangent(AnimationCurve curve, int index, int toIndex)
		{
			// Slope between the two keys. Example: keys (0, 0) and (2, 4) give 2.
			return (curve[index].value - curve[toIndex].value) / (curve[index].time - curve[toIndex].time);
		}
				
	}//end CurveExtension
}//end CurveExtended namespace
