/*
 * Scales this object uniformly by GameDefine.AutoFitScale once, on Awake.
 */
using UnityEngine;

public class AutoFit : MonoBehaviour
{
	void Awake()
	{
		transform.localScale = Vector3.one * GameDefine.AutoFitScale;
	}
}
