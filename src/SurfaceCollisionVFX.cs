/*
 * Spawns effect 0 whenever a rigidbody enters this surface as a trigger or a collider, under the
 * body's x and z at the surface's height, raised SFXoffset along the surface's up axis.
 */
using UnityEngine;

public class SurfaceCollisionVFX : MonoBehaviour
{
	public float SFXoffset = 0.1f;
	void OnTriggerEnter(Collider other)
	{
		if (other.attachedRigidbody)
		{
			var pos = other.attachedRigidbody.position;
			EffectManager.Instance.Creat(0, new Vector3(pos.x, transform.position.y, pos.z) + transform.up *  SFXoffset, Vector3.zero);
		}
	}

	void OnCollisionEnter(Collision collision)
	{
		if (collision.collider.attachedRigidbody)
		{
			var pos = collision.collider.attachedRigidbody.position;
			EffectManager.Instance.Creat(0, new Vector3(pos.x, transform.position.y, pos.z) + transform.up * SFXoffset, Vector3.zero);
		}
	}
}
