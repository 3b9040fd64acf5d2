/*
 * Shared types for tweening and sequencing: axes to animate, named ease curves, and callback
 * delegates. EaseDelegate takes a start value, an end value and a progress value and returns a
 * float.
 */
using UnityEngine;

namespace PELVODEX
{
	public enum Axis
	{
		X,
		Y,
		Z,
		Scale
	}

	public delegate float EaseDelegate(float startValue, float endValue, float progress);

	public enum EaseType
	{
		Linear,
		Out,
		In,
		InOut,
		BounceOut,
		BounceIn,
		BounceInOut,
		BackOut,
		BackIn,
		BackInOut,
		ElasticOut,
		ElasticIn,
		ElasticInOut,
		SinIn,
		SinOut,
		SinInOut,
		CircInOut,
		QuadInOut,
		QuartInOut
	}

	public delegate void FloatDelegate(float value);

	public delegate void GameObjectDelegate(GameObject gameObject);

	public delegate void IntDelegate(int value);

	public delegate void SeqComDelegate(KJSequenceCommand seqCom = null);

	public delegate void VoidDelegate();
}
