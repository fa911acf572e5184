/*
 * Runs callbacks after a delay in unscaled time. InvokeDelayed creates one Invoker object on first
 * use and appends the call and its seconds to two parallel lists. Each Update subtracts the
 * frame's unscaled time from every entry, then removes and calls those at zero or below. It walks
 * backwards, so removing an entry never skips the next one.
 */
using System.Collections.Generic;
using UnityEngine;

public delegate void Invokable();

public class Invoker : MonoBehaviour
{
    static Invoker Instance;
    List<Invokable> Calls = new List<Invokable>();
    List<float> Times = new List<float>();

    /// <summary>
    /// Calls back after Seconds of unscaled time, so it runs while the game is paused.
    /// </summary>
    public static void InvokeDelayed(Invokable Call, float Seconds)
    {
        if(Instance == null)
        {
            Instance = new GameObject("Invoker").AddComponent<Invoker>();
        }
        Instance.Calls.Add(Call);
        Instance.Times.Add(Seconds);
    }
    void Update()
    {
        for (int i = Calls.Count - 1; i >= 0; i--)
        {
            Times[i] -= Time.unscaledDeltaTime;
            if(Times[i] <= 0)
            {
                Invokable Call = Calls[i];
                Calls.RemoveAt(i);
                Times.RemoveAt(i);
                Call();
            }
        }
    }
}
