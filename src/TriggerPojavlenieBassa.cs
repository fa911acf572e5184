/*
 * On the player's entry, plays the camera's Boss animation, shows and starts the boss, then
 * removes this trigger so it runs only once.
 */
using UnityEngine;

public class TriggerPojavlenieBassa : MonoBehaviour
{
    public Boss BossScr;
    private void OnTriggerEnter(Collider other) 
    {
        if(other.tag == "Player")
        {
            other.gameObject.GetComponent<PlayerController>().PointTargetCameraForBoss.Play("Boss");
            BossScr.SprBoss.enabled = true;
            BossScr.Active = true;
            Destroy(gameObject);
        }
    }
}
