/*
 * Plays the Destroy animation on this object's Animator when StartAutoDestroy is called, then
 * removes the object TimeDestoryed seconds later.
 */
using UnityEngine;

public class AutoDestroy : MonoBehaviour
{
    Animator Anim;

    [Tooltip("Время анимации самоуничтожения, после которой нужно вообще удалить объект со сцены")]
    public float TimeDestoryed;
    public void StartAutoDestroy()
    {
        Anim = gameObject.GetComponent<Animator>();
        Anim.Play("Destroy");
        Invoke("Destr", TimeDestoryed);
    }

    void Destr()
    {
        Destroy(gameObject);
    }
}
