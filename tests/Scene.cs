using System;
using System.IO;
using SA.CrossPlatform.GameServices;
using UnityEngine;
using Xunit;

// The stand-in's scene is one static world: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Scene
{
    // The start's level in a cleared scene, signed out, with no saved values.
    public static Level Fresh()
    {
        Loop.Clear();
        PlayerPrefs.DeleteAll();
        UM_GameService.SignInClient.PlayerInfo.State = UM_PlayerState.SignedOut;
        UnityEngine.Random.InitState(7);
        return Level.Build();
    }

    public static void Run(float Seconds)
    {
        for (int i = 0; i < Math.Round(Seconds / 0.02f); i++) Loop.Frame(0.02f);
    }

    // Runs frames until Cond holds, at most Max seconds; returns the seconds it took.
    public static float Until(Func<bool> Cond, float Max)
    {
        int i = 0;
        for (; !Cond(); i++)
        {
            Assert.True(i * 0.02f < Max, "not reached within " + Max + " s");
            Loop.Frame(0.02f);
        }
        return i * 0.02f;
    }

    public static bool Is(Component C, string State)
    {
        return C.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName(State);
    }

    public static StringWriter Screen()
    {
        var Out = new StringWriter();
        Console.SetOut(Out);
        return Out;
    }
}
