/*
 * Builds and inspects Unity Keyframe values by reading and writing the Keyframe's private
 * tangent-mode integer through reflection. That integer is a bit set: bit 0 marks the key as
 * broken, bits 1–2 hold the left (in) TangentMode and bits 3–4 the right (out) one. GetNew boxes a
 * fresh key, sets the broken bit and both modes, then unboxes it. The setters take object because
 * a Keyframe passed by value would only change a copy, so callers must pass a boxed key and unbox
 * it afterwards.
 */
using System.Reflection;
using UnityEngine;

namespace CurveExtended
{
	public class KeyframeUtil
	{
		private const string TangentModeField = "m_TangentMode";
		private const BindingFlags TangentModeFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		/// <summary>
		/// Uses the same mode for both the in and the out side.
		/// </summary>
		public static Keyframe GetNew(float time, float value, TangentMode leftAndRight)
		{
			return GetNew(time, value, leftAndRight, leftAndRight);
		}

		public static Keyframe GetNew(float time, float value, TangentMode left, TangentMode right)
		{
			// boxed so that the reflection setters change this very instance
			object boxed = new Keyframe(time, value);
			SetKeyBroken(boxed, true);
			SetKeyTangentMode(boxed, 0, left);
			SetKeyTangentMode(boxed, 1, right);

			Keyframe keyframe = (Keyframe)boxed;

			// A stepped side gets an infinite tangent, so the curve holds the key's value instead
			// of interpolating.
			if (left == TangentMode.Stepped)
			{
				keyframe.inTangent = float.PositiveInfinity;
			}

			if (right == TangentMode.Stepped)
			{
				keyframe.outTangent = float.PositiveInfinity;
			}

			return keyframe;
		}

		public static void SetKeyTangentMode(object keyframe, int leftRight, TangentMode mode)
		{
			FieldInfo field = typeof(Keyframe).GetField(TangentModeField, TangentModeFlags);
			int tangentMode = (int)field.GetValue(keyframe);

			// Clears the side's two-bit field, then writes the new mode; e.g. Linear (2) on the
			// right clears mask 24 and ORs in 2 << 3 = 16, leaving bit 0 and the left mode
			// untouched.
			if (leftRight == 0)
			{
				tangentMode &= ~6;
				tangentMode |= (int)mode << 1;
			}
			else
			{
				tangentMode &= ~24;
				tangentMode |= (int)mode << 3;
			}

			field.SetValue(keyframe, tangentMode);

			// Decodes the value just written and logs if it does not match the requested mode.
			if (GetKeyTangentMode(tangentMode, leftRight) != mode)
			{
				Debug.Log("bug");
			}
		}

		public static TangentMode GetKeyTangentMode(int tangentMode, int leftRight)
		{
			if (leftRight == 0)
			{
				return (TangentMode)((tangentMode & 6) >> 1);
			}

			return (TangentMode)((tangentMode & 24) >> 3);
		}

		public static TangentMode GetKeyTangentMode(Keyframe keyframe, int leftRight)
		{
			FieldInfo field = typeof(Keyframe).GetField(TangentModeField, TangentModeFlags);
			int tangentMode = (int)field.GetValue(keyframe);

			return GetKeyTangentMode(tangentMode, leftRight);
		}

		public static void SetKeyBroken(object keyframe, bool broken)
		{
			FieldInfo field = typeof(Keyframe).GetField(TangentModeField, TangentModeFlags);
			int tangentMode = (int)field.GetValue(keyframe);

			if (broken)
			{
				tangentMode |= 1;
			}
			else
			{
				tangentMode &= ~1;
			}

			field.SetValue(keyframe, tangentMode);
		}

		/// <summary>
		/// Reads only bit 0 and, like the setters, expects a boxed Keyframe.
		/// </summary>
		public static bool isKeyBroken(object keyframe)
		{
			FieldInfo field = typeof(Keyframe).GetField(TangentModeField, TangentModeFlags);
			int tangentMode = (int)field.GetValue(keyframe);

			return (tangentMode & 1) != 0;
		}
	}
}
