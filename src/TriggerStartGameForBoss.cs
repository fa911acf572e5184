/*
 * Sets the player up for the boss road on entry. Awake turns NapravlenieString into left and right
 * turn angles, and OnTriggerEnter passes the heading, the wall positions, the first anchor point
 * and those angles to PlayerController. It also points the player's camera at this trigger, in
 * vertical mode for Up or Down and in side mode for Left or Right.
 */
using UnityEngine;

public class TriggerStartGameForBoss : MonoBehaviour
{
    //Для Босса

    public string NapravlenieString;
    public Transform LeftWall;
    public Transform RightWall;
    int LeftSideButton;
    int RightSideButton;
    [Tooltip("В этом скрипте хранится только первая точка опоры, чтобы при старте сцены передать в игрока первую точку опоры т.к. она ему обязательно нужна, но иначе никак не поулчает")]
    public GameObject FirstPointOpora;

    void Awake()
    {
        // These are the turn angles for the side buttons, left and right from each heading. Any
        // other string leaves both at 0.
        if(NapravlenieString == "Up")
        {
            LeftSideButton = 90;
            RightSideButton = 270;            
        }
        else if(NapravlenieString == "Left")
        {
            LeftSideButton = 180;
            RightSideButton = 0;
        }
        else if(NapravlenieString == "Down")
        {
            LeftSideButton = 270;
            RightSideButton = 90;
        }
        else if(NapravlenieString == "Right")
        {
            LeftSideButton = 0;
            RightSideButton = 180;
        }
    }

    /// <summary>
    /// Only an object tagged Player is handled, and it must carry a PlayerController.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Player")
        {
            PlayerController PC = other.GetComponent<PlayerController>();
            PC.NapravlenieString = NapravlenieString;
            // Positions are copied at entry time, so moving the walls later does not change what
            // the player holds.
            PC.LeftWallForAnchor = LeftWall.position;
            PC.RightWallForAnchor = RightWall.position;
            PC.VyravnivanieVector = FirstPointOpora.transform;
            PC.NewAngleLeft = LeftSideButton;
            PC.NewAngleRight = RightSideButton;
            PC.NewAngleBool = true;
            // A heading that matches none of the four names still passes the angles, but leaves
            // the camera settings unchanged.
            if(NapravlenieString == "Up" || NapravlenieString == "Down")
            {
                PC.CamToPlayer.Up = true;
                PC.CamToPlayer.Side = false;
                PC.CamToPlayer.TargetRoad = gameObject.transform;
            }
            else if(NapravlenieString == "Left" || NapravlenieString == "Right")
            {
                PC.CamToPlayer.Up = false;
                PC.CamToPlayer.Side = true;
                PC.CamToPlayer.TargetRoad = gameObject.transform;
            }      
        }
    }
}
