/*
 * Holds the camera's follow flags and a road transform, and has no behaviour.
 */
using UnityEngine;

public class CamToPlayer : MonoBehaviour
{
    [Tooltip("Камера следует за игроком по вертикальной дороге")]
    public bool Up;
    [Tooltip("Камера следует за игроком по горизонтальной дороге")]
    public bool Side;
    [HideInInspector]
    public Transform TargetRoad;
}
