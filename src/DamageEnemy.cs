/*
 * Breaks an enemy on request. DestroyVoid plays its destroy animation, turns off every listed
 * collider, plays the optional sound and deletes RoditelForDestroy after TimeToDestroyed seconds.
 * DeactStoneBahindPlayer reads OnlyBoss to tell revert stones apart.
 */
using UnityEngine;

public class DamageEnemy : MonoBehaviour
{
    public int Damage;
    public Animator AnimDestroy;
    public BoxCollider [] BoxCol;
    public SphereCollider[] SpherCol;
    public GameObject RoditelForDestroy;
    [Tooltip("Время чеерз которое закончится анимация разрушения врага и можно удалять объект со сцены, Как правиль нужно указывать время равное времени воспроизведеня анимации разрушения")]
    public float TimeToDestroyed;

    [Tooltip("Звук для уничтожения врага")]
    public AudioClip SoundForDestroyed;
    SoundManager SM;

    [Tooltip("Активируем только на камне который можно развернуть к боссу")]
    public bool OnlyBoss;

    void Start()
    {
        SM = GameObject.FindGameObjectWithTag("VolumeManager").GetComponent<SoundManager>();
    }

    public void DestroyVoid()
    {      
        AnimDestroy.Play("Play");

        // Empty collider arrays are skipped, so an enemy may list only boxes, only spheres or
        // neither.
        if(BoxCol.Length != 0)
        {
             for (int i = 0; i < BoxCol.Length; i++)
            {
                BoxCol[i].enabled = false;
            }
        }
        if(SpherCol.Length != 0)
        {
             for (int i = 0; i < SpherCol.Length; i++)
            {
                SpherCol[i].enabled = false;
            }
        }
        if(SoundForDestroyed)
        {
            SM.PlaySounds(SoundForDestroyed);
        }
        Invoke("DesrGo", TimeToDestroyed);
    }
    void DesrGo()
    {
        // Removes the object set in RoditelForDestroy rather than this component's own object, so
        // the whole enemy goes.
        Destroy(RoditelForDestroy);
    }
}
