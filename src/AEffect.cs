/*
 * Destroys the effect entity when its child timer finishes.
 */
using UnityEngine;

class AEffect : AEntity
{

	internal override void Init()
	{
		GetComponentInChildren<EffectTimeTrigger>().OnFinish = DestroyEntity;
	}
}
