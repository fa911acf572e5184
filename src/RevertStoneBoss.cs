/*
 * Offers a revert stone to the player. On the player's entry, it hands the parent object to
 * PlayerController and shows the revert button; half a second later it hides the button and
 * disables this trigger, so this happens once. An End trigger removes the parent.
 */
using UnityEngine;

public class RevertStoneBoss : MonoBehaviour
{
    [HideInInspector]
    public Boss BossScr;
    [HideInInspector]
    public Transform BossTr;
    [HideInInspector]
    public Transform RoditelTr;

    [Tooltip("При нажатии на кнопку респавним камень который полетит к боссу и при этом текущий камень полностью уничтожаем")]
    public GameObject StoneFlyToBoss;

    PlayerController PC;

    void Start()
    {
        RoditelTr = gameObject.transform.parent;
    }
    private void OnTriggerEnter(Collider other) 
    {
        if(other.tag == "Player")  
        {
            PC = other.GetComponent<PlayerController>();          
            PC.StoneToRevert = gameObject.transform.parent.gameObject;
            PC.AnimButStoneRevert.Play("Dob");
            Invoke("HideButRevert", 0.5f);
        }
        else if(other.tag == "End")
        {
            Destroy(RoditelTr.gameObject);
        }
    }
    void HideButRevert()
    {
        PC.AnimButStoneRevert.Play("Ubr");
        GetComponent<BoxCollider>().enabled = false;
    }
}
