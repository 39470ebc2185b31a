/*
 * Drives one grasshopper enemy on a UI Image. Its spawn x picks a lane (Global.XPosArr entries 1
 * and 2, or 3 and 4) and the first jump direction. A coroutine turns IsJumping on after each rest,
 * and while it holds, FixedUpdate animates the grasshopper and moves it toward the other side of
 * its lane. Named trigger lines end each jump, choose the next direction and raise the next peak.
 * Touching the player either kills the player or, when the player moves down onto a resting
 * grasshopper, kills the grasshopper, which then falls along a sagging path until it leaves
 * through the bottom trigger.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Grasshopper : MonoBehaviour
{
    /// <summary>
    /// Set by the stomp branch of OnTriggerEnter2D. Once true, FixedUpdate runs only the fall, and
    /// the bottom trigger may destroy the object.
    /// </summary>
    public bool IsDead = false;

    public float DeadDownSpeed = 1000;

    // 跳左右： 摄像头左侧生成 true  右侧生成  false;  具体某一次跳跃情况 NextJumpToLeft 而定
    private bool IsGenerateFromLeft = true;
    public float AnimSpeed = 5f; //动图播放速度 数字越大speed越快  默认5f 
    public Sprite[] JumpLeftFrames; //向左跳跃的图片数组
    public Sprite[] JumpRightFrames;//向右跳跃的图片数组
    public Sprite[] JumpLeftReadyFrames;//向左跳跃的蓄力数组
    public Sprite[] JumpRightReadyFrames; //向右跳跃的蓄力数组
    private Image worm;
    private bool IsJumpBetweenAB = false;//是否处于AB键跳跃模式  true - AB模式    flase- CD模式
    private bool IsJumping = false;  //是否处于跳跃状态 true- 处于  false- 不处于
    private bool NextJumpToLeft = false;//下一次是否向左跳跃  true- 左跳  false- 右跳

    public float HeightGap = 300f; //每次跳跃的高度 正数
    /// <summary>
    /// Target y for the current jump. It starts HeightGap above the spawn y and is recomputed from
    /// the landing y at every line trigger, so each jump aims HeightGap above where the last one
    /// stopped.
    /// </summary>
    private float JumpY; //跳跃的高度
    public float StayTime = 1f;  //在C处停留时长

    /// <summary>
    /// True until the first dead physics step has captured the fall start, end, direction and
    /// initial vertical speed. It is then set false so those values stay fixed for the rest of the
    /// fall.
    /// </summary>
    private bool IsGetDeadPos = true; //是否已经获取了死亡掉落的位置，只获取一次
    public Vector3 need_direction;
    public float g = 9.81f; //自由落体下落加速度
    public float verticalSpeed; //竖直下落速度
    /// <summary>
    /// Speed along the straight fall path in units per second; it is also the divisor that sets how
    /// long the fall takes.
    /// </summary>
    private float speed = 1300f;//直线速度的模
    private Vector3 t1 = new Vector3(); //开始坐标，死亡位置
    private Vector3 t2 = new Vector3(); //最终坐标，掉下去的指定位置

    private bool isCollisionOnMyself = false;
    private bool isNeedPlayAudio = true; //是否需要播放音效 每次跳跃只播放一次
    private bool isNeedPauseAudio = true; //是否需要暂停音效 每次跳跃只暂停一次
    private AudioSource audioSource; //播放效果的组件
    public AudioClip audioClip; //效果资源

    private int cnt = 0;

    private void Awake()
    {
        // Added in Awake so the source exists before Start or any trigger can call playAudio or
        // stopAudio.
        audioSource = this.gameObject.AddComponent<AudioSource>();
    }

    void Start()
    {
        worm = GetComponent<Image>();
        // Spawn x must match a lane entry within 0.0001. Entries 1 and 2 select the AB lane; every
        // other x takes the CD branch.
        float x_pos = worm.gameObject.transform.position.x;
        JumpY = worm.gameObject.transform.position.y + HeightGap;
        if (System.Math.Abs(x_pos - Global.XPosArr[1]) < 0.0001 || System.Math.Abs(x_pos - Global.XPosArr[2]) < 0.0001)//在AB处
        {
            IsJumpBetweenAB = true;
            if (System.Math.Abs(x_pos - Global.XPosArr[1]) < 0.0001)
            {
                IsGenerateFromLeft = false; //出现在摄像头右侧、预备向右跳跃
                NextJumpToLeft = false;
            }
            else
            {
                IsGenerateFromLeft = true; //出现在摄像头左侧、预备向左跳跃
                NextJumpToLeft = true;
            }
        }
        else //在CD处
        {
            IsJumpBetweenAB = false;
            if (System.Math.Abs(x_pos - Global.XPosArr[3]) < 0.0001)
            {
                IsGenerateFromLeft = false;//出现在摄像头右侧、预备向右跳跃
                NextJumpToLeft = false;
            }
            else
            {
                // Any x other than entry 3 lands here, including an x that matches no entry, and
                // the first jump still goes right.
                IsGenerateFromLeft = true; //出现在摄像头左侧、预备向右跳跃
                NextJumpToLeft = false;
            }
        }
        // Started by string name so OnTriggerExit2D can stop it with the same string.
        StartCoroutine("GrasshopperBehaviorControl");
    }

    private void playAudio()
    {
        // Both audio helpers return early when Global.IsEffectOpen is false.
        if (!Global.IsEffectOpen) return;
        audioSource.clip = audioClip;
        audioSource.Play();
    }

    private void stopAudio()
    {
        if (!Global.IsEffectOpen) return;
        audioSource.clip = audioClip;
        audioSource.Stop();
    }

    /// <summary>
    /// Only switches resting to jumping; OnTriggerEnter2D switches it back when a line trigger is
    /// hit. After a landing, the rest lasts whatever remains of the current 0.5 s poll plus
    /// StayTime, so with StayTime 1 the pause is between 1 and 1.5 s. The first jump also waits for
    /// the 1 s lead-in.
    /// </summary>
    IEnumerator GrasshopperBehaviorControl()
    {
        yield return new WaitForSeconds(1f); //先在侧边静止 1s
        while (true)
        {
            if (!IsJumping) //还在处于静止状态
            {
                Debug.Log("蚂蚱开始处于idle状态");
                yield return new WaitForSeconds(StayTime); //在当前处停留StayTime s
                IsJumping = true; //下面开始执行跳跃操作
                // Re-arms the one-shot jump sound that FixedUpdate plays on the first jumping
                // step.
                isNeedPlayAudio = true;
            }
            yield return new WaitForSeconds(0.5f);
        }
    }

    void Update()
    {
    }

    private void FixedUpdate()
    {
        // While play is off nothing moves or animates, and stopAudio runs on every physics step.
        if (Global.IsGamePlay) //游戏进度分配
        {
            if (IsDead) //处于死亡状态
            {
                if (IsGetDeadPos)//还没获取坐标
                {
                    // 获取最终地点  根据目前的 x 坐标 
                    float x_pos = worm.gameObject.transform.position.x;
                    // t1 is the death position. t2 is chosen by which lane entry the x lies within
                    // 30 units of; if none matches, it keeps its previous value, which is the zero
                    // vector at first.
                    t1 = worm.gameObject.transform.position;
                    Debug.Log("蚂蚱死亡位置 ：" + "x:" + t1.x + " , y:" + t1.y);
                    if (System.Math.Abs(x_pos - Global.XPosArr[1]) < 30f) //在B位置跳出的虫子
                    {
                        t2 = new Vector3(-100f, -1200f, 0f);
                    }
                    else if (System.Math.Abs(x_pos - Global.XPosArr[2]) < 30f) //处于A位置跳出的虫子
                    {
                        t2 = new Vector3(-190f, -1200f, 0f);
                    }
                    else if (System.Math.Abs(x_pos - Global.XPosArr[3]) < 30f) //处于C位置跳出的虫子
                    {
                        t2 = new Vector3(220f, -1200f, 0f);
                    }
                    else if (System.Math.Abs(x_pos - Global.XPosArr[4]) < 30f)//处于D位置跳出的虫子
                    {
                        t2 = new Vector3(120f, -1200f, 0f);
                    }
                    Debug.Log("蚂蚱掉落位置 ：" + "x:" + t2.x + " , y:" + t2.y);

                    //方向向量
                    float distance_y = Vector3.Distance(t1, t2);
                    Debug.Log("Distance : " + distance_y);
                    // verticalSpeed starts at g * T / 2, where T = distance / speed is the travel
                    // time. The extra downward speed therefore falls to zero halfway and reaches
                    // -verticalSpeed at T, with no net vertical offset: the body sags below the
                    // straight line and rejoins it at t2. For a distance of 1300, T = 1 s and
                    // verticalSpeed = 9.81 * 0.5 = 4.905.
                    need_direction = (t2 - t1).normalized;
                    float xx = distance_y / speed / 2;
                    verticalSpeed = g * xx;
                    IsGetDeadPos = false;
                }
                else
                {
                    // Motion does not stop at t2; the body keeps moving along need_direction until
                    // OnTriggerExit2D sees the bottom trigger.
                    verticalSpeed = verticalSpeed - g * Time.fixedDeltaTime;
                    transform.Translate(need_direction * speed * Time.fixedDeltaTime);
                    transform.Translate(Vector3.down * verticalSpeed * Time.fixedDeltaTime);
                }
                // Returning here keeps a dead grasshopper from running the jump or ready
                // animation.
                return;
            }

            if (IsJumping)  //处于跳跃状态
            {
                if (isNeedPlayAudio)
                {
                    playAudio();
                    isNeedPlayAudio = false;
                }

                if (NextJumpToLeft) //往左跳
                {
                    // The frame index is floor(Time.time * AnimSpeed) modulo the array length. For
                    // example, Time.time 3.7 with AnimSpeed 5 gives 18, which shows frame 2 of a
                    // 4-frame array. Every frame array must be non-empty for the modulo to work.
                    Debug.Log("蚂蚱左跳跃");
                    //处理frame
                    //Time.time返回程序运行了以秒为单位的时间 然后加上animationSpeed AS变大则curFrame(x)变大 x变大：c变大(从0开始) Z增加 
                    int indx = (int)(Time.time * AnimSpeed) % this.JumpLeftFrames.Length;
                    worm.sprite = this.JumpLeftFrames[indx];
                    //处理坐标
                    if (IsJumpBetweenAB)
                    {
                        // MoveTowards advances at most 1000 units per second toward the lane entry
                        // at height JumpY. Reaching that point does not end the jump; only a line
                        // trigger does. Left jumps target entry 1 (AB) or 3 (CD); right jumps
                        // target 2 or 4.
                        worm.transform.position = Vector3.MoveTowards(transform.position, new Vector3(Global.XPosArr[1], JumpY, 0), Time.deltaTime * 1000);
                    }
                    else
                    {
                        worm.transform.position = Vector3.MoveTowards(transform.position, new Vector3(Global.XPosArr[3], JumpY, 0), Time.deltaTime * 1000);
                    }
                }
                else //往右跳
                {
                    Debug.Log("蚂蚱右跳跃");
                    int indx = (int)(Time.time * AnimSpeed) % this.JumpRightFrames.Length;
                    worm.sprite = this.JumpRightFrames[indx];
                    if (IsJumpBetweenAB)
                    {
                        worm.transform.position = Vector3.MoveTowards(transform.position, new Vector3(Global.XPosArr[2], JumpY, 0), Time.deltaTime * 1000);
                    }
                    else
                    {
                        worm.transform.position = Vector3.MoveTowards(transform.position, new Vector3(Global.XPosArr[4], JumpY, 0), Time.deltaTime * 1000);
                    }
                }
            }
            else //处于未跳跃
            {
                // While resting, the charge-up frames for the pending direction loop using the
                // same time-based index.
                if (NextJumpToLeft)
                {
                    //播放蓄力动图
                    int indx = (int)(Time.time * AnimSpeed) % this.JumpLeftReadyFrames.Length;
                    worm.sprite = this.JumpLeftReadyFrames[indx];
                }
                else
                {
                    int indx = (int)(Time.time * AnimSpeed) % this.JumpRightReadyFrames.Length;
                    worm.sprite = this.JumpRightReadyFrames[indx];
                }
            }
        }
        else //当游戏暂停时停止播放音效
        {
            stopAudio();
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.name.Equals("player") && !IsDead)
        {
            //碰到players
            if (IsJumping || Global.PlayerStatus != Global.DirectionType.ToDown)
            {
                //玩家挂掉
                Debug.Log("玩家挂掉");
                stopAudio();
                isCollisionOnMyself = true;
                // Clearing IsGamePlay freezes this script's FixedUpdate; PlayDie shows the ending
                // canvas 0.5 s later.
                Global.IsGamePlay = false;
                Global.IsPlayerDead = true;
                GameObject.Find("CanvasPlayer/player").GetComponent<Player>().playDieAudio();
                Invoke("PlayDie", 0.5f);
            }
            else if (Global.PlayerStatus == Global.DirectionType.ToDown)
            {
                //虫子挂掉
                Debug.Log("蚂蚱死掉");
                stopAudio();
                // From the next physics step, FixedUpdate switches to the fall path.
                this.IsDead = true;
                Global.score += 5;
                GameObject.Find("CanvasPlayer/player").GetComponent<Player>().ShowScoreAddToast(5);
                GameObject.Find("CanvasPlayer/player").GetComponent<Player>().playCollideWormAudio();
            }
        }
        //重置
        if (collision.name.Equals("line1")) //有四条触发线 只会选择其中一条作为下一次跳跃的最终点: 冷却时间、方向
        {
            //跳到line1停下
            Debug.Log("跳到line1");
            // These line checks run even for a dead grasshopper. line1 and line3 set the next jump
            // to the right, line2 and line4 to the left. Each also ends the jump, so the
            // coroutine's next poll starts the rest.
            JumpY = worm.gameObject.transform.position.y + HeightGap; //跳跃最高点 更新到现有位置的偏移量 自身位置更新了跳跃位置就偏移
            NextJumpToLeft = false;
            IsJumping = false; //进入停靠时间 
            isNeedPauseAudio = true;
        }
        if (collision.name.Equals("line2"))
        {
            //跳到line2停下
            Debug.Log("跳到line2");
            JumpY = worm.gameObject.transform.position.y + HeightGap;
            NextJumpToLeft = true;
            IsJumping = false;
            isNeedPauseAudio = true;
        }
        if (collision.name.Equals("line3"))
        {
            //跳到line3停下
            Debug.Log("跳到line3");
            JumpY = worm.gameObject.transform.position.y + HeightGap;
            NextJumpToLeft = false;
            IsJumping = false;
            isNeedPauseAudio = true;
        }
        if (collision.name.Equals("line4"))
        {
            //跳到line4停下
            Debug.Log("跳到line4");
            JumpY = worm.gameObject.transform.position.y + HeightGap;
            NextJumpToLeft = true;
            IsJumping = false;
            isNeedPauseAudio = true;
        }
    }

    void PlayDie()
    {
        // The manager is looked up by hierarchy path on every call, so CanvasManager/manager with
        // a GameCtr must exist.
        GameObject.Find("CanvasManager/manager").GetComponent<GameCtr>().setEndingCanvasShow();
        isCollisionOnMyself = false;
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.name.Equals("top")) //飞出界面 销毁该虫子 
        {
            Debug.Log("已经离开了界面 name : " + collision.name);
            stopAudio();
            // Stopped with the same string name used in Start.
            StopCoroutine("GrasshopperBehaviorControl");
            Destroy(this.gameObject);
        }
        else if (collision.name.Equals("bottom"))
        {
            // The bottom trigger removes only a grasshopper that is already falling dead; a living
            // one that exits it stays.
            if (IsDead)
            {
                stopAudio();
                Destroy(this.gameObject);
            }
        }
    }
}
