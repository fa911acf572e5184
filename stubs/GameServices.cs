// Stand-in for the game-service plug-in (sign-in and achievements), which is not on these machines.
// It starts signed out; the host or a test sets the state; Unlock succeeds only while signed in.
using System;
using UnityEngine;

namespace SA.Foundation.Templates
{
    public class SA_Result
    {
        public bool IsSucceeded { get; }
        public SA_Result(bool succeeded) { IsSucceeded = succeeded; }
    }
}

namespace SA.CrossPlatform.GameServices
{
    using SA.Foundation.Templates;

    public enum UM_PlayerState { SignedOut, SignedIn }

    public class UM_PlayerInfo
    {
        public UM_PlayerState State = UM_PlayerState.SignedOut;
    }

    public class UM_SignInClient
    {
        public UM_PlayerInfo PlayerInfo = new UM_PlayerInfo();
    }

    public class UM_AchievementsClient
    {
        public void Unlock(string achievementId, Action<SA_Result> callback)
        {
            bool Ok = UM_GameService.SignInClient.PlayerInfo.State == UM_PlayerState.SignedIn;
            Debug.Log($"{Time.time,8:F2}  game service: achievement {achievementId} " + (Ok ? "unlocked" : "refused, signed out"));
            callback(new SA_Result(Ok));
        }
    }

    public static class UM_GameService
    {
        public static UM_SignInClient SignInClient = new UM_SignInClient();
        public static UM_AchievementsClient AchievementsClient = new UM_AchievementsClient();
    }
}
