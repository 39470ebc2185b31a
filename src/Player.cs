using System;
using UnityEngine;
using UnityEngine.UI;

public class Player : MonoBehaviour
{
    #region 帧动画精灵数组
    public Sprite[] LeftUpFrames;
    public Sprite[] RightUpFrames;
    public Sprite[] LeftDownFrames;
    public Sprite[] RightDownFrames;
    public Sprite[] DieFrames;
    #endregion
    /// <summary>
    /// Found in Start, so any method that uses it must not run before Start.
    /// </summary>
    private Image player;

    /// <summary>
    /// Set by collisions with objects named top and bottom and cleared on any collision exit; while
    /// set, they block further movement that way.
    /// </summary>
    private bool IsTop = false;
    private bool IsBottom = false;

    /// <summary>
    /// 活着的时候 正在移动
    /// </summary>
    private bool IsMove = false;

    public float UpSpeed = 600f;
    public float DownSpeed = 850f;
    public float AnimUpSpeed = 20f;
    public float AnimDownSpeed = 20f;
    public float DeadDownSpeed = 1000f;
    /// <summary>
    /// Number of FixedUpdate steps per death frame, used as a modulus, so it must be at least 1.
    /// With 1 the frame advances every step; with 3, every third step.
    /// </summary>
    public int dieAnimMod = 1;
    /// <summary>
    /// A copy of Global.PlayerStatus refreshed every FixedUpdate and shown in the inspector.
    /// </summary>
    public Global.DirectionType state;

    private Text ScoreTxt;


    private Image top;
    private Image bottom;
    /// <summary>
    /// Lane index into Global.XPosArr, from 0 to 5. It is static so that GameCtr and the restart
    /// code can reset it. Even indexes use the left-facing frames and odd ones the right-facing
    /// frames.
    /// </summary>
    public static int CurrentIndex = 2;

    #region 音效播放器
    private AudioSource DieAudioSource;
    private AudioSource UpDownMoveAudioSource;
    private AudioSource RightLeftMoveAudioSource;
    private AudioSource CollideWormAudioSource;
    #endregion
    #region 音效剪辑
    /// <summary>
    /// 游戏死亡音频
    /// </summary>
    public AudioClip DieAudioClip;
    /// <summary>
    /// 移动上下音频
    /// </summary>
    public AudioClip UpDownMoveAudioClip;
    /// <summary>
    /// 移动左右音频
    /// </summary>
    public AudioClip RightLeftMoveAudioClip;
    /// <summary>
    /// 碰撞昆虫时播放的音频
    /// </summary>
    public AudioClip CollideWormAudioClip;
    #endregion

    /// <summary>
    /// 是否正在播放移动的音效
    /// </summary>
    private bool isMovePlayAudio = false;

    /// <summary>
    /// dieCnt counts FixedUpdate steps while dead, and dieIndex is the current DieFrames entry.
    /// ResetPlayerPosition resets both.
    /// </summary>
    private int dieCnt = 0;
    private int dieIndex = 0;

    private float x;

    /// <summary>
    /// Four separate sources are added, so the movement loop, the lane-change sound, the death
    /// sound and the hit sound can play without cutting each other off.
    /// </summary>
    void Awake()
    {
        //添加音频组件
        DieAudioSource = gameObject.AddComponent<AudioSource>();
        UpDownMoveAudioSource = gameObject.AddComponent<AudioSource>();
        RightLeftMoveAudioSource = gameObject.AddComponent<AudioSource>();
        CollideWormAudioSource = gameObject.AddComponent<AudioSource>();


    }

    /// <summary>
    /// The collider is disabled before the effects check, so it happens even with sound off. The
    /// looping movement sound is stopped before the death sound starts.
    /// </summary>
    public void playDieAudio()
    {
        //死亡时，禁用碰撞器
        player.transform.GetComponent<BoxCollider2D>().enabled = false;
        if (!Global.IsEffectOpen)
        {
            return;
        }
        stopUpDownAudio();
        DieAudioSource.clip = DieAudioClip;
        DieAudioSource.Play();
    }

    public void pauseDieAudio()
    {
        DieAudioSource.clip = DieAudioClip;
        DieAudioSource.Pause();
    }

    /// <summary>
    /// isMovePlayAudio stops the loop from restarting from its beginning on every FixedUpdate step
    /// while the player keeps moving.
    /// </summary>
    public void playUpDownAudio()
    {
        if (!Global.IsEffectOpen || isMovePlayAudio)
        {
            return;
        }
        isMovePlayAudio = true;
        UpDownMoveAudioSource.clip = UpDownMoveAudioClip;
        UpDownMoveAudioSource.loop = true;
        UpDownMoveAudioSource.Play();
    }

    /// <summary>
    /// Because of the early return, isMovePlayAudio is cleared only while effects are on.
    /// </summary>
    public void stopUpDownAudio()
    {
        if (!Global.IsEffectOpen)
        {
            return;
        }
        isMovePlayAudio = false;
        UpDownMoveAudioSource.clip = UpDownMoveAudioClip;
        UpDownMoveAudioSource.Stop();
    }

    public void playRightLeftAudio()
    {
        if (!Global.IsEffectOpen)
        {
            return;
        }
        RightLeftMoveAudioSource.clip = RightLeftMoveAudioClip;
        RightLeftMoveAudioSource.Play();
    }

    public void stopRightLeftAudio()
    {
        if (!Global.IsEffectOpen)
        {
            return;
        }
        RightLeftMoveAudioSource.clip = RightLeftMoveAudioClip;
        RightLeftMoveAudioSource.Stop();
    }

    public void playCollideWormAudio()
    {
        if (!Global.IsEffectOpen)
        {
            return;
        }
        CollideWormAudioSource.clip = CollideWormAudioClip;
        CollideWormAudioSource.Play();
    }

    /// <summary>
    /// 熊猫碰撞到昆虫获得积分，显示增加的分数提示
    /// </summary>
    /// <param name="score"></param>
    public void ShowScoreAddToast(int score)
    {
        // Only the values 2, 3 and 5 have a toast prefab, and any other value shows nothing. The
        // prefab is loaded from Resources, placed 40 units above the player under Canvas, and
        // destroyed after 0.7 seconds. A prefab that fails to load is skipped.
        if (score == 2)
        {
            UnityEngine.Object prefabAddScre = Resources.Load("Prefabs/ScoreAdd2");
            if (prefabAddScre != null)
            {
                GameObject obj = Instantiate(prefabAddScre) as GameObject;
                GameObject parent = GameObject.Find("Canvas");
                // Assigning parent keeps the world position, so the next line decides where the
                // toast appears.
                obj.transform.parent = parent.transform;
                obj.transform.position = new Vector3(player.transform.position.x, player.transform.position.y + 40, 0);
                Destroy(obj, 0.7f);
            }
        }
        else if (score == 3)
        {
            UnityEngine.Object prefabAddScre = Resources.Load("Prefabs/ScoreAdd3");
            if (prefabAddScre != null)
            {
                GameObject obj = Instantiate(prefabAddScre) as GameObject;
                GameObject parent = GameObject.Find("Canvas");
                obj.transform.parent = parent.transform;
                obj.transform.position = new Vector3(player.transform.position.x, player.transform.position.y + 40, 0);
                Destroy(obj, 0.7f);
            }
        }
        else if (score == 5)
        {
            UnityEngine.Object prefabAddScre = Resources.Load("Prefabs/ScoreAdd5");
            if (prefabAddScre != null)
            {
                GameObject obj = Instantiate(prefabAddScre) as GameObject;
                GameObject parent = GameObject.Find("Canvas");
                obj.transform.parent = parent.transform;
                obj.transform.position = new Vector3(player.transform.position.x, player.transform.position.y + 40, 0);
                Destroy(obj, 0.7f);
            }
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        // The top and bottom bars are pinned at y = 959 and y = -959 here. Update and the top
        // collision handler pin them again, so they keep that position whatever moved them.
        player = GameObject.Find("CanvasPlayer/player").GetComponent<Image>();

        ScoreTxt = GameObject.Find("Canvas/score").GetComponent<Text>();
        // The score text stays hidden until ResetPlayerPosition shows it for a run.
        ScoreTxt.gameObject.SetActive(false);
        top = GameObject.Find("Canvas/top").GetComponent<Image>();
        bottom = GameObject.Find("Canvas/bottom").GetComponent<Image>();
        top.transform.position = new Vector3(0, 959, 0);
        bottom.transform.position = new Vector3(0, -959, 0);

        Debug.Log("进入游戏");
    }

    public void setPlayInBottom()
    {
        // Parks the player in lane 2 at y = -1200, the same height the death branch uses once the
        // fall passes -1000.
        transform.position = new Vector3(Global.XPosArr[2], -1200, 0);
    }

    /// <summary>
    /// Begins a run. It re-enables the collider that playDieAudio disabled, puts the player in lane
    /// 2 at y = 64, shows the score and restarts the death animation at frame 0. CurrentIndex is
    /// not reset here; ResetPlayer resets it.
    /// </summary>
    public void ResetPlayerPosition()
    {
        player.transform.GetComponent<BoxCollider2D>().enabled = true;
        transform.position = new Vector3(Global.XPosArr[2], 64, 0);
        player.sprite = LeftUpFrames[0];
        ScoreTxt.gameObject.SetActive(true);
        dieCnt = 0;
        dieIndex = 0;
    }

    /// <summary>
    /// Clears the movement flags and the static lane and jump state and hides the score text,
    /// undoing what ResetPlayerPosition shows.
    /// </summary>
    public void ResetPlayer()
    {
        Debug.Log("重置熊猫状态");
        Global.PlayerStatus = Global.DirectionType.NotMove;
        GameCtr.IsJumping = false;
        CurrentIndex = 2;
        IsMove = false;
        ScoreTxt.text = "0";
        IsBottom = false;
        IsTop = false;
        ScoreTxt.gameObject.SetActive(false);
        player.sprite = LeftUpFrames[0];
    }

    // Update is called once per frame
    void Update()
    {
        ScoreTxt.text = Global.score.ToString();
        top.transform.position = new Vector3(0, 959, 0);
        bottom.transform.position = new Vector3(0, -959, 0);
        // The score text and both bars are refreshed even while play is paused.
        if (!Global.IsGamePlay)
        {
            return;
        }
        if (IsMove)
        {
            int i;
            // Lanes 0, 2 and 4 pick the left frame sets; all other lanes pick the right ones.
            if (CurrentIndex == 0 || CurrentIndex == 2 || CurrentIndex == 4)
            {
                if (Global.PlayerStatus == Global.DirectionType.ToUp)
                {

                    // The frame comes from elapsed time. For example, at AnimUpSpeed 20 and
                    // Time.time 1.23, the value is (int)24.6 = 24, which gives frame 0 with 8
                    // frames. Any status other than ToUp uses the down frames.
                    i = (int)(Time.time * AnimUpSpeed) % LeftUpFrames.Length;
                    player.sprite = LeftUpFrames[i];
                }
                else
                {
                    i = (int)(Time.time * AnimDownSpeed) % LeftDownFrames.Length;
                    player.sprite = LeftDownFrames[i];
                }
            }
            else
            {

                if (Global.PlayerStatus == Global.DirectionType.ToUp)
                {

                    i = (int)(Time.time * AnimUpSpeed) % RightUpFrames.Length;
                    player.sprite = RightUpFrames[i];
                }
                else
                {
                    i = (int)(Time.time * AnimDownSpeed) % RightDownFrames.Length;
                    player.sprite = RightDownFrames[i];
                }
            }
        }
        else
        {
            // When idle, the first up frame for the lane's side is shown.
            if (CurrentIndex == 0 || CurrentIndex == 2 || CurrentIndex == 4)
            {
                player.sprite = LeftUpFrames[0];
            }
            else
            {
                player.sprite = RightUpFrames[0];
            }
        }

        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Moved)
            {
                Debug.Log("Touch move");
            }
        }


    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        Debug.Log("开始碰撞");
        Debug.Log("碰撞器名称 ：" + collision.gameObject.name);
        // Matching is by object name, so the bars must keep the names bottom and top. Hitting
        // bottom also stops movement, while hitting top only blocks further upward motion.
        if (collision.gameObject.name.Equals("bottom"))
        {
            Debug.Log("玩家碰到底部");
            IsBottom = true;
            Global.PlayerStatus = Global.DirectionType.NotMove;
        }
        else if (collision.gameObject.name.Equals("top"))
        {
            Debug.Log("玩家触碰到顶部");
            IsTop = true;
            GameObject.Find("Canvas/top").GetComponent<Image>().transform.position = new Vector3(0, 959, 0);
        }
    }

    private void OnCollisionExit2D(Collision2D collision)
    {
        Debug.Log("离开碰撞");
        Debug.Log("碰撞器名称 ：" + collision.gameObject.name);
        // Any exit clears both flags, not only the one for the object being left.
        IsBottom = false;
        IsTop = false;
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        Debug.Log("OnTriggerEnter2D name : " + collision.name);
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        Debug.Log("OnTriggerExit2D name : " + collision.name);
    }

    void FixedUpdate()
    {
        state = Global.PlayerStatus;
        // The death branch is checked before the paused check, so the fall plays even when play is
        // paused.
        if (Global.IsPlayerDead)
        {
            // Once the player is below y = -1000, it is parked at x = 0, y = -1200 and the frames
            // stop advancing.
            if (player.transform.position.y < -1000)
            {
                transform.position = new Vector3(0, -1200, 0);
            }
            else
            {
                dieCnt++;
                // For example, with dieAnimMod 2 the frame advances on steps 2, 4 and 6. dieIndex
                // is capped at the last frame, so the final pose holds.
                if (dieCnt % dieAnimMod == 0)
                {
                    dieIndex++;
                    if (dieIndex >= DieFrames.Length)
                    {
                        dieIndex = DieFrames.Length - 1;
                    }
                }
                player.sprite = DieFrames[dieIndex];
                //死亡动画
                transform.Translate(Vector3.down * DeadDownSpeed * Time.deltaTime);
            }
            return;
        }
        //正常状态 游戏进行中
        if (!Global.IsGamePlay)
        {
            return;
        }
        //用户道具上下移动
        if(Global.PlayerStatus == Global.DirectionType.ToUp && !IsTop)
        {
            // This branch runs only while the top bar is not touched. A ToUp status with IsTop set
            // falls through to the final else, which sets IsMove to false.
            player.transform.Translate(Vector3.up * UpSpeed * Time.deltaTime);
            IsMove = true;
        }
        else if(Global.PlayerStatus == Global.DirectionType.ToDown && !IsBottom)
        {
            player.transform.Translate(Vector3.down * DownSpeed * Time.deltaTime);
            IsMove = true;
        }
        else if (Global.PlayerStatus == Global.DirectionType.ToRight)
        {
            // A lane change takes several steps and leaves IsMove unchanged; the up/down loop is
            // stopped on each step.
            JumpRight();
            stopUpDownAudio();
            playRightLeftAudio();
        }
        else if (Global.PlayerStatus == Global.DirectionType.ToLeft)
        {
            JumpLeft();
            stopUpDownAudio();
            playRightLeftAudio();
        }
        else
        {
            IsMove = false;
        }

        //播放上下移动的音效
        if (IsMove)
        {
            // The loop plays while the player moves vertically and stops otherwise. The guard in
            // playUpDownAudio keeps it from restarting on every step.
            playUpDownAudio();
        }
        else
        {
            stopUpDownAudio();
        }

    }

    /// <summary>
    /// Moves at most MoveSpeed * deltaTime toward the left lane's x while keeping y. For example,
    /// at 2200 and 0.02 s one step is 44 units, so going from x = -60 to -300 (240 units) takes six
    /// steps. Within 0.5 units the index drops, the status returns to NotMove, IsJumping is cleared
    /// and IsResetPos is set. In lane 0 it only ends the jump.
    /// </summary>
    private void JumpLeft()
    {
        Debug.Log("to left ");
        if (CurrentIndex > 0)
        {
            player.transform.position = Vector3.MoveTowards(player.transform.position, new Vector3(Global.XPosArr[CurrentIndex - 1], player.transform.position.y, 0), Time.deltaTime * Global.MoveSpeed);
            float xPosPlayer = player.gameObject.transform.position.x;
            if (Math.Abs(xPosPlayer - Global.XPosArr[CurrentIndex - 1]) < 0.5)
            {
                CurrentIndex--;
                Debug.Log("向左移动,到达所在位置 current index : " + Player.CurrentIndex);
                Global.PlayerStatus = Global.DirectionType.NotMove;
                GameCtr.IsJumping = false;
                GameCtr.IsResetPos = true;
            }
            else
            {
                Debug.Log("未到所在位置");
                Debug.Log(Global.PlayerStatus);
            }
        }
        else
        {
            Debug.Log("已经是最左侧");
            Global.PlayerStatus = Global.DirectionType.NotMove;
            GameCtr.IsJumping = false;
            GameCtr.IsResetPos = true;
        }
    }

    /// <summary>
    /// Works the same way as JumpLeft, moving toward CurrentIndex + 1, with lane 5 as the right
    /// edge where it only ends the jump.
    /// </summary>
    private void JumpRight()
    {
        if (CurrentIndex < 5)
        {
            player.transform.position = Vector3.MoveTowards(player.transform.position, new Vector3(Global.XPosArr[CurrentIndex + 1], player.transform.position.y, 0), Time.deltaTime * Global.MoveSpeed);
            float xPos = player.gameObject.transform.position.x;
            if (Math.Abs(xPos - Global.XPosArr[CurrentIndex + 1]) < 0.5)
            {
                CurrentIndex++;
                Debug.Log("向右移动 current index : " + Player.CurrentIndex);
                Global.PlayerStatus = Global.DirectionType.NotMove;
                GameCtr.IsJumping = false;
                GameCtr.IsResetPos = true;
            }
        }
        else
        {
            Global.PlayerStatus = Global.DirectionType.NotMove;
            GameCtr.IsJumping = false;
            GameCtr.IsResetPos = true;
        }
    }
}
