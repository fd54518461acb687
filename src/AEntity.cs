using UnityEngine;

/// <summary>
/// Something a manager makes from a prefab and keeps in its pool; an inactive entity is free for the
/// manager to hand out again.
/// </summary>
abstract class AEntity : MonoBehaviour
{
	/// <summary>
	/// Called by the manager each time the entity is placed and activated.
	/// </summary>
	internal virtual void Init()
	{
	}

	/// <summary>
	/// Hands the entity back to its manager's pool.
	/// </summary>
	public void DestroyEntity()
	{
		gameObject.SetActive(false);
	}
}
