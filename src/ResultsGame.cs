/*
 * Returns to the menu by resetting the time scale to 1 and loading scene 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ResultsGame : MonoBehaviour
{
    public void ExitToMenu()
    {
        Time.timeScale = 1;
        SceneManager.LoadScene(0);
    }
}
