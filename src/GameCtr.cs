/*
 * Runs a round of the game: a timed difficulty schedule, spawner coroutines that instantiate enemy
 * prefabs under the object named "Canvas", and pointer-drag input that sets Global.PlayerStatus.
 * CreateCoroutines resets the tuning to stage 0 and starts the loops by name, and StopCoroutines
 * stops them by the same names. TimeController advances cnt through TimeWait and rewrites the
 * spawn-interval fields and the Global up speeds; each spawner reads those fields again before
 * every spawn, so a change applies from its next wait. setEndingCanvasShow saves cnt, score and
 * tuning into static and BackUp fields, and continuePlay restores them. Every loop idles in 1 s
 * steps while Global.IsGamePlay is false or Global.IsPlayerDead is true.
 */
using UnityEngine.EventSystems;
using System.Collections;
using UnityEngine;
using System;
using UnityEngine.UI;

/// <summary>
/// Implements the EventSystems pointer interfaces, so Unity's event system calls the three handlers
/// below when this component receives pointer events; Update reads the resulting isDown state every
/// frame.
/// </summary>
public class GameCtr : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler
{
    private UnityEngine.UI.Image play;
    public Sprite[] PlayStateFrames;

    /// <summary>
    /// Current difficulty stage. TimeController uses it to index TimeWait before incrementing it,
    /// and any value above 10 selects the fixed final tuning. setEndingCanvasShow saves it into
    /// currentCnt and continuePlay restores it.
    /// </summary>
    public int cnt = 0;
    /// <summary>
    /// Set by OnPointerDown and cleared by OnPointerUp; Update handles drag gestures only while it
    /// is true.
    /// </summary>
    private bool isDown = false;
    /// <summary>
    /// Vertical reference point for gestures. It moves to the current Y after each up or down
    /// detection, so a long drag fires again for every further 50 units.
    /// </summary>
    private float YLastPos = 0;
    private float XLastPos = 0;
    /// <summary>
    /// Gates most debug logging. The left and right branches in Update log whether or not this is
    /// set.
    /// </summary>
    private bool DBG = false;
    /// <summary>
    /// Horizontal anchor, set on press or on an IsResetPos request. Vertical detections never move
    /// it, so left/right is measured as total X travel since that anchor.
    /// </summary>
    public float XCheckRightOrLeftPos = 0f;
    /// <summary>
    /// Static. Once a left or right swipe is detected, Update returns early and ignores all drag
    /// input until this is false again. Within this class it is cleared only by
    /// setEndingCanvasShow.
    /// </summary>
    public static bool IsJumping = false;
    /// <summary>
    /// Static request to re-anchor both X and Y to the current mouse position. Update consumes it
    /// on its next frame while the pointer is down.
    /// </summary>
    public static bool IsResetPos = false;
    /// <summary>
    /// Copied from Global.BeetleCommonUpSpeed at the start of every Update, so a value written here
    /// is overwritten on the next frame.
    /// </summary>
    public float BeetleCommonUpSpeed;
    public float BeetleHornUpSpeed;

    //各难度阶段的持续时间
    public int[] TimeWait = { 10, 10, 10, 10, 10, 30, 30, 30, 40, 40, 60 };

    //默认鼠标位移大于多少时判定角色移动
    public float MoveUpGap = 50;
    public float MoveDownGap = -50;

    /// <summary>
    /// Range in seconds between common beetle spawns, drawn with the float overload of
    /// Random.Range, which can return any value between the two bounds inclusive. CreateCoroutines
    /// overwrites these initial values with literals when a round starts.
    /// </summary>
    public float BeetleCommonGenerateTimeFrom = 0.8f;
    public float BeetleCommonGenerateTimeTo = 1.2f;

    /// <summary>
    /// The horn beetle range is scaled by 10 and cast to int, and the int overload of Random.Range
    /// excludes its upper bound. With 4 and 8 the draw is 40..79, giving waits of 4.0 to 7.9 s in
    /// steps of 0.1 s.
    /// </summary>
    public float BeetleHornGenerateTimeFrom = 4;
    public float BeetleHornGenerateTimeTo = 8;

    /// <summary>
    /// The grasshopper bounds are truncated to whole seconds and the int draw excludes the top.
    /// With 4 and 7 the wait is 4, 5 or 6 s. With the final stage's 2 and 2.5, both bounds truncate
    /// to 2, so the wait is 2 s.
    /// </summary>
    public float GrasshopperGenerateTimeFrom = 4;
    public float GrasshopperGenerateTimeTo = 7;

    /// <summary>
    /// Spider waits are drawn the same way as grasshopper waits: 4 and 8 give 4 to 7 whole seconds.
    /// </summary>
    public float SpiderGenerateTimeFrom = 4;
    public float SpiderGenerateTimeTo = 8;

    /// <summary>
    /// Tree snake waits are drawn in tenths, like horn beetle waits: 2 and 4 give 2.0 to 3.9 s.
    /// </summary>
    public float TreeSnakeGenerateTimeFrom = 2;
    public float TreeSnakeGenerateTimeTo = 4;

    /// <summary>
    /// The Enable flags are checked only when CreateCoroutines starts the spawners. Clearing a flag
    /// later does not stop a loop that is already running.
    /// </summary>
    public bool BeetleCommonEnable = true;
    /// <summary>
    /// Each GenerateDelay is the wait before a spawner's first spawn. It runs before the pause
    /// check, so it elapses even while play is paused or the player is dead.
    /// </summary>
    public float BeetleCommonGenerateDelay = 0.5f;
    public bool BeetleHornEnable = true;
    public float BeetleHornGenerateDelay = 10;
    public bool GrasshopperEnable = true;
    public float GrasshopperGenerateDelay = 20;
    public bool SpiderEnable = true;
    public float SpiderGenerateDelay = 30;
    public bool TreeSnakeEnable = true;
    public float TreeSnakeGenerateDelay = 10.5f;

    private GameObject EndingCanvas;
    private GameObject HomeCanvas;

    /// <summary>
    /// GameObject.Find returns only active objects, so both canvases must be active when Awake
    /// runs. Otherwise these fields stay null and the show/hide methods fail.
    /// </summary>
    void Awake()
    {
        EndingCanvas = GameObject.Find("CanvasEnding");
        HomeCanvas = GameObject.Find("CanvasHome");
    }

    /// <summary>
    /// Static snapshot written by setEndingCanvasShow and read back by continuePlay.
    /// </summary>
    public static int currentCnt;
    public static int currentScore;

    /// <summary>
    /// The BackUp fields hold the tuning in effect when the ending screen opened. continuePlay
    /// copies them back, so a continued round resumes at the difficulty it had reached instead of
    /// at stage 0.
    /// </summary>
    public float BeetleCommonGenerateTimeFromBackUp = 0.8f;
    public float BeetleCommonGenerateTimeToBackUp = 1.2f;
    public float BeetleHornGenerateTimeFromBackUp = 4;
    public float BeetleHornGenerateTimeToBackUp = 8;
    public float GrasshopperGenerateTimeFromBackUp = 4;
    public float GrasshopperGenerateTimeToBackUp = 7;
    public float SpiderGenerateTimeFromBackUp = 4;
    public float SpiderGenerateTimeToBackUp = 8;
    public float TreeSnakeGenerateTimeFromBackUp = 2;
    public float TreeSnakeGenerateTimeToBackUp = 4;
    public float BeetleCommonUpSpeedBackUp;
    public float BeetleHornUpSpeedBackUp;

    /// <summary>
    /// Enters the ending screen. It saves cnt and the score first and zeroes cnt only at the very
    /// end. Moving cnt = 0 above the save would leave continuePlay restoring stage 0.
    /// </summary>
    public void setEndingCanvasShow()
    {
        IsJumping = false;

        currentCnt = cnt;
        currentScore = Global.score;

        BeetleCommonGenerateTimeFromBackUp = BeetleCommonGenerateTimeFrom;
        BeetleCommonGenerateTimeToBackUp = BeetleCommonGenerateTimeTo;
        BeetleHornGenerateTimeFromBackUp = BeetleHornGenerateTimeFrom;
        BeetleHornGenerateTimeToBackUp = BeetleHornGenerateTimeTo;
        GrasshopperGenerateTimeFromBackUp = GrasshopperGenerateTimeFrom;
        GrasshopperGenerateTimeToBackUp = GrasshopperGenerateTimeTo;
        SpiderGenerateTimeFromBackUp = SpiderGenerateTimeFrom;
        SpiderGenerateTimeToBackUp = SpiderGenerateTimeTo;
        TreeSnakeGenerateTimeFromBackUp = TreeSnakeGenerateTimeFrom;
        TreeSnakeGenerateTimeToBackUp = TreeSnakeGenerateTimeTo;
        // The speeds are saved from Global rather than from the mirror fields, because the mirrors
        // are refreshed only in Update and can lag by one frame.
        BeetleCommonUpSpeedBackUp = Global.BeetleCommonUpSpeed;
        BeetleHornUpSpeedBackUp = Global.BeetleHornUpSpeed;

        this.EndingCanvas.SetActive(true);
        // This call follows SetActive(true) because GameObject.Find cannot reach objects under an
        // inactive canvas.
        GameObject.Find("CanvasEnding/manager").GetComponent<GameEnding>().SetPlayerScore();
        GameObject.Find("CanvasPlayer/player").GetComponent<Player>().ResetPlayer();
        cnt = 0;
    }

    /// <summary>
    /// Resumes after the ending screen. It restores the score, stage and tuning saved by
    /// setEndingCanvasShow, marks every snake and spider slot as available, removes enemies still
    /// on screen, resets the player position and hides the ending canvas.
    /// </summary>
    public void continuePlay()
    {
        Global.score = currentScore;
        cnt = currentCnt;
        Debug.Log("保存的cnt值为 ： " + cnt);
        Global.IsGamePlay = true;
        Global.IsPlayerDead = false;
        // true is the value CreateSpider and CreateTreeSnake require before they use a slot.
        // Resetting every entry lets each position be used again.
        for (int i = 0; i < Global.SnakeState.Length; i++)
        {
            Global.SnakeState[i] = true;
        }
        for (int i = 0; i < Global.SpiderState.Length; i++)
        {
            Global.SpiderState[i] = true;
        }

        GameObject.Find("Canvas").GetComponent<CanvasContainer>().destroyWormsOnScreen();
        GameObject.Find("CanvasPlayer/player").GetComponent<Player>().ResetPlayerPosition();

        // Restores the interval fields that the spawner loops read on their next iteration. The
        // Global speeds follow.
        BeetleCommonGenerateTimeFrom = BeetleCommonGenerateTimeFromBackUp;
        BeetleCommonGenerateTimeTo = BeetleCommonGenerateTimeToBackUp;
        BeetleHornGenerateTimeFrom = BeetleHornGenerateTimeFromBackUp;
        BeetleHornGenerateTimeTo = BeetleHornGenerateTimeToBackUp;
        GrasshopperGenerateTimeFrom = GrasshopperGenerateTimeFromBackUp;
        GrasshopperGenerateTimeTo = GrasshopperGenerateTimeToBackUp;
        SpiderGenerateTimeFrom = SpiderGenerateTimeFromBackUp;
        SpiderGenerateTimeTo = SpiderGenerateTimeToBackUp;
        TreeSnakeGenerateTimeFrom = TreeSnakeGenerateTimeFromBackUp;
        TreeSnakeGenerateTimeTo = TreeSnakeGenerateTimeToBackUp;
        Global.BeetleCommonUpSpeed = BeetleCommonUpSpeedBackUp;
        Global.BeetleHornUpSpeed = BeetleHornUpSpeedBackUp;

        this.EndingCanvas.SetActive(false);
    }

    /// <summary>
    /// Returns to the home screen. It frees every snake and spider slot, moves the player to the
    /// bottom, shows the stored high score and removes enemies on screen. It does not change
    /// Global.IsGamePlay or cnt.
    /// </summary>
    public void setHomeCanvasShow()
    {
        this.EndingCanvas.SetActive(false);
        this.HomeCanvas.SetActive(true);

        Global.IsPlayerDead = false;
        for (int i = 0; i < Global.SnakeState.Length; i++)
        {
            Global.SnakeState[i] = true;
        }
        for (int i = 0; i < Global.SpiderState.Length; i++)
        {
            Global.SpiderState[i] = true;
        }

        GameObject.Find("CanvasPlayer/player").GetComponent<Player>().setPlayInBottom();

        // PlayerPrefs.GetInt returns 0 when the key has never been saved, so the home screen shows
        // 0 before any high score exists.
        GameObject.Find("CanvasHome/score").GetComponent<UnityEngine.UI.Text>().text = PlayerPrefs.GetInt(Global.HighScore).ToString();
        GameObject.Find("Canvas").GetComponent<CanvasContainer>().destroyWormsOnScreen();
    }

    void Start()
    {
    }

    /// <summary>
    /// Starts a fresh round at stage 0, using the same values as the field initializers. The
    /// coroutines are started by string name so that StopCoroutines can stop them by name. Calling
    /// this again without StopCoroutines first starts a second copy of each loop.
    /// </summary>
    public void CreateCoroutines()
    {
        cnt = 0;
        BeetleCommonGenerateTimeFrom = 0.8f;
        BeetleCommonGenerateTimeTo = 1.2f;
        BeetleHornGenerateTimeFrom = 4;
        BeetleHornGenerateTimeTo = 8;
        GrasshopperGenerateTimeFrom = 4;
        GrasshopperGenerateTimeTo = 7;
        SpiderGenerateTimeFrom = 4;
        SpiderGenerateTimeTo = 8;
        Global.BeetleCommonUpSpeed = 400;
        Global.BeetleHornUpSpeed = 800;
        TreeSnakeGenerateTimeFrom = 2;
        TreeSnakeGenerateTimeTo = 4;

        // TimeController also sets the stage 0 Global speeds when it begins, so the speeds are set
        // twice at startup.
        StartCoroutine("TimeController");
        if (BeetleCommonEnable)
        {
            StartCoroutine("CreateBeetleCommon");
        }
        if (BeetleHornEnable)
        {
            StartCoroutine("CreateBeetleHorn");
        }
        if (GrasshopperEnable)
        {
            StartCoroutine("CreateGrasshopper");
        }
        if (SpiderEnable)
        {
            StartCoroutine("CreateSpider");
        }
        if (TreeSnakeEnable)
        {
            StartCoroutine("CreateTreeSnake");
        }
    }

    /// <summary>
    /// StopCoroutine with a string stops only coroutines that were started with the string overload
    /// on this same component, which is how CreateCoroutines starts them.
    /// </summary>
    public void StopCoroutines()
    {
        StopCoroutine("TimeController");
        StopCoroutine("CreateBeetleCommon");
        StopCoroutine("CreateBeetleHorn");
        StopCoroutine("CreateGrasshopper");
        StopCoroutine("CreateSpider");
        StopCoroutine("CreateTreeSnake");
    }

    /// <summary>
    /// Difficulty schedule. It waits TimeWait[cnt] seconds, increments cnt, then applies that
    /// stage's tuning. Stages 1 to 5 arrive every 10 s, reaching stage 5 at 50 s. Stages 6, 7 and 8
    /// follow at 80, 110 and 140 s, stage 9 at 180 s, stage 10 at 220 s and stage 11 at 280 s. The
    /// largest index used is 10, which is the last entry of TimeWait.
    /// </summary>
    System.Collections.IEnumerator TimeController()
    {
        Global.BeetleCommonUpSpeed = 400;
        Global.BeetleHornUpSpeed = 800;

        while (true)
        {
            if (!Global.IsGamePlay || Global.IsPlayerDead)
            {
                yield return new WaitForSeconds(1.0f);
                continue;
            }
            // From stage 11 on, cnt stops increasing, and the fixed final values are written again
            // every 5 s.
            if (cnt > 10)
            {
                //10个阶段后难度固定
                BeetleCommonGenerateTimeFrom = 0.1f;
                BeetleCommonGenerateTimeTo = 0.25f;
                BeetleHornGenerateTimeFrom = 1f;
                BeetleHornGenerateTimeTo = 1.5f;
                Global.BeetleCommonUpSpeed = 900;
                Global.BeetleHornUpSpeed = 1300;
                GrasshopperGenerateTimeFrom = 2;
                GrasshopperGenerateTimeTo = 2.5f;
                SpiderGenerateTimeFrom = 2;
                SpiderGenerateTimeTo = 5;
                TreeSnakeGenerateTimeFrom = 1;
                TreeSnakeGenerateTimeTo = 2;
                yield return new WaitForSeconds(5f);
                continue;
            }
            // The pause check runs only before this wait starts. If play pauses mid-wait, the
            // stage timer keeps counting and cnt still advances when the wait ends.
            yield return new WaitForSeconds(TimeWait[cnt]);
            cnt++;
            // Each branch tunes the stage cnt has just reached, and its values stay in force until
            // the next increment. A stage with no branch keeps the values it already has.
            if (cnt == 1)
            {
                BeetleCommonGenerateTimeFrom = 0.7f;
                BeetleCommonGenerateTimeTo = 1.1f;
                BeetleHornGenerateTimeFrom = 4;
                BeetleHornGenerateTimeTo = 8;
                Global.BeetleCommonUpSpeed = 450;
                Global.BeetleHornUpSpeed = 800;
                GrasshopperGenerateTimeFrom = 4;
                GrasshopperGenerateTimeTo = 8;
                SpiderGenerateTimeFrom = 7;
                SpiderGenerateTimeTo = 9;
                TreeSnakeGenerateTimeFrom = 2;
                TreeSnakeGenerateTimeTo = 4;
            }
            else if (cnt == 2)
            {
                BeetleCommonGenerateTimeFrom = 0.5f;
                BeetleCommonGenerateTimeTo = 1f;
                BeetleHornGenerateTimeFrom = 3;
                BeetleHornGenerateTimeTo = 6;
                Global.BeetleCommonUpSpeed = 500;
                Global.BeetleHornUpSpeed = 900;
                GrasshopperGenerateTimeFrom = 4;
                GrasshopperGenerateTimeTo = 7;
                SpiderGenerateTimeFrom = 7;
                SpiderGenerateTimeTo = 9;
                TreeSnakeGenerateTimeFrom = 3;
                TreeSnakeGenerateTimeTo = 4;
            }
            else if (cnt == 3)
            {
                BeetleCommonGenerateTimeFrom = 0.4f;
                BeetleCommonGenerateTimeTo = 0.6f;
                BeetleHornGenerateTimeFrom = 2.5f;
                BeetleHornGenerateTimeTo = 5;
                Global.BeetleCommonUpSpeed = 550;
                Global.BeetleHornUpSpeed = 900;
                GrasshopperGenerateTimeFrom = 3;
                GrasshopperGenerateTimeTo = 7;
                SpiderGenerateTimeFrom = 4;
                SpiderGenerateTimeTo = 8;
                TreeSnakeGenerateTimeFrom = 2;
                TreeSnakeGenerateTimeTo = 4;
            }
            else if (cnt == 4)
            {
                BeetleCommonGenerateTimeFrom = 0.3f;
                BeetleCommonGenerateTimeTo = 0.5f;
                BeetleHornGenerateTimeFrom = 2.5f;
                BeetleHornGenerateTimeTo = 5;
                Global.BeetleCommonUpSpeed = 600;
                Global.BeetleHornUpSpeed = 1000;
                GrasshopperGenerateTimeFrom = 3;
                GrasshopperGenerateTimeTo = 6;
                SpiderGenerateTimeFrom = 4;
                SpiderGenerateTimeTo = 7;
                TreeSnakeGenerateTimeFrom = 2;
                TreeSnakeGenerateTimeTo = 3;
            }
            else if (cnt == 5)
            {
                BeetleCommonGenerateTimeFrom = 0.2f;
                BeetleCommonGenerateTimeTo = 0.5f;
                BeetleHornGenerateTimeFrom = 2f;
                BeetleHornGenerateTimeTo = 4;
                Global.BeetleCommonUpSpeed = 650;
                Global.BeetleHornUpSpeed = 1000;
                GrasshopperGenerateTimeFrom = 3;
                GrasshopperGenerateTimeTo = 5;
                SpiderGenerateTimeFrom = 4;
                SpiderGenerateTimeTo = 6;
                TreeSnakeGenerateTimeFrom = 1.5f;
                TreeSnakeGenerateTimeTo = 2.5f;
            }
            else if (cnt == 6)
            {
                BeetleCommonGenerateTimeFrom = 0.2f;
                BeetleCommonGenerateTimeTo = 0.4f;
                BeetleHornGenerateTimeFrom = 1.5f;
                BeetleHornGenerateTimeTo = 3.5f;
                Global.BeetleCommonUpSpeed = 650;
                Global.BeetleHornUpSpeed = 1000;
                GrasshopperGenerateTimeFrom = 3;
                GrasshopperGenerateTimeTo = 5;
                SpiderGenerateTimeFrom = 4;
                SpiderGenerateTimeTo = 6;
                TreeSnakeGenerateTimeFrom = 1.5f;
                TreeSnakeGenerateTimeTo = 2.5f;
            }
            else if (cnt == 7)
            {
                BeetleCommonGenerateTimeFrom = 0.2f;
                BeetleCommonGenerateTimeTo = 0.35f;
                BeetleHornGenerateTimeFrom = 1.5f;
                BeetleHornGenerateTimeTo = 3f;
                Global.BeetleCommonUpSpeed = 700;
                Global.BeetleHornUpSpeed = 1000;
                GrasshopperGenerateTimeFrom = 3;
                GrasshopperGenerateTimeTo = 4.5f;
                SpiderGenerateTimeFrom = 4;
                SpiderGenerateTimeTo = 6;
                TreeSnakeGenerateTimeFrom = 1.5f;
                TreeSnakeGenerateTimeTo = 2.5f;
            }
            else if (cnt == 8)
            {
                BeetleCommonGenerateTimeFrom = 0.2f;
                BeetleCommonGenerateTimeTo = 0.35f;
                BeetleHornGenerateTimeFrom = 1.5f;
                BeetleHornGenerateTimeTo = 2.5f;
                Global.BeetleCommonUpSpeed = 750;
                Global.BeetleHornUpSpeed = 1100;
                GrasshopperGenerateTimeFrom = 2.5f;
                GrasshopperGenerateTimeTo = 4;
                SpiderGenerateTimeFrom = 3;
                SpiderGenerateTimeTo = 5;
                TreeSnakeGenerateTimeFrom = 1.5f;
                TreeSnakeGenerateTimeTo = 2;
            }
            else if (cnt == 9)
            {
                BeetleCommonGenerateTimeFrom = 0.15f;
                BeetleCommonGenerateTimeTo = 0.3f;
                BeetleHornGenerateTimeFrom = 1f;
                BeetleHornGenerateTimeTo = 2.5f;
                Global.BeetleCommonUpSpeed = 800;
                Global.BeetleHornUpSpeed = 1200;
                GrasshopperGenerateTimeFrom = 2f;
                GrasshopperGenerateTimeTo = 3.5f;
                SpiderGenerateTimeFrom = 3;
                SpiderGenerateTimeTo = 5;
                TreeSnakeGenerateTimeFrom = 1.5f;
                TreeSnakeGenerateTimeTo = 2;
            }
            else if (cnt == 10)
            {
                // Stage 10 lasts TimeWait[10], which is 60 s, before cnt becomes 11 and the fixed
                // branch takes over.
                BeetleCommonGenerateTimeFrom = 0.1f;
                BeetleCommonGenerateTimeTo = 0.3f;
                BeetleHornGenerateTimeFrom = 1f;
                BeetleHornGenerateTimeTo = 2f;
                Global.BeetleCommonUpSpeed = 850;
                Global.BeetleHornUpSpeed = 1300;
                GrasshopperGenerateTimeFrom = 2;
                GrasshopperGenerateTimeTo = 3;
                SpiderGenerateTimeFrom = 2;
                SpiderGenerateTimeTo = 5;
                TreeSnakeGenerateTimeFrom = 1;
                TreeSnakeGenerateTimeTo = 2;
            }
        }
    }

    /// <summary>
    /// Bee spawner with its own interval and no stage tuning. It spawns at y=-1000 in a random
    /// column of Global.XPosArr.
    /// </summary>
    System.Collections.IEnumerator CreateBee()
    {
        yield return new WaitForSeconds(1.0f);
        while (true)
        {
            if (!Global.IsGamePlay || Global.IsPlayerDead)
            {
                yield return new WaitForSeconds(1.0f);
                continue;
            }
            // The int draw gives 0..19, and dividing by 15 yields waits from 0 up to about 1.27 s.
            int random = UnityEngine.Random.Range(0, 20);
            yield return new WaitForSeconds(random / 15f);
            UnityEngine.Object SliderPrefab = Resources.Load("Prefabs/Bee");
            if (SliderPrefab != null)
            {
                GameObject slider = Instantiate(SliderPrefab) as GameObject;
                GameObject Canvas = GameObject.Find("Canvas");
                slider.transform.parent = Canvas.transform;
                int rand = UnityEngine.Random.Range(0, Global.XPosArr.Length);
                slider.transform.position = new Vector3(Global.XPosArr[rand], -1000, 0);
                Debug.Log("load prefab file --- 蜜蜂");
            }
            else
            {
                Debug.Log("Failed to load prefab file --- 蜜蜂");
            }
        }
    }

    /// <summary>
    /// Common beetle spawner. After the initial delay it loops: pause check, random wait from the
    /// current stage range, then one beetle.
    /// </summary>
    System.Collections.IEnumerator CreateBeetleCommon()
    {
        Debug.Log("开始生成普通甲虫");
        yield return new WaitForSeconds(BeetleCommonGenerateDelay);
        while (true)
        {
            if (!Global.IsGamePlay || Global.IsPlayerDead)
            {
                yield return new WaitForSeconds(1.0f);
                continue;
            }
            float random = UnityEngine.Random.Range(BeetleCommonGenerateTimeFrom, BeetleCommonGenerateTimeTo);
            yield return new WaitForSeconds(random);
            // The prefab is loaded on every spawn. If it is missing, the loop logs and keeps
            // going, so the failure is logged once per interval instead of ending the loop.
            UnityEngine.Object SliderPrefab = Resources.Load("Prefabs/BeetleCommon");
            if (SliderPrefab != null)
            {
                GameObject slider = Instantiate(SliderPrefab) as GameObject;
                GameObject Canvas = GameObject.Find("Canvas");
                // Assigning transform.parent keeps the world position, and the next line sets the
                // spawn point in world space below the screen at y=-1000.
                slider.transform.parent = Canvas.transform;
                // Every entry of XPosArr is a possible column.
                int rand = UnityEngine.Random.Range(0, Global.XPosArr.Length);
                slider.transform.position = new Vector3(Global.XPosArr[rand], -1000, 0);
                Debug.Log("load prefab file -- 普通甲虫");
            }
            else
            {
                Debug.Log("Failed to load prefab file -- 普通甲虫");
            }
        }
    }

    System.Collections.IEnumerator CreateBeetleHorn()
    {
        yield return new WaitForSeconds(BeetleHornGenerateDelay);
        while (true)
        {
            if (!Global.IsGamePlay || Global.IsPlayerDead)
            {
                yield return new WaitForSeconds(1.0f);
                continue;
            }
            // Example from stage 3: 2.5 and 5 become 25 and 50, the draw gives 25..49, and the
            // wait is 2.5 to 4.9 s.
            int random = UnityEngine.Random.Range((int)(BeetleHornGenerateTimeFrom * 10), (int)(BeetleHornGenerateTimeTo * 10));
            yield return new WaitForSeconds(random / 10f);
            UnityEngine.Object SliderPrefab = Resources.Load("Prefabs/BeetleHorn");
            if (SliderPrefab != null)
            {
                GameObject slider = Instantiate(SliderPrefab) as GameObject;
                GameObject Canvas = GameObject.Find("Canvas");
                slider.transform.parent = Canvas.transform;
                int rand = UnityEngine.Random.Range(0, Global.XPosArr.Length);
                slider.transform.position = new Vector3(Global.XPosArr[rand], -1000, 0);
                Debug.Log("load prefab file -- 带角甲虫");
            }
            else
            {
                Debug.Log("Failed to load prefab file -- 带角甲虫");
            }
        }
    }

    System.Collections.IEnumerator CreateGrasshopper()
    {
        yield return new WaitForSeconds(GrasshopperGenerateDelay);
        while (true)
        {
            if (!Global.IsGamePlay || Global.IsPlayerDead)
            {
                yield return new WaitForSeconds(1.0f);
                continue;
            }
            // Both bounds are truncated before drawing. Stage 8's 2.5 and 4 become 2 and 4, so the
            // wait is 2 or 3 s.
            int random = UnityEngine.Random.Range((int)GrasshopperGenerateTimeFrom, (int)GrasshopperGenerateTimeTo);
            yield return new WaitForSeconds(random);
            UnityEngine.Object SliderPrefab = Resources.Load("Prefabs/Grasshopper");
            if (SliderPrefab != null)
            {
                GameObject slider = Instantiate(SliderPrefab) as GameObject;
                GameObject Canvas = GameObject.Find("Canvas");
                slider.transform.parent = Canvas.transform;
                // Range(1, Length-1) skips the first and last columns. For example, with five
                // positions only indices 1 to 3 are used.
                int rand = UnityEngine.Random.Range(1, Global.XPosArr.Length-1);
                slider.transform.position = new Vector3(Global.XPosArr[rand], -1000, 0);
                Debug.Log("load prefab file -- 蚂蚱");
            }
            else
            {
                Debug.Log("Failed to load prefab file -- 蚂蚱");
            }
        }
    }

    //蜘蛛最后来
    System.Collections.IEnumerator CreateSpider()
    {
        // Spider spawner. Each spider takes one slot of Global.SpiderState, so at most one spider
        // occupies a slot until the slot is freed.
        yield return new WaitForSeconds(SpiderGenerateDelay);
        while (true)
        {
            if (!Global.IsGamePlay || Global.IsPlayerDead)
            {
                yield return new WaitForSeconds(1.0f);
                continue;
            }
            int random = UnityEngine.Random.Range((int)SpiderGenerateTimeFrom, (int)SpiderGenerateTimeTo);
            yield return new WaitForSeconds(random);
            // The same index selects the SpiderState flag and the XSpiderPosArr position, so
            // SpiderState needs at least as many entries as XSpiderPosArr.
            int spiderIndex = UnityEngine.Random.Range(0, Global.XSpiderPosArr.Length);
            // When the drawn slot is taken, the loop waits 0.1 s and restarts, drawing a fresh
            // full interval before it tries again.
            if (!Global.SpiderState[spiderIndex])
            {
                yield return new WaitForSeconds(0.1f);
                continue;
            }
            UnityEngine.Object SliderPrefab = Resources.Load("Prefabs/Spider");
            if (SliderPrefab != null)
            {
                // The slot is marked taken before the spider is created. Within this class only
                // continuePlay and setHomeCanvasShow set it back to true.
                Global.SpiderState[spiderIndex] = false;
                GameObject slider = Instantiate(SliderPrefab) as GameObject;
                GameObject Canvas = GameObject.Find("Canvas");
                slider.transform.parent = Canvas.transform;
                // Spiders start high, at y=930, unlike the beetles, which start at y=-1000.
                slider.transform.position = new Vector3(Global.XSpiderPosArr[spiderIndex], 930, 0);
                Debug.Log("load prefab file -- 蜘蛛");
            }
            else
            {
                Debug.Log("Failed to load prefab file -- 蜘蛛");
            }
        }
    }

    /// <summary>
    /// Tree snake spawner. Each snake slot has a fixed three-part position in Global.TreeSnakePos.
    /// </summary>
    System.Collections.IEnumerator CreateTreeSnake()
    {
        yield return new WaitForSeconds(TreeSnakeGenerateDelay);
        while (true)
        {
            if (!Global.IsGamePlay || Global.IsPlayerDead)
            {
                yield return new WaitForSeconds(1.0f);
                continue;
            }
            int random = UnityEngine.Random.Range((int)(TreeSnakeGenerateTimeFrom * 10), (int)(TreeSnakeGenerateTimeTo * 10));
            yield return new WaitForSeconds(random / 10f);
            // The index is drawn from SnakeState's length and also used as the row of
            // TreeSnakePos, whose columns 0, 1 and 2 are read as x, y and z.
            int snakeIndex = UnityEngine.Random.Range(0, Global.SnakeState.Length);
            // Only a free slot is used. This loop reads the flag but does not set it to false.
            if (!Global.SnakeState[snakeIndex])
            {
                yield return new WaitForSeconds(0.1f);
                continue;
            }
            UnityEngine.Object SliderPrefab = Resources.Load("Prefabs/TreeSnake");
            if (SliderPrefab != null)
            {
                GameObject slider = Instantiate(SliderPrefab) as GameObject;
                GameObject Canvas = GameObject.Find("Canvas");
                slider.transform.parent = Canvas.transform;
                slider.transform.position = new Vector3(Global.TreeSnakePos[snakeIndex, 0], Global.TreeSnakePos[snakeIndex, 1], Global.TreeSnakePos[snakeIndex, 2]);
                Debug.Log("load prefab file -- 树洞虫");
            }
            else
            {
                Debug.Log("Failed to load prefab file -- 树洞虫");
            }
        }
    }

    public static float DelayTime = 0;

    /// <summary>
    /// Converts the current drag into Global.PlayerStatus. The branches are tested in order: up
    /// past MoveUpGap, down past MoveDownGap, then no vertical change, which only re-anchors. Left
    /// and right are tested only when none of those match, so a vertical move past a gap wins over
    /// horizontal travel in the same frame.
    /// </summary>
    void Update()
    {
        BeetleCommonUpSpeed = Global.BeetleCommonUpSpeed;
        BeetleHornUpSpeed = Global.BeetleHornUpSpeed;

        // 鼠标按下
        if (isDown)
        {
            // After a left or right swipe, the rest of the drag is ignored.
            if (IsJumping)
            {
                return;
            }
            // Re-anchoring uses the live mouse position, because there is no press event to take
            // it from.
            if (IsResetPos)
            {
                XCheckRightOrLeftPos = Input.mousePosition.x;
                YLastPos = Input.mousePosition.y;
                IsResetPos = false;
            }

            // Example: a press at y=200 dragged to y=260 gives 60 > 50, so the status becomes ToUp
            // and YLastPos moves to 260. Another upward move of more than 50 is then needed to
            // fire again.
            if (Input.mousePosition.y - YLastPos > MoveUpGap)
            {
                Global.PlayerStatus = Global.DirectionType.ToUp;
                YLastPos = Input.mousePosition.y;
                XLastPos = Input.mousePosition.x;
                if (DBG)
                {
                    Debug.Log("向上 ，位置： " + Input.mousePosition.y + " ,状态 ：" + Global.PlayerStatus);
                }
            }
            else if (Input.mousePosition.y - YLastPos < MoveDownGap)
            {
                Global.PlayerStatus = Global.DirectionType.ToDown;
                YLastPos = Input.mousePosition.y;
                XLastPos = Input.mousePosition.x;
                if (DBG)
                {
                    Debug.Log("鼠向下 ，位置： " + Input.mousePosition.y + " ,状态 ：" + Global.PlayerStatus);
                }
            }
            else if (Input.mousePosition.y - YLastPos < 0.0001f && Input.mousePosition.y - YLastPos > -0.0001f)
            {
                YLastPos = Input.mousePosition.y;
                XLastPos = Input.mousePosition.x;
                if (DBG)
                {
                    Debug.Log("位置： " + Input.mousePosition.y + " ,状态 ：" + Global.PlayerStatus);
                }
            }
            else if (Input.mousePosition.x - XCheckRightOrLeftPos < -80)
            {
                // Example: a press at x=500 dragged to x=410 gives -90 < -80, so the status
                // becomes ToLeft and IsJumping blocks further gestures. The right branch below
                // works the same way with +80.
                Global.PlayerStatus = Global.DirectionType.ToLeft;
                XLastPos = Input.mousePosition.x;
                Debug.Log("位置： " + Input.mousePosition.x + " ,状态 ：" + Global.PlayerStatus);
                IsJumping = true;
            }
            else if (Input.mousePosition.x - XCheckRightOrLeftPos > 80)
            {
                Global.PlayerStatus = Global.DirectionType.ToRight;
                XLastPos = Input.mousePosition.x;
                Debug.Log("位置： " + Input.mousePosition.x + " ,状态 ：" + Global.PlayerStatus);
                IsJumping = true;
            }
        }
        else // 鼠标抬起
        {
            if (DBG)
            {
                Debug.Log("鼠标抬起，位置：" + Input.mousePosition.y + " ,状态 ：" + Global.PlayerStatus);
            }
        }

    }

    void FixedUpdate()
    {
    }

    // 按钮上绑定OnPointerDown事件
    // 鼠标按下
    public void OnPointerDown(PointerEventData eventData)
    {
        // pressPosition is in screen coordinates, the same space Update compares against
        // Input.mousePosition, so both anchors can be set straight from the press.
        XCheckRightOrLeftPos = eventData.pressPosition.x;
        YLastPos = eventData.pressPosition.y;
        if (DBG)
        {
            Debug.Log("click position Y : " + YLastPos);
        }
        // 按下按键
        isDown = true;
    }

    // 按钮上绑定OnPointerUp事件
    // 鼠标抬起
    public void OnPointerUp(PointerEventData eventData)
    {

        // 松开按键
        isDown = false;
        // Only vertical statuses reset to NotMove when the pointer is released. A ToLeft or
        // ToRight set during the drag is left in place.
        if (Global.PlayerStatus == Global.DirectionType.ToUp
            || Global.PlayerStatus == Global.DirectionType.ToDown)
        {
            Global.PlayerStatus = Global.DirectionType.NotMove;
        }

    }

    // 按钮上绑定OnPointerClick事件
    // 鼠标点击
    public void OnPointerClick(PointerEventData eventData)
    {

        // Only logs, and only while DBG is set.
        if (DBG)
        {
            Debug.Log("OnPointerClick");
        }
    }
}
