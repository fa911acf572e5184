/*
 * Runs the credits screen. Exit is ignored for the first 10 seconds, and at 30 seconds it is
 * called automatically.
 */
using UnityEngine;

public class Titles : MonoBehaviour
{
    public ResultsGame RG;
    float _timeFreez = 10;
    float _timeAutoExit = 30;
    public void Exit()
    {   
        if(_timeFreez <= 0)
        {
            GetComponent<Animator>().Play("Exit");
            Invoker.InvokeDelayed(new Invokable(Ext), 1);
        }       
    }
    void Ext()
    {
        RG.ExitToMenu();
    }
    void  Update()
    {
        // Unscaled time keeps both timers running even when timeScale is 0.
        _timeFreez -= Time.unscaledDeltaTime;
        _timeAutoExit -= Time.unscaledDeltaTime;
        if(_timeAutoExit <=0)
        {
            // Pushing the timer far out keeps Exit from being called every frame.
            _timeAutoExit = 1000;
            Exit();
        }
    }
}
