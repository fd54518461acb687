/*
 * Scans all children, inactive ones included, on each call: GetRolePos returns PositionPoint
 * positions of one role type, and GetSafePos returns every SafePoint transform, each in a new
 * list.
 */
using System.Collections.Generic;
using UnityEngine;

public class ScenePart : MonoBehaviour
{
	public List<Vector3> GetRolePos(PlayerType playerType)
	{
		List<Vector3> rp = new List<Vector3>();
		foreach (var one in GetComponentsInChildren<PositionPoint>(true))
		{
			if (one.roleType == playerType)
			{
				rp.Add(one.transform.position);
			}
		}
		return rp;
	}

	public List<Transform> GetSafePos()
	{
		List<Transform> rp = new List<Transform>();
		foreach (var one in GetComponentsInChildren<SafePoint>(true))
		{
			rp.Add(one.transform);
		}
		return rp;
	}
}
