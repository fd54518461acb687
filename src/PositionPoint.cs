/*
 * Marks a position ScenePart.GetRolePos returns for roles of matching roleType.
 */
using UnityEngine;

public class PositionPoint : MonoBehaviour
{
	public PlayerType roleType;
}
