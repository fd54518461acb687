/*
 * Empty marker whose transforms ScenePart.GetSafePos collects.
 */
using UnityEngine;

public class SafePoint : MonoBehaviour
{
}
