/*
 * Builds a playable boss level in code and then drives it frame by frame. Build creates the sound
 * manager, a canvas with the menu and titles, the player with its button animators, five prefabs,
 * the boss, the road with its triggers and a trigger far behind the start, and it wires each
 * script's fields to the objects made here. Play then advances fixed 0.02 s frames through Loop
 * and acts for the user: it presses the revert button whenever that button's animator is in state
 * Dob, and when scene 0 loads it builds the menu and presses Escape. Play returns whether
 * Application.Quit was reached.
 */
using UnityEngine;

/// <summary>
/// Builds the boss level as its scene file would, through the engine stand-in, and plays it.
/// The tests play the same level.
/// </summary>
public class Level
{
    public PlayerController PC;
    public Boss BossScr;
    public Menu Menus;
    public TriggerStartGameForBoss RoadStart;
    public GameObject Road, BossTrigger, Stone, RevertStone, Coin, Laser;

    /// <summary>
    /// SetParent runs before localPosition is assigned, so X and Y are offsets from the parent, or
    /// world coordinates when Parent is null; Make("LeftWall", ..., Road, -4) puts the wall 4 left
    /// of the road.
    /// </summary>
    static GameObject Make(string Name, string Tag = "Untagged", GameObject Parent = null, float X = 0, float Y = 0)
    {
        GameObject Go = new GameObject(Name) { tag = Tag };
        Go.transform.SetParent(Parent?.transform);
        Go.transform.localPosition = new Vector3(X, Y, 0);
        return Go;
    }
    /// <summary>
    /// Returns the Animator rather than the object, so callers that need the object take its
    /// gameObject.
    /// </summary>
    static Animator Anim(string Name, GameObject Parent)
    {
        return Make(Name, "Untagged", Parent).AddComponent<Animator>();
    }
    /// <summary>
    /// Size is the full extent, so Box(Go, 8, 1) reaches 4 to each side of the object and 0.5 above
    /// and below it.
    /// </summary>
    static BoxCollider Box(GameObject Go, float X, float Y)
    {
        BoxCollider Col = Go.AddComponent<BoxCollider>();
        Col.size = new Vector3(X, Y, 1);
        return Col;
    }

    public static Level Build()
    {
        Level L = new Level();

        // PlayerController.Start finds this object by the VolumeManager tag, so the tag must
        // match.
        GameObject Sound = Make("SoundManager", "VolumeManager");
        SoundManager SM = Sound.AddComponent<SoundManager>();
        // Two separate sources: SoundManager plays effects as one-shots on the first and puts the
        // win music on the second.
        SM.SoundSource = Sound.AddComponent<AudioSource>();
        SM.MusicSource = Sound.AddComponent<AudioSource>();
        SM.WinMusic = new AudioClip { name = "WinMusic" };

        GameObject Canvas = Make("Canvas", "Canvas");
        L.Menus = Canvas.AddComponent<Menu>();
        L.Menus.Buttons = new GameObject[] { Make("ButtonRestart", "Untagged", Canvas), Make("ButtonMenu", "Untagged", Canvas) };
        L.Menus.TitleGo = Make("Titles", "Untagged", Canvas);
        L.Menus.TitleGo.AddComponent<Titles>().RG = L.Menus.TitleGo.AddComponent<ResultsGame>();
        L.Menus.TitleGo.AddComponent<Animator>();
        L.Menus.TitleGo.SetActive(false);
        Make("Analytics", "Analytics").AddComponent<Analytics>();

        GameObject Player = Make("Player", "Player");
        Player.AddComponent<Rigidbody>();
        Player.AddComponent<BoxCollider>();
        L.PC = Player.AddComponent<PlayerController>();
        // FixedUpdate sets the velocity to this value along up, so the player moves 10 units a
        // second, or 0.2 per 0.02 s frame.
        L.PC.SpeedForward = 10;
        L.PC.SpeedForwardUskorenie = 5;
        L.PC.ButtonPause = Anim("ButtonPause", Canvas).gameObject;
        L.PC.LeftSideButton = Anim("LeftSideButton", Canvas).gameObject;
        L.PC.RightSideButton = Anim("RightSideButton", Canvas).gameObject;
        L.PC.AnimButStoneRevert = Anim("ButtonStoneRevert", Canvas);
        // A child of the player, so its position follows the player's.
        L.PC.PointTargetCameraForBoss = Anim("CameraTarget", Player);
        L.PC.GravityLineRenderer = Make("GravityLine", "Untagged", Player).AddComponent<LineRenderer>();
        L.PC.CamToPlayer = Make("Camera").AddComponent<CamToPlayer>();

        // The prefabs: assets outside the scene.
        L.Stone = Loop.Prefab("Stone");
        L.Stone.tag = "EnemyStone";
        DamageEnemy D = L.Stone.AddComponent<DamageEnemy>();
        D.AnimDestroy = L.Stone.AddComponent<Animator>();
        D.BoxCol = new BoxCollider[0];
        D.SpherCol = new SphereCollider[] { L.Stone.AddComponent<SphereCollider>() };
        D.RoditelForDestroy = L.Stone;
        D.TimeToDestroyed = 0.5f;
        D.SoundForDestroyed = new AudioClip { name = "StoneBreak" };

        GameObject FlyStone = Loop.Prefab("FlyStone");
        FlyStone.tag = "RevertStone";
        // Reached only through RevertStoneBoss.StoneFlyToBoss, which ButtonStoneRevert
        // instantiates at the position of the reverted stone.
        FlyStone.AddComponent<FlyStoneToBoss>();
        FlyStone.AddComponent<Animator>();
        FlyStone.AddComponent<BoxCollider>();

        L.RevertStone = Loop.Prefab("RevertStone");
        L.RevertStone.tag = "EnemyStone";
        D = L.RevertStone.AddComponent<DamageEnemy>();
        D.AnimDestroy = L.RevertStone.AddComponent<Animator>();
        D.BoxCol = new BoxCollider[] { L.RevertStone.AddComponent<BoxCollider>() };
        D.SpherCol = new SphereCollider[0];
        D.RoditelForDestroy = L.RevertStone;
        D.OnlyBoss = true;
        // The zone that offers the revert button spans the road.
        GameObject Zone = Make("RevertZone", "Untagged", L.RevertStone);
        Box(Zone, 8, 1);
        Zone.AddComponent<RevertStoneBoss>().StoneFlyToBoss = FlyStone;

        L.Coin = Loop.Prefab("Coin");
        L.Coin.tag = "Money";
        L.Coin.AddComponent<SphereCollider>();

        L.Laser = Loop.Prefab("Laser");
        L.Laser.tag = "Laser";
        L.Laser.AddComponent<Animator>();
        L.Laser.AddComponent<BoxCollider>();
        // A child of the laser, so each instantiated laser gets its own end object instead of
        // sharing the prefab's.
        L.Laser.AddComponent<EnemyLaser>().Target = Make("LaserEnd", "Untagged", L.Laser);

        // The boss stands 35 units beyond the boss trigger, and its renderer, animator and
        // collider start disabled, so it is hidden and does not trigger at first.
        GameObject BossGo = Make("Boss", "Boss", null, 0, 40);
        L.BossScr = BossGo.AddComponent<Boss>();
        L.BossScr.BossGo = BossGo;
        BossGo.AddComponent<SpriteRenderer>().enabled = false;
        BossGo.AddComponent<Animator>().enabled = false;
        BossGo.AddComponent<Rigidbody>();
        BossGo.AddComponent<BoxCollider>().enabled = false;
        L.BossScr.MaxSize = 5;
        L.BossScr.MaxDistanceOtdalenija = 30;
        L.BossScr.Pulja = new GameObject[] { L.Stone };
        L.BossScr.ColorPulja = L.RevertStone;
        L.BossScr.TimeToFire = new Vector2[] { new Vector2(1, 2), new Vector2(1, 2), new Vector2(1, 2) };
        L.BossScr.AmountRespawnStone = new int[] { 3, 4, 5 };
        L.BossScr.ChastotaVystrelaColor = 2;
        L.BossScr.RespawnTimeBetweenStones = 0.3f;
        L.BossScr.MoneyGo = L.Coin;
        L.BossScr.AmountRespawnMoney = new int[] { 10, 15, 20 };
        L.BossScr.AudForDamage = new AudioClip { name = "BossDamage" };
        L.BossScr.RayGo = L.Laser;
        L.BossScr.DamageEffectGO = Make("DamageEffect", "Untagged", BossGo);
        L.BossScr.DamageEffectGO.SetActive(false);
        L.BossScr.DamageEffectGoTwo = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            L.BossScr.DamageEffectGoTwo[i] = Make("Explosion" + i, "Untagged", BossGo);
            L.BossScr.DamageEffectGoTwo[i].SetActive(false);
        }
        L.BossScr.Roditel = Make("Stones").transform;
        L.BossScr.StartPointForRay = Make("RayStart", "Untagged", BossGo).transform;
        L.BossScr.EndPointForRay = new Transform[4];
        for (int i = 0; i < 4; i++)
        {
            // x = i * 2 - 3 gives -3, -1, 1 and 3, all inside the walls at -4 and 4, at world y 40
            // - 25 = 15.
            L.BossScr.EndPointForRay[i] = Make("RayEnd" + i, "Untagged", BossGo, i * 2 - 3, -25).transform;
        }

        // The road: its start hands the player its direction, its far trigger moves it ahead.
        L.Road = Make("Road");
        Box(L.Road, 8, 2);
        L.RoadStart = L.Road.AddComponent<TriggerStartGameForBoss>();
        L.RoadStart.NapravlenieString = "Up";
        L.RoadStart.LeftWall = Make("LeftWall", "Untagged", L.Road, -4).transform;
        L.RoadStart.RightWall = Make("RightWall", "Untagged", L.Road, 4).transform;
        L.RoadStart.FirstPointOpora = Make("FirstPointOpora", "Untagged", L.Road, 0, 1);
        // Starting at y 0 with a unit collider, the player overlaps this 8 by 1 box once its y
        // passes 99, about 9.9 s in at speed 10.
        GameObject NewRoad = Make("NewRoadTrigger", "Untagged", L.Road, 0, 100);
        Box(NewRoad, 8, 1);
        NewRoad.AddComponent<TriggerNewRoad>().Road = L.Road;

        // Overlap starts once the player's y passes 4 (half heights 0.5 + 0.5 = 1), after about 21
        // frames, or 0.42 s.
        L.BossTrigger = Make("BossTrigger", "Untagged", null, 0, 5);
        Box(L.BossTrigger, 8, 1);
        L.BossTrigger.AddComponent<TriggerPojavlenieBassa>().BossScr = L.BossScr;

        // Sits 50 units behind the start, and its 20 unit width covers the road and the walls
        // beside it.
        GameObject Deact = Make("DeactStone", "End", null, 0, -50);
        Box(Deact, 20, 1);
        Deact.AddComponent<DeactStoneBahindPlayer>().PlayerTr = Player.transform;
        return L;
    }

    /// <summary>
    /// The menu scene: the main menu showing, with the back key's script.
    /// </summary>
    public static GameObject BuildMenu()
    {
        GameObject WinOsnMenu = Make("WinOsnMenu");
        Make("ButtonBack").AddComponent<ButtonBack>().WinOsnMenu = WinOsnMenu;
        return WinOsnMenu;
    }

    /// <summary>
    /// Plays frames of 0.02 s. The player's finger presses the revert button when it shows; when the
    /// menu loads, it presses the back key. True when the game quit within MaxFrames.
    /// </summary>
    public bool Play(int MaxFrames)
    {
        // Stops at the quit or after MaxFrames; 30000 frames of 0.02 s are 600 s of game time.
        for (int i = 0; i < MaxFrames && !Loop.Quit; i++)
        {
            Loop.Frame(0.02f);
            // The implicit bool check skips this test once the player is destroyed;
            // ButtonStoneRevert plays Ubr on the button, so each showing of Dob gets one press.
            if(PC && PC.AnimButStoneRevert.GetCurrentAnimatorStateInfo(0).IsName("Dob"))
            {
                PC.ButtonStoneRevert();
            }
            // ResultsGame.ExitToMenu loads scene 0; clearing LoadedScene keeps the menu from being
            // rebuilt on every later frame, and Escape reads as pressed only during the next
            // frame.
            if(Loop.LoadedScene == 0)
            {
                Loop.LoadedScene = null;
                BuildMenu();
                Loop.Press(KeyCode.Escape);
            }
        }
        return Loop.Quit;
    }
}
