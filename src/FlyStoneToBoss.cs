/*
 * Moves the stone straight at the boss at 35 units per second each physics step. Destroy stops it,
 * plays its break animation and removes it a second later, while the boss calls Dest to remove it
 * at once.
 */
using UnityEngine;

public class FlyStoneToBoss : MonoBehaviour
{

    [HideInInspector]
    public Transform BossTr;
    Transform Tr;
    [HideInInspector]
    public bool Flying = true;

    void Start()
    {
        Tr = GetComponent<Transform>();
        BossTr = GameObject.FindGameObjectWithTag("Boss").GetComponent<Transform>();
    }

    public void Destroy()
    {
        Flying = false;
        GetComponent<Animator>().Play("Play");
        Invoke("Dest", 1);
    }
    public void Dest()
    {
        Destroy(gameObject);
    }

    private void FixedUpdate() 
    {
        if(Flying)
        {
            Vector3 v = BossTr.position - Tr.position;
            v.Normalize();
            Tr.Translate(v * 35 * Time.deltaTime);
        }
    }
}
