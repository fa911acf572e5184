using UnityEngine;

public class EnemyLaser : MonoBehaviour
{
    [Tooltip("Конец луча, его ставит босс")]
    public GameObject Target;

    /// <summary>
    /// Plays the break animation and removes the laser after 1 s.
    /// </summary>
    public void Destroy()
    {
        GetComponent<Animator>().Play("Destroy");
        Invoke("Dest", 1);
    }
    void Dest()
    {
        Destroy(gameObject);
    }
}
