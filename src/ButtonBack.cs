/*
 * Quits the app when Escape is pressed while the WinOsnMenu object is active.
 */
using UnityEngine;

public class ButtonBack : MonoBehaviour
{
    public GameObject WinOsnMenu;
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Escape) && WinOsnMenu.activeInHierarchy)
        {
            Application.Quit();
        }
    }
}
