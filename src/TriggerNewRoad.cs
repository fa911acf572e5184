/*
 * Moves the Road object 150 units up in local space each time the player enters this trigger.
 */
using UnityEngine;

public class TriggerNewRoad : MonoBehaviour
{
    public GameObject Road;
    
    private void OnTriggerEnter(Collider other) 
    {
        if(other.tag == "Player")
        {
            Road.transform.localPosition = new Vector3(Road.transform.localPosition.x, Road.transform.localPosition.y + 150f, Road.transform.localPosition.z);
        } 
    }
}
