/*
 * Drives a crawling bug that rises up a lane, drawn in one of three randomly chosen colours and
 * facing a side fixed by its starting lane. If the player touches it while moving down, it scores
 * two points and falls off in an arc toward a point below the screen chosen by its lane. Any other
 * player contact ends the game. Awake picks the frame set before Start reads the position, and
 * FixedUpdate works out the fall path on the first dead step and moves the bug on later steps.
 */
using UnityEngine;
using UnityEngine.UI;

public class BeetleCommon : MonoBehaviour
{
    public float DeadDownSpeed = 1000;
    public float DownSpeed = 450;
    public float AnimSpeed = 5;
    public bool IsDead = false;
    public bool isCollisionOnMyself = false;
    public Sprite[] LeftFrames;
    public Sprite[] RightFrames;
    public Sprite[] LeftRedWormFrames;
    public Sprite[] RightRedWormFrames;
    public Sprite[] LeftPurpleWormFrames;
    public Sprite[] RightPurpleWormFrames;
	public Sprite[] LeftYellowWormFrames;
	public Sprite[] RightYellowWormFrames;

    private Image worm;
    private bool IsGenerateFromLeft = true;
    /// <summary>
    /// Unit vector from the death position toward the lane's target point, set once on the first
    /// dead step.
    /// </summary>
    public Vector3 need_direction;  // 水平面上的速度
    public float g = (float)9.81;   // 重力加速度
    /// <summary>
    /// Starts at g times the flight time worked out below and is lowered by g each second of fixed
    /// steps.
    /// </summary>
    public float verticalSpeed;  // y轴方向垂直速度
    private float speed = 1300;  // 水平速度
    /// <summary>
    /// Stays true until the first dead fixed step has computed t1, t2 and the speeds; that step
    /// does not move the bug.
    /// </summary>
    private bool IsGetDeadPos = true;
    private Vector3 t1;
    private Vector3 t2;

    private void Awake()
    {
        // The int overload excludes the upper bound, so index is 1, 2 or 3 and every branch below
        // can be reached. The chosen colour replaces the Left and Right frame arrays.
        int index = Random.Range(1, 4);
        Debug.Log("普通虫子索引");
        if (index == 1)
        {
            LeftFrames = LeftRedWormFrames;
            RightFrames = RightRedWormFrames;
        }
        else if (index == 2)
        {
            LeftFrames = LeftYellowWormFrames;
            RightFrames = RightYellowWormFrames;
        }
        else if (index == 3)
        {
            LeftFrames = LeftPurpleWormFrames;
            RightFrames = RightPurpleWormFrames;
        }
    }

    // Use this for initialization
    void Start ()
	{
        worm = this.GetComponent<Image>();
        float x = worm.gameObject.transform.position.x;

        // Lanes 0, 2 and 4 of Global.XPosArr face left and any other x faces right. Positions are
        // compared within 0.0001, not exactly.
        if (System.Math.Abs(x - Global.XPosArr[0]) < 0.0001 || System.Math.Abs(x - Global.XPosArr[2]) < 0.0001 || System.Math.Abs(x - Global.XPosArr[4]) < 0.0001)
        {
            IsGenerateFromLeft = true;
        }
        else {
            IsGenerateFromLeft = false;
        }
    }

	// Update is called once per frame
	void Update ()
	{ 

    }

    // update, handle character movement
    void FixedUpdate()
    {
        int i;
        if (IsGenerateFromLeft)
        {
            i = (int)(Time.time * AnimSpeed) % LeftFrames.Length;
        }
        else
        {
            i = (int)(Time.time * AnimSpeed) % RightFrames.Length;
        }

        if (Global.IsGamePlay)
        {
            if (IsGenerateFromLeft) {
                worm.sprite = LeftFrames[i];
            } else {
                worm.sprite = RightFrames[i];
            }

            if (IsDead)
            {
                // The first dead step records the death point t1, picks the target t2 for that
                // lane, and derives the direction and the starting vertical speed.
                if (IsGetDeadPos)
                {
                    float x = worm.gameObject.transform.position.x;
                    t1 = worm.gameObject.transform.position; // 虫子死亡瞬间位置                   
                    // If x matches none of the six lanes, t2 keeps its previous value, which is
                    // the zero vector for a bug that has not died before.
                    if (System.Math.Abs(x - Global.XPosArr[0]) < 0.0001) {
                        t2 = new Vector3(-510, -1200, 0);
                    } else if (System.Math.Abs(x - Global.XPosArr[1]) < 0.0001) {
                        t2 = new Vector3(-100, -1200, 0);
                    } else if (System.Math.Abs(x - Global.XPosArr[2]) < 0.0001) {
                        t2 = new Vector3(-190, -1200, 0);
                    } else if (System.Math.Abs(x - Global.XPosArr[3]) < 0.0001) {
                        t2 = new Vector3(220, -1200, 0);
                    } else if (System.Math.Abs(x - Global.XPosArr[4]) < 0.0001) {
                        t2 = new Vector3(120, -1200, 0);
                    } else if (System.Math.Abs(x - Global.XPosArr[5]) < 0.0001) {
                        t2 = new Vector3(510, -1200, 0);
                    }             
                    
                    float distance = Vector3.Distance(t1, t2); // 虫子水平方向需要运行的距离
                    Debug.Log("Distance : "+distance);
                    need_direction = (t2 - t1).normalized; // 虫子水平方向需要运行的方向
                    // Worked example: a distance of 1300 at speed 1300 gives allTime 0.5, so
                    // verticalSpeed starts at 9.81 × 0.5 ≈ 4.9.
                    float allTime = (float)distance / speed / 2; // 虫子竖直方向需要的时间
                    verticalSpeed = g * allTime;
                    IsGetDeadPos = false;
                }
                else {
                    // Each step lowers verticalSpeed by g × fixedDeltaTime before both
                    // translations. The sideways move follows need_direction at the fixed speed,
                    // and the vertical move is Vector3.down scaled by verticalSpeed, so once
                    // verticalSpeed goes negative that part moves the bug up.
                    verticalSpeed = verticalSpeed - g * Time.fixedDeltaTime; // 虫子的竖直速度
                    this.transform.Translate(need_direction * speed * Time.fixedDeltaTime, Space.Self);
                    this.transform.Translate(Vector3.down * verticalSpeed * Time.fixedDeltaTime, Space.Self);
                }

            }
            else
            {
                // Inside FixedUpdate, Time.deltaTime returns the fixed step. The rising speed is
                // read from Global, so every common bug shares it.
                this.transform.Translate(Vector3.up * Global.BeetleCommonUpSpeed * Time.deltaTime);
            }
        }
    }

    // 碰撞系统
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.name.Equals("player") && !IsDead)
        {
            if (Global.PlayerStatus == Global.DirectionType.ToDown)
            {
                Debug.Log("虫子死掉");
                // A kill here is worth two points, and the same amount is passed to the player's
                // score toast.
                Global.score += 2;
                IsDead = true;
                GameObject.Find ("CanvasPlayer/player").GetComponent<Player>().ShowScoreAddToast(2);
                GameObject.Find ("CanvasPlayer/player").GetComponent<Player>().playCollideWormAudio();

            }
            else
            {
                Debug.Log("玩家挂掉");
                isCollisionOnMyself = true;
                Global.IsGamePlay = false;
                Global.IsPlayerDead = true;
                GameObject.Find("CanvasPlayer/player").GetComponent<Player>().playDieAudio();
                // Play stops at once, which freezes every FixedUpdate, and the ending canvas
                // appears only 0.5 s later through PlayDie.
                Invoke("PlayDie", 0.5f);
            }
        }

    }

    void PlayDie()
    {
        GameObject.Find("CanvasManager/manager").GetComponent<GameCtr>().setEndingCanvasShow();
        isCollisionOnMyself = false;
    }

    void OnTriggerExit2D(Collider2D collision)
    {
        // A live bug is removed when it leaves through the top; a dead one is removed only when it
        // leaves through the bottom.
        if (collision.name.Equals("top"))
        {
            Debug.Log("已经离开了界面顶部 name : " + collision.name);
            Destroy(this.gameObject);
        }
        if (collision.name.Equals("bottom") && IsDead)
        {
            Debug.Log("已经离开了界面底部 name : " + collision.name);
            Destroy(this.gameObject);
        }
    }
}
