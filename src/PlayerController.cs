/*
 * Moves the player and handles the revert button. Start caches the SoundManager, found by the
 * VolumeManager tag, and the Rigidbody, so both must exist when the player starts. Each
 * FixedUpdate overwrites the velocity: SpeedForward along up, or zero once OstanovkaPlayer is set.
 * ButtonStoneRevert needs StoneToRevert to be set to an object that has a RevertStoneBoss in its
 * tree.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    [Tooltip("Скорость бега игрока вперед")]
    public float SpeedForward;
    [Tooltip("На сколько босс может ускориться, чтобы не отстать от игрока")]
    public float SpeedForwardUskorenie;
    public int UsedHelth;
    [HideInInspector]
    public bool VyravnivanieInFinish;
    [HideInInspector]
    public bool AutoDestruction;
    [HideInInspector]
    public bool StartOtsctetTimeHelth;
    [HideInInspector]
    public bool OstanovkaPlayer;
    [HideInInspector]
    public bool BreckSpeed;

    public GameObject ButtonPause;
    public GameObject LeftSideButton;
    public GameObject RightSideButton;
    [Tooltip("Линия гравитации, которую выключаем на финише")]
    public LineRenderer GravityLineRenderer;
    [HideInInspector]
    public SoundManager SM;

    [HideInInspector]
    public GameObject StoneToRevert;
    [Tooltip("Аниматор кнопки, которая разворачивает камень к боссу")]
    public Animator AnimButStoneRevert;
    public Animator PointTargetCameraForBoss;
    public CamToPlayer CamToPlayer;

    [HideInInspector]
    public string NapravlenieString;
    [HideInInspector]
    public Vector3 LeftWallForAnchor;
    [HideInInspector]
    public Vector3 RightWallForAnchor;
    [HideInInspector]
    public Transform VyravnivanieVector;
    [HideInInspector]
    public int NewAngleLeft;
    [HideInInspector]
    public int NewAngleRight;
    [HideInInspector]
    public bool NewAngleBool;

    Rigidbody rb;

    void Start()
    {
        SM = GameObject.FindGameObjectWithTag("VolumeManager").GetComponent<SoundManager>();
        rb = GetComponent<Rigidbody>();
    }
    void FixedUpdate()
    {
        // Runs along its up axis until the finish stops it.
        if(!OstanovkaPlayer)
        {
            // Set again on every physics step, so any other change to the velocity lasts only
            // until the next step; at speed 10 that is 0.2 units per 0.02 s step.
            rb.velocity = transform.up * SpeedForward;
        }
        else
        {
            rb.velocity = new Vector3(0, 0, 0);
        }
    }
    public void DeactGravityLineRendererVoid()
    {
        GravityLineRenderer.enabled = false;
    }
    /// <summary>
    /// The revert button: the stone on offer is swapped for a copy of its StoneFlyToBoss, which
    /// flies back at the boss, and the button hides.
    /// </summary>
    public void ButtonStoneRevert()
    {
        // GetComponentInChildren searches the stone and its children, so the RevertStoneBoss may
        // sit on a child, as on the level's RevertZone; the copy takes the stone's position before
        // the stone is destroyed.
        GameObject Stone = Instantiate(StoneToRevert.GetComponentInChildren<RevertStoneBoss>().StoneFlyToBoss);
        Stone.transform.position = StoneToRevert.transform.position;
        Destroy(StoneToRevert);
        AnimButStoneRevert.Play("Ubr");
    }
}
