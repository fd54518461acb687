/*
 * Drives one transform property (local or world position, euler rotation or scale) from `from` to
 * `to` along an AnimationCurve while isStart is set. Frame turns elapsed time into a 0..1 phase by
 * tween type, Play and Stop restart the clock, and DoReset restores the values captured in Awake.
 * A Once tween halts and fires OnFinshed only when a handler is set, and clears it after one call.
 */
using System;
using UnityEngine;


/* 说明： 补间动画过渡插件，支持position\localPosition\Rotation\Scale */

public class BasicTween : MonoBehaviour
{
	public TweenType tweenType;
	public TweenObjType objType;

	public Vector3 from;
	public Vector3 to;

	[HideInInspector]
	public Vector3 startPos;
	[HideInInspector]
	public Vector3 startLocalPos;
	[HideInInspector]
	public Vector3 startAngle;
	[HideInInspector]
	public Vector3 startScale;

	public AnimationCurve curve;

	internal Action OnFinshed;
	public float timeLength;
	public bool isStart;

	private float frame;

	private float Frame
	{
		get
		{
			// With timeLength 2 and 3 s elapsed: Loop gives 0.5, Once gives 1, and PingPong gives
			// 0.5 on its way back.
			switch (tweenType)
			{
				case TweenType.Loop:
					return frame % timeLength / timeLength;
				case TweenType.Once:
					return Mathf.Min(1f, frame / timeLength);
				case TweenType.PingPong:
					return (int)(frame / timeLength) % 2 == 0 ? frame % timeLength / timeLength : (timeLength - frame % timeLength) / timeLength;
				default:
					return 0;
			}
		}
	}

	void Awake()
	{
		startPos = transform.position;
		// RectTransforms use anchoredPosition3D so UI anchors are respected.
		startLocalPos = transform is RectTransform ? (transform as RectTransform).anchoredPosition3D : transform.localPosition;
		startAngle = transform.eulerAngles;
		startScale = transform.localScale;
	}

	void Update()
	{
		if (isStart)
		{
			frame += Time.deltaTime;
			switch (objType)
			{
				case TweenObjType.LocalPosition:
					MoveLocalPosition(transform, Vector3.Lerp(from, to, curve.Evaluate(Frame)));
					break;
				case TweenObjType.Position:
					transform.position = Vector3.Lerp(from, to, curve.Evaluate(Frame));
					break;
				case TweenObjType.Rotation:
					transform.eulerAngles = Vector3.Lerp(from, to, curve.Evaluate(Frame));
					break;
				case TweenObjType.Scale:
					// Unlike Vector3.Lerp, this does not clamp, so curve values outside 0..1
					// overshoot.
					transform.localScale = from + (to - from) * curve.Evaluate(Frame);
					break;
			}
			// Exact comparison works because Once clamps Frame to 1.
			if (Frame == 1f && tweenType == TweenType.Once && OnFinshed != null)
			{
				isStart = false;
				OnFinshed.Invoke();
				OnFinshed = null;
			}
		}
	}
	void MoveLocalPosition(Transform transform, Vector3 vector3)
	{
		if (transform is RectTransform)
		{
			(transform as RectTransform).anchoredPosition3D = vector3;
		}
		else
		{
			transform.localPosition = vector3;
		}
	}
	internal void Play()
	{
		frame = 0f;
		isStart = true;
	}
	internal void Stop()
	{
		// Stop leaves the transform where it is; DoReset restores it.
		frame = 0f;
		isStart = false;
	}
	internal void DoReset()
	{
		switch (objType)
		{
			case TweenObjType.LocalPosition:
				MoveLocalPosition(transform, startLocalPos);
				break;
			case TweenObjType.Position:
				transform.position = startPos;
				break;
			case TweenObjType.Rotation:
				transform.eulerAngles = startAngle;
				break;
			case TweenObjType.Scale:
				transform.localScale = startScale;
				break;
		}
	}
}
