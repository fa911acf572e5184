/*
 * Runs a boss fight. The boss fades in while growing, then keeps a set lead ahead of the player by
 * adjusting its rigidbody velocity, fires volleys of stones at its own height and, in phase 2,
 * alternates volleys with laser rays. Revert stones can be sent back by the player; when one
 * enters the trigger, OnTriggerEnter plays damage and DeactDamageEffect calls DobDamage two
 * seconds later. Every third hit advances the phase, plays a chain of explosions, hides the boss
 * and drops coins; the ninth hit ends the fight and opens the win screen. Other scripts read and
 * write Active, SprBoss, UsedShagBoss and UsedTimeFire.
 */
using UnityEngine;
using SA.CrossPlatform.GameServices;
using SA.Foundation.Templates;
public class Boss : MonoBehaviour
{
    public GameObject BossGo;
    Transform BossTr;

    /// <summary>
    /// Set by TriggerPojavlenieBassa. Growth, firing and movement in Update run only while it is
    /// true, and DobDamage clears it on the ninth hit.
    /// </summary>
    [HideInInspector]
    public bool Active;
    [HideInInspector]
    public bool UvelSize;
    /// <summary>
    /// Side length the sprite reaches at the end of the fade-in. Growth runs at 1.25 units per
    /// second, so a MaxSize of 10 takes 8 seconds.
    /// </summary>
    [Range(1,30)]
    public float MaxSize;
    float Size;

    PlayerController PC;
    /// <summary>
    /// The current boost and slowdown terms added to SpeedForward in Update; each is clamped
    /// between 0 and its cap below.
    /// </summary>
    float UsedSpeedUskorenie;
    float UsedSpeedZamedlenie;
    float SpeedForward;
    float SpeedUskorenie;
    float SpeedZamedlenie;
    /// <summary>
    /// Target vertical lead of the boss over the player in world units, used by Update to choose
    /// between boost and slowdown.
    /// </summary>
    public float MaxDistanceOtdalenija;
    Transform PlayerTr;
    Rigidbody rb;
    /// <summary>
    /// Volley counter compared with ChastotaVystrelaColor to decide when a revert stone comes out;
    /// it is reset to 1 after a standalone revert stone.
    /// </summary>
    int NumberFire = 1;
    [Tooltip("Массив стандартных пуль")]
    public GameObject[] Pulja;  
    [Tooltip("Пуля которую можно развернуть в сторону босса")]
    public GameObject ColorPulja;
    [Header("Время МИН и МАКС для рандомного отступа между выстрелами в секундах")]
    public Vector2[] TimeToFire;
    [Tooltip("Сколько должно одновременно респавниться камней на каждом из этапов атаки босса")]
    public int [] AmountRespawnStone;
    [HideInInspector]
    public int UsedAmountRespawnStone;

    /// <summary>
    /// Countdown to the next volley. It is parked at 100 while a revert stone or a ray sequence is
    /// out, and it is reloaded by DobDamage, ShowBoss, the ray sequence or DeactStoneBahindPlayer.
    /// </summary>
    [HideInInspector]
    public float UsedTimeFire;
    [Tooltip("Какой каждый выстрел будет произведен цветной пулей. 1 - каждый раз будет цветная пуля, 10 - каждая десятая пуля будет цветной")]
    [Range(1,10)]
    public int ChastotaVystrelaColor;

    [HideInInspector]
    public SpriteRenderer SprBoss;
    float ColorAlfa;
    
    [HideInInspector]
    public int HelthBoss;
    [HideInInspector]
    public int UsedShagBoss;
    [Tooltip("отрезок времени разделяющее между респавном камней в одной атаке босса")]
    public float RespawnTimeBetweenStones;
    /// <summary>
    /// Gap countdown between stones within one volley. It starts at 0, so the first stone of the
    /// first volley appears on the frame the volley timer runs out.
    /// </summary>
    float UsedRespawnTimeBetweenStones;  

    Animator Anim;
    /// <summary>
    /// While true, the volley countdown is frozen; it is set on a phase change and cleared by
    /// ShowBoss.
    /// </summary>
    bool HideBossForMoney;

    [Tooltip("Префаб монетки дял респавна после нанесения 3-го урона боссу")]
    public GameObject MoneyGo;
    [Tooltip("Сколько монет нужно респавнить на каждом из этапов")]
    public int[] AmountRespawnMoney;
    
    [Tooltip("Звук для нанесения боссу уровна")]
    public AudioClip AudForDamage;
    [Tooltip("Звук для нанесения боссу уровна")]
    public AudioClip AudForDamageTwo;
    [Tooltip("Звук для нанесения боссу уровна")]
    public AudioClip AudDamageThree;
    SoundManager SM;

    public GameObject RayGo;
    /// <summary>
    /// In phase 2, marks that a revert stone is already out in this cycle, so that no second one is
    /// mixed in.
    /// </summary>
    bool RespawnRevertStoneBool;

    Menu Menus;
    public GameObject DamageEffectGO;
    public GameObject DamageEffectGoThree;
    public GameObject[] DamageEffectGoTwo;
    /// <summary>
    /// Explosion sequence state: NumberExplosion effects are shown one by one, and
    /// _timeWaitToExplosions is the gap between them.
    /// </summary>
    bool ActiveExplosions;
    int NumberExplosion;
    int UsedNumberExplosion;
    float _timeWaitToExplosions;

    public Transform Roditel;
    public Transform StartPointForRay;
    public Transform [] EndPointForRay;
    /// <summary>
    /// Ray sequence state. UsedRayGo keeps up to four live lasers, and ShagForRay cycles 0, 1, 2,
    /// firing single rays on 0 and 1 and all four at once on 2.
    /// </summary>
    bool RayBool;
    float _timeForLifeRay;
    float _timeForIdleRay;
    int NumberUsedRay;
    GameObject[] UsedRayGo = new GameObject [4];
    bool RespawnNewRay;
    int ShagForRay;


    Analytics FireBaseAnalytics;
    /// <summary>
    /// Scene objects are looked up by tag, so objects tagged Player, VolumeManager, Canvas and
    /// Analytics must exist when the boss starts.
    /// </summary>
    void Start()
    {
        SprBoss = GetComponent<SpriteRenderer>();
        PC = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>();
        SM = GameObject.FindGameObjectWithTag("VolumeManager").GetComponent<SoundManager>();
        PlayerTr = GameObject.FindGameObjectWithTag("Player").GetComponent<Transform>();

        SpeedForward = PC.SpeedForward;
        SpeedUskorenie = PC.SpeedForwardUskorenie;
        // The slowdown cap is half the player's forward speed, so the slowdown term alone can take
        // the boss down to half of SpeedForward at most.
        SpeedZamedlenie = PC.SpeedForward / 2;

        rb = BossGo.GetComponent<Rigidbody>();
        BossTr = BossGo.transform;

        // The first volley delay comes from phase 0.
        UsedTimeFire = Random.Range(TimeToFire[UsedShagBoss].x, TimeToFire[UsedShagBoss].y);
        Anim = GetComponent<Animator>();

        UvelSize = true;

        Menus = GameObject.FindGameObjectWithTag("Canvas").GetComponent<Menu>();



        FireBaseAnalytics = GameObject.FindGameObjectWithTag("Analytics").GetComponent<Analytics>();
    }  
    /// <summary>
    /// Called after each hit. Hits 3, 6 and 9 advance the phase and queue UsedShagBoss + 2
    /// explosions; for example, the third hit gives phase 1 and 3 explosions, and the sixth gives
    /// phase 2 and 4. The ninth hit also stops the boss.
    /// </summary>
    public void DobDamage()
    {
        HelthBoss++;
        if(HelthBoss == 3 || HelthBoss == 6)
        {
            UsedShagBoss++;
            NumberExplosion = UsedShagBoss + 2;
            ActiveExplosions = true;
            HideBossForMoney = true;
        }
        else if(HelthBoss == 9)
        {
            UsedShagBoss++;
            NumberExplosion = UsedShagBoss + 2;
            Active = false;
            ActiveExplosions = true;
            HideBossForMoney = true;
            
        }
        // The fire delay is reloaded only for phases 0 and 1; phase 2 times its volleys through
        // the ray sequence, and phase 3 no longer fires.
        if(UsedShagBoss != 2 && UsedShagBoss != 3){UsedTimeFire = Random.Range(TimeToFire[UsedShagBoss].x, TimeToFire[UsedShagBoss].y);}
    }
    /// <summary>
    /// Runs only if the player's UsedHelth is not negative. It hides the menu buttons, stops the
    /// player, switches to win music and schedules the credits through Invoker.
    /// </summary>
    void ShowWinWindows()
    {
        if(PC.UsedHelth >= 0)
        {
            for (int i = 0; i < Menus.Buttons.Length; i++)
            {
                Menus.Buttons[i].SetActive(false);
            }
            PC.VyravnivanieInFinish = true;
            PC.AutoDestruction = false;
            PC.StartOtsctetTimeHelth = false;
            PC.ButtonPause.GetComponent<Animator>().Play("Closed");
            PC.DeactGravityLineRendererVoid();
            PC.LeftSideButton.GetComponent<Animator>().Play("Ubr");
            PC.RightSideButton.GetComponent<Animator>().Play("Ubr");
            PC.OstanovkaPlayer = true;                        
            PC.BreckSpeed = true;
            PC.SM.MusicToWin();
            Invoker.InvokeDelayed(new Invokable(ShowTitle), 3);

            // The achievement is requested only for a signed-in player, and its PlayerPrefs flag
            // is set only on a successful unlock, so a failed attempt is tried again on the next
            // win.
            if(PlayerPrefs.GetInt("AcceptAchievementEndGame") != 1 && UM_GameService.SignInClient.PlayerInfo.State == UM_PlayerState.SignedIn)
            {
                const string ACHIEVEMENT_ID = "YOUR_ACHIEVEMENT_ID";

                UM_GameService.AchievementsClient.Unlock(ACHIEVEMENT_ID, (SA_Result result) => {
                    if(result.IsSucceeded) PlayerPrefs.SetInt("AcceptAchievementEndGame", 1);
                });
            }

            // The analytics event is sent once per level, keyed by the level number, together with
            // how many times that level was played.
            if(PlayerPrefs.GetInt("NeedTryForThreeTriangles" + PlayerPrefs.GetInt("LevelInProcess")) != 1)
            {
                FireBaseAnalytics.AnalyticsNeedTryForThreeTriangles(PlayerPrefs.GetInt("LevelInProcess"), PlayerPrefs.GetInt("AmountPlayingInLevel" + PlayerPrefs.GetInt("LevelInProcess")));
                PlayerPrefs.SetInt("NeedTryForThreeTriangles" + PlayerPrefs.GetInt("LevelInProcess"), 1);
            }

            // The result for the current level is stored as 3, replacing any earlier value.
            PlayerPrefs.SetInt("Level" + PlayerPrefs.GetInt("LevelInProcess").ToString(), 3);

        }
    }
    void ShowTitle()
    {
        Menus.TitleGo.SetActive(true);
    }
    /// <summary>
    /// Drops AmountRespawnMoney coins starting 30 units above the boss, each one unit higher than
    /// the last, zigzagging in x between -2.75 and 2.75 by a random step. For example, at x 2.6
    /// with step 0.3 heading right, 2.9 is out of bounds, so x becomes 2.3 and the direction turns
    /// left. EndGame skips the hide animation and the return.
    /// </summary>
    void HideBoss(bool EndGame)
    {
        if(!EndGame)Anim.Play("Hide");
        float y = transform.position.y + 30;
        float x = Random.Range(-2.75f, 2.75f);
        float DeltaX = Random.Range(0.2f,0.5f);
        int NapravlenieX = Random.Range(0, 2);
        // Uses UsedShagBoss - 1 because HideBoss runs only after a phase increase, so phase 1
        // reads entry 0.
        for (int i = 0; i < AmountRespawnMoney[UsedShagBoss-1]; i++)
        {
            GameObject Money = Instantiate(MoneyGo);
            Money.transform.position = new Vector3(x, y, transform.position.z);
            y = y + 1;
            if(NapravlenieX == 0)
            {
                if(x + DeltaX <= 2.75f){x = x + DeltaX;}
                else {x = x - DeltaX; NapravlenieX = 1;}
            }
            else if(NapravlenieX == 1)
            {
                if(x - DeltaX >= -2.75f){x = x - DeltaX;}
                else {x = x + DeltaX; NapravlenieX = 0;}
            }
        }
        if(!EndGame)Invoke("ShowBoss", 10);
    }
    /// <summary>
    /// The boss comes back 10 seconds after hiding, and firing resumes after a fixed 3 seconds.
    /// </summary>
    void ShowBoss()
    {
        Anim.Play("Show");
        HideBossForMoney = false;
        UsedTimeFire = 3;
    }
    private void Update() 
    {
        if(Active)
        {
            if(UvelSize)
            {
                // Par is Size as a percentage of MaxSize, and ColorAlfa scales it to 0 to 255; for
                // example, MaxSize 10 and Size 5 give Par 50 and alpha 127.
                Size = Size + 1.25f * Time.deltaTime;
                float Par = 100f / MaxSize * Size;
                ColorAlfa = 2.55f * Par;
                if(Size < MaxSize)
                {
                    SprBoss.size = new Vector2 (Size, Size);
                    SprBoss.color = new Color32 (255,255,255,(byte)ColorAlfa);
                }
                else
                {
                    SprBoss.size = new Vector2 (Size, Size);
                    // BossGo's box collider is enabled with fixed bounds only once growth is
                    // finished.
                    BossGo.GetComponent<BoxCollider>().enabled = true;
                    BossGo.GetComponent<BoxCollider>().center = new Vector3 (0,0.68f,0);
                    BossGo.GetComponent<BoxCollider>().size = new Vector3 (6,4.65f,0.2f);
                    Anim.enabled = true;
                    UvelSize = false;
                }
            }
            else
            {
                // Hiding for coins freezes the countdown but not the stone gap below.
                if(!HideBossForMoney)UsedTimeFire -= Time.deltaTime;
                if(UsedTimeFire <= 0)
                {
                    // Every ChastotaVystrelaColor-th volley is a single revert stone in place of
                    // the normal volley. Phase 2 always fires the volley and mixes the revert stone
                    // into it instead.
                    if(NumberFire % ChastotaVystrelaColor == 0 && UsedShagBoss != 2)
                    {
                        if(UsedShagBoss != 2)RespawnRevertStone();
                        else
                        {
                            NumberFire = 1;
                        }
                    }
                    else
                    {
                        // Within a volley, one stone appears every RespawnTimeBetweenStones
                        // seconds until the volley is full.
                        UsedRespawnTimeBetweenStones -= Time.deltaTime;
                        if(UsedRespawnTimeBetweenStones <= 0)
                        {
                            if(UsedShagBoss != 2)
                            {                                                     
                                RespawnStone();
                            }
                            else if(!RespawnRevertStoneBool)
                            {
                                // In phase 2, on a volley whose number is a multiple of
                                // ChastotaVystrelaColor, each stone has a one in four chance
                                // (random == 2) of being the revert stone, until one has been
                                // placed.
                                int random = Random.Range(0,4);
                                if(random == 2 && NumberFire % ChastotaVystrelaColor == 0)
                                {                            
                                    GameObject Pulka = Instantiate(ColorPulja);
                                    Pulka.transform.SetParent(Roditel);
                                    Pulka.transform.localPosition = new Vector3(Random.Range(-3f,3), BossTr.localPosition.y, 0);
                                    Pulka.GetComponentInChildren<RevertStoneBoss>().BossScr = this;
                                    Pulka.GetComponentInChildren<RevertStoneBoss>().BossTr = this.transform;
                                    RespawnRevertStoneBool = true;
                                    Pulka.gameObject.SetActive(true);
                                    // The revert stone counts toward the volley size like a normal
                                    // stone.
                                    UsedAmountRespawnStone++;
                                }
                                else
                                {
                                    RespawnStone();
                                }
                            }
                            else
                            {
                                RespawnStone();
                            }


                            // Volley complete. In phase 2, the fire timer is parked and the ray
                            // sequence starts: the first ray comes after 6 seconds and each ray
                            // lives 2 seconds.
                            if(UsedAmountRespawnStone >= AmountRespawnStone[UsedShagBoss])
                            {
                                UsedAmountRespawnStone = 0;
                                if(UsedShagBoss == 2)
                                {
                                    UsedTimeFire = 100;
                                    RayBool = true;
                                    _timeForIdleRay = 2 * 3;
                                    _timeForLifeRay = 2;
                                    NumberUsedRay = 0;
                                    NumberFire ++;
                                    // If the next volley number is a multiple and no revert stone
                                    // came out in this one, a revert stone appears 2 units higher;
                                    // otherwise the flag is cleared for the next cycle.
                                    if(!RespawnRevertStoneBool && NumberFire % ChastotaVystrelaColor == 0)
                                    {
                                        GameObject Pulka = Instantiate(ColorPulja);
                                        Pulka.transform.SetParent(Roditel);
                                        Pulka.transform.localPosition = new Vector3(Random.Range(-3f,3), BossTr.localPosition.y + 2, 0);
                                        Pulka.GetComponentInChildren<RevertStoneBoss>().BossScr = this;
                                        Pulka.GetComponentInChildren<RevertStoneBoss>().BossTr = this.transform;
                                        RespawnRevertStoneBool = true;
                                        Pulka.gameObject.SetActive(true);
                                    }
                                    else
                                    {
                                        RespawnRevertStoneBool = false;
                                    }
                                                           
                                }
                                else
                                {
                                    // Outside phase 2, the next volley gets a fresh random delay
                                    // and the volley is counted.
                                    UsedTimeFire = Random.Range(TimeToFire[UsedShagBoss].x, TimeToFire[UsedShagBoss].y);
                                    NumberFire ++;
                                }                                                     
                            }                                
                            else
                            {
                                UsedRespawnTimeBetweenStones = RespawnTimeBetweenStones;
                            } 
                        }   
                    }       
                }    
            }


            // The boost term rises near the player and the slowdown term rises far from it. Both
            // change at 15 per second within their clamps. The gap between the two thresholds,
            // MaxDistance/30, keeps them from reacting to the same point.
            if(BossTr.position.y - PlayerTr.position.y < MaxDistanceOtdalenija - MaxDistanceOtdalenija/30 ) 
            { 
                UsedSpeedZamedlenie = UsedSpeedZamedlenie - 15f * Time.deltaTime; 
                UsedSpeedZamedlenie = Mathf.Clamp(UsedSpeedZamedlenie, 0, SpeedZamedlenie);}
            else                                                                               
            { 
                UsedSpeedZamedlenie = UsedSpeedZamedlenie + 15f * Time.deltaTime;
                UsedSpeedZamedlenie = Mathf.Clamp(UsedSpeedZamedlenie, 0, SpeedZamedlenie); 
            }

            if(BossTr.position.y - PlayerTr.position.y < MaxDistanceOtdalenija) 
            {
                UsedSpeedUskorenie = UsedSpeedUskorenie + 15f * Time.deltaTime;
                UsedSpeedUskorenie = Mathf.Clamp(UsedSpeedUskorenie, 0, SpeedUskorenie);
                }
            else                                                 
            {    
                UsedSpeedUskorenie = UsedSpeedUskorenie - 15f * Time.deltaTime;
                UsedSpeedUskorenie = Mathf.Clamp(UsedSpeedUskorenie, 0, SpeedUskorenie); 
            }
            // For example, with SpeedForward 10, boost cap 4 and slowdown cap 5, the speed ranges
            // from 5 when far behind the target lead to 14 when close.
            rb.velocity = BossTr.up * SpeedForward + BossTr.up * UsedSpeedUskorenie + (-BossTr.up) * UsedSpeedZamedlenie;
        }  

        // The first ray waits for the idle timer, then lives _timeForLifeRay seconds before all
        // tracked lasers are destroyed. After a 1-second idle this repeats until NumberUsedRay
        // reaches 4, and then the volley timer is restored and ShagForRay advances.
        if(RayBool)
        {
            _timeForIdleRay -= Time.deltaTime;
            if(_timeForIdleRay <= 0)
            {
                if(Active && !RespawnNewRay)
                {
                    if(ShagForRay != 2)
                    {
                        RespawnNewRay = true;
                        RespawnRay(NumberUsedRay);
                        NumberUsedRay++;
                    }
                    else 
                    {
                        RespawnNewRay = true;
                        // All four rays are spawned in the same frame, so NumberUsedRay reaches 4
                        // and this cycle ends the sequence.
                        for (int i = 0; i < UsedRayGo.Length; i++)
                        {                        
                            RespawnRay(NumberUsedRay);
                            NumberUsedRay++;
                        }
                    }                    
                }
                // The life countdown only starts once the idle countdown has run out, so it
                // measures time since the rays spawned.
                _timeForLifeRay -= Time.deltaTime;
                if(_timeForLifeRay <=0)
                {
                    for (int i = 0; i < UsedRayGo.Length; i++)
                    {
                        if(UsedRayGo[i] != null)
                        {
                            UsedRayGo[i].GetComponent<EnemyLaser>().Destroy();
                        }
                    }
                    // If the boss was stopped during the sequence, the rays are cleared and the
                    // sequence ends without restoring the volley timer.
                    if(Active)
                    {
                        if(NumberUsedRay < 4)
                        {
                            _timeForIdleRay = 2 * 0.5f;
                            _timeForLifeRay = 2;
                            RespawnNewRay = false;
                        }
                        else
                        {
                            _timeForIdleRay = 2 * 0.5f;
                            _timeForLifeRay = 2;     
                            NumberFire ++;
                            RespawnNewRay = false;
                            RayBool = false;
                            UsedTimeFire = Random.Range(TimeToFire[UsedShagBoss].x, TimeToFire[UsedShagBoss].y);

                            if(ShagForRay != 2)ShagForRay++;
                            else{ShagForRay = 0;}
                        }
                    }
                    else {RayBool = false;}    
                }
            }
        }

        // In phases 1 and 2, one more DamageEffectGoTwo entry is shown every 1.1 seconds with
        // sound and the damage animation. Phase 3 shows five at once and plays EndBoss.
        // _timeWaitToExplosions starts at 0, so the first explosion is immediate.
        if(ActiveExplosions)
        {
            _timeWaitToExplosions -= Time.deltaTime;
            if(_timeWaitToExplosions <= 0)
            {
                if(UsedNumberExplosion < NumberExplosion)
                {
                    if(UsedShagBoss != 3)
                    {
                        _timeWaitToExplosions = 2 * 0.55f;
                        DamageEffectGoTwo[UsedNumberExplosion].SetActive(true);
                        SM.PlaySounds(AudForDamage);
                        Anim.Play("PlayDamage");
                        UsedNumberExplosion++;
                    }
                    else
                    {
                        // This loop needs at least five entries in DamageEffectGoTwo; phases 1 and
                        // 2 use at most the first four.
                        for(int i = 0; i < 5; i ++)
                        {
                            DamageEffectGoTwo[i].SetActive(true);
                        }                            
                        _timeWaitToExplosions = 2 * 1;
                        UsedNumberExplosion = NumberExplosion;
                        SM.PlaySounds(AudForDamage);
                        Anim.Play("PlayDamage");
                        Anim.Play("EndBoss");
                    }                            
                }
                else 
                {
                    // After the last explosion, the effects are turned off and coins drop. Phases
                    // 1 and 2 hide the boss until ShowBoss, while the final phase keeps it in
                    // place and opens the win screen 12 seconds later.
                    if(UsedShagBoss != 3)
                    {
                        UsedNumberExplosion = 0;
                        ActiveExplosions = false;
                        HideBoss(false);
                        for(int i = 0; i < 5; i ++)
                        {
                            DamageEffectGoTwo[i].SetActive(false);
                        }
                    }                       
                    else
                    {
                        UsedNumberExplosion = 0;
                        ActiveExplosions = false;
                        HideBoss(true);
                        for(int i = 0; i < 5; i ++)
                        {
                            DamageEffectGoTwo[i].SetActive(false);
                        }
                        Invoke("ShowWinWindows", 12);
                    } 
                }
            }
        }
    }
    /// <summary>
    /// Parks the fire timer until the stone is dealt with: DobDamage reloads it after a hit, or
    /// DeactStoneBahindPlayer reloads it when the stone falls behind the player. It also restarts
    /// the volley count at 1.
    /// </summary>
    void RespawnRevertStone()
    {
        UsedTimeFire = 100;
        GameObject Pulka = Instantiate(ColorPulja);
        Pulka.transform.SetParent(Roditel);
        Pulka.transform.localPosition = new Vector3(Random.Range(-3f,3), BossTr.localPosition.y, 0);
        Pulka.GetComponentInChildren<RevertStoneBoss>().BossScr = this;
        Pulka.GetComponentInChildren<RevertStoneBoss>().BossTr = this.transform;
        NumberFire = 1;
        Pulka.gameObject.SetActive(true);
    }
    /// <summary>
    /// Picks a random prefab and places it under Roditel at the boss height, with x within ±3.
    /// </summary>
    void RespawnStone()
    {
        int i = Random.Range(0,Pulja.Length);
        GameObject Pulka = Instantiate(Pulja[i]);
        Pulka.transform.SetParent(Roditel);
        Pulka.transform.localPosition = new Vector3(Random.Range(-3f,3), BossTr.localPosition.y, 0);
        Pulka.gameObject.SetActive(true);
        UsedAmountRespawnStone++;
    }
    /// <summary>
    /// The end point is read from EndPointForRay at NumberUsedRay, which callers increase after
    /// each call. The laser goes into the first empty slot of UsedRayGo, and with all four slots
    /// taken it is not stored.
    /// </summary>
    void RespawnRay(int NumberTargetEndPoint)
    {
        GameObject Raycont = Instantiate(RayGo);
        Raycont.transform.SetParent(StartPointForRay);
        Raycont.transform.localPosition = new Vector3(0, 0, 0);
        Raycont.GetComponent<EnemyLaser>().Target.transform.position = EndPointForRay[NumberUsedRay].position;
        for (int i = 0; i < 4; i++)
        {     
            if(UsedRayGo[i] == null)
            {
                UsedRayGo[i] = Raycont;
                return;
            } 
        }
    }
    

    /// <summary>
    /// The hit counts two seconds later, when DeactDamageEffect hides the effect and calls
    /// DobDamage.
    /// </summary>
    private void OnTriggerEnter(Collider other) 
    {
        if(other.tag == "RevertStone")
        {
            other.GetComponent<FlyStoneToBoss>().Dest();
            SM.PlaySounds(AudForDamage);
            DamageEffectGO.SetActive(true);
            Invoke("DeactDamageEffect", 2);
            Anim.Play("PlayDamage");
        }
    }
    void DeactDamageEffect()
    {
        DamageEffectGO.SetActive(false);
        DobDamage();
    }
}
