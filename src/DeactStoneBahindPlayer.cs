/*
 * Follows 50 units below the player and removes what falls past it: stones, lasers through
 * EnemyLaser.Destroy, and coins. When a revert stone passes outside phase 2, it reloads the boss
 * fire timer, which RespawnRevertStone had parked.
 */
using UnityEngine;

public class DeactStoneBahindPlayer : MonoBehaviour
{
    Boss BossScr;
    public Transform PlayerTr;

    void Start()
    {
       BossScr = GameObject.FindGameObjectWithTag("Boss").GetComponent<Boss>(); 
    }

    private void OnTriggerEnter(Collider other) 
    {
        if(other.tag == "EnemyStone")
        {
           if(other.GetComponent<DamageEnemy>().OnlyBoss)
           { 
               if(BossScr.UsedShagBoss != 2)
               {
                   BossScr.UsedTimeFire = Random.Range(BossScr.TimeToFire[BossScr.UsedShagBoss].x, BossScr.TimeToFire[BossScr.UsedShagBoss].y);
               }
           }
            Destroy(other.gameObject);
        } 
        else if (other.tag == "Laser")
        {
            other.GetComponent<EnemyLaser>().Destroy();
        }
        else if(other.tag == "Money")
        {
            Destroy(other.gameObject); 
        }
    }

    void Update()
    {
        transform.position = new Vector3(PlayerTr.position.x, PlayerTr.position.y - 50, PlayerTr.position.z);
    }
}
