using SA.CrossPlatform.GameServices;
using UnityEngine;

// What the menu sets before the level: the level in play and its try count; the player is signed in.
PlayerPrefs.SetInt("LevelInProcess", 7);
PlayerPrefs.SetInt("AmountPlayingInLevel7", 3);
UM_GameService.SignInClient.PlayerInfo.State = UM_PlayerState.SignedIn;

if(!Level.Build().Play(30000))
{
    Debug.Log("The game did not quit within 600 s of game time.");
    return 1;
}
return 0;
