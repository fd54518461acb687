/*
 * Counts timeLong seconds from each enable, then fires OnFinish once, clears it and deactivates
 * its GameObject.
 */
using System;
using UnityEngine;

public class EffectTimeTrigger : MonoBehaviour
{
	public delegate void Event();
	public Action OnFinish;
	public float timeLong = 1;
	private float time;

	void OnEnable()
	{
		time = Time.time;
	}

	void Update()
	{
		if (Time.time - time > timeLong)
		{
			if (OnFinish != null)
			{
				OnFinish.Invoke();
				OnFinish = null;
			}
			gameObject.SetActive(false);
		}
	}
}
