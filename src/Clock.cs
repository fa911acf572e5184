/*
 * Holds only settings: how long and how strongly time slows for enemy objects.
 */
using UnityEngine;

public class Clock : MonoBehaviour
{
    [Tooltip("время на сколько останавливаем отсчет времени")]
    public float TimeFreeze;
    [Tooltip("Как сильно будет замедляться время для вражеских объектов, где 0 - полная остановка, а 1 - вообще без замедления")]
    public float PowerFreez;
}
