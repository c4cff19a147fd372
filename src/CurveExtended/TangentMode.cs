/*
 * Names the keyframe sides and the tangent modes that KeyframeUtil packs into two-bit fields.
 */
using System;

namespace CurveExtended
{
	public enum TangentDirection
	{
		Left,
		Right
	}

	[Flags]
	public enum TangentMode
	{
		Editable,
		Smooth,
		Linear,
		Stepped
	}
}
