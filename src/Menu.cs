/*
 * Holds references to the menu's buttons and titles object, and has no behaviour.
 */
using UnityEngine;

public class Menu : MonoBehaviour
{
    [Tooltip("Кнопки меню, которые прячем при победе")]
    public GameObject[] Buttons;
    [Tooltip("Титры после победы над боссом")]
    public GameObject TitleGo;
}
