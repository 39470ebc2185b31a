using UnityEngine;
using UnityEngine.UI;

public class TreeSnake : MonoBehaviour
{
    private Image worm;
    public Sprite[] LeftFrames;
    public Sprite[] RightFrames;
    public Sprite[] DieFrames;

    // 状态
    private bool IsDead = false;

    private int snakeIndex = 0;

    public float AnimSpeed = 2;

    private bool IsGenerateFromLeft = true;

    private BoxCollider2D collider2d;

    private AudioSource audioSource;

    public AudioClip audioClip;

    private int animIndex = 0;

    private int cnt = 0 ;

    private int cntTmp = 0;

    private int dieCnt = 0 ;

    private int dieCntTmp = 0;

    private int mod = 4;

    private void Awake()
    {
        audioSource = this.gameObject.AddComponent<AudioSource>();
    }

    void Start()
    {
        worm = GetComponent<Image>();
        // Kept off during the emerge frames so the player cannot touch the snake until FixedUpdate
        // reaches frame 10.
        worm.transform.GetComponent<BoxCollider2D>().enabled = false;
        float y = worm.gameObject.transform.position.y;
        Debug.Log("Snake y: " + y);
        // y is compared with column 1 of each row. Rows 1, 4 and 8 face right and the rest face
        // left; a y that matches no row keeps slot 0, facing left.
        if (System.Math.Abs(y - Global.TreeSnakePos[0, 1]) < 0.0001)
        {
            IsGenerateFromLeft = true;
            snakeIndex = 0;
        }
        else if (System.Math.Abs(y - Global.TreeSnakePos[1, 1]) < 0.0001)
        {
            IsGenerateFromLeft = false;
            snakeIndex = 1;
        }
        else if (System.Math.Abs(y - Global.TreeSnakePos[2, 1]) < 0.0001)
        {
            IsGenerateFromLeft = true;
            snakeIndex = 2;
        }
        else if (System.Math.Abs(y - Global.TreeSnakePos[3, 1]) < 0.0001)
        {
            IsGenerateFromLeft = true;
            snakeIndex = 3;
        }
        else if (System.Math.Abs(y - Global.TreeSnakePos[4, 1]) < 0.0001)
        {
            IsGenerateFromLeft = false;
            snakeIndex = 4;
        }
        else if (System.Math.Abs(y - Global.TreeSnakePos[5, 1]) < 0.0001)
        {
            IsGenerateFromLeft = true;
            snakeIndex = 5;
        }
        else if (System.Math.Abs(y - Global.TreeSnakePos[6, 1]) < 0.0001)
        {
            IsGenerateFromLeft = true;
            snakeIndex = 6;
        }
        else if (System.Math.Abs(y - Global.TreeSnakePos[7, 1]) < 0.0001)
        {
            IsGenerateFromLeft = true;
            snakeIndex = 7;
        }
        else if (System.Math.Abs(y - Global.TreeSnakePos[8, 1]) < 0.0001)
        {
            IsGenerateFromLeft = false;
            snakeIndex = 8;
        }
        // false marks this slot as occupied; each exit path in this class sets it back to true.
        Global.SnakeState[snakeIndex] = false;
        Debug.Log("Snake index : " + snakeIndex);
    }

    private void playAudio() {
        if(!Global.IsEffectOpen) return;
        audioSource.clip = audioClip;
        audioSource.Play();
    }

    private void stopAudio() {
        if(!Global.IsEffectOpen) return;
        audioSource.clip = audioClip;
        audioSource.Stop();
    }

    void Update()
    {

    }


    private void FixedUpdate()
    {
        //先播放生成动画效果
        if (Global.IsGamePlay)
        {
            cnt ++;
            // animIndex advances once every mod physics steps: every 4 steps for frames 0 to 9, so
            // the emerge phase takes 40 steps, then every 2 steps from frame 20 on.
            if(cnt % mod == 0) { 
                animIndex++;
            }
            
            // cntTmp makes the jump to frame 20, and the collider and sound setup below it, each
            // run once. It is 0 before, 1 for the single step that does the setup, and 2
            // afterwards.
            if (animIndex >= 10 && cntTmp < 1)
            {
                animIndex = 20;
                cntTmp ++;
            } 

            if(cntTmp == 1) {
                mod = 2;
                playAudio();
                worm.transform.GetComponent<BoxCollider2D>().enabled = true;
                cntTmp ++;
            }
        
            // LeftFrames sets the bound for both arrays, so RightFrames needs at least as many
            // entries. LeftFrames also needs more than 20 entries for any post-jump frame to show.
            // With 30 entries, the snake is destroyed at step 60, when frame 30 exceeds 29.
            if (animIndex > LeftFrames.Length - 1)
            {
                animIndex = 0;
                if(!IsDead) {
                    Global.SnakeState[snakeIndex] = true;
                    Destroy(this.gameObject);
                }
            }
            if (this.IsDead)
            {
                // Die frames advance every 5 steps, starting with DieFrames[1] because dieCntTmp
                // is incremented before use. With 6 die frames, the last one shows at dieCnt 20
                // and DestroyWorm runs, unless the 1 s Invoke from the trigger runs first.
                if(dieCnt % 5 == 0) {
                    dieCntTmp ++;
                    if(snakeIndex == 5) {
                        Debug.Log("dieCntTmp : " + dieCntTmp + "  snakeIndex : " + snakeIndex);
                    }
                    worm.sprite = this.DieFrames[dieCntTmp];
                    if (dieCntTmp == DieFrames.Length - 1)
                    {
                        DestroyWorm();
                    }
                }
                dieCnt ++;
            }
            else if (IsGenerateFromLeft)
            {
                worm.sprite = this.LeftFrames[animIndex];
            }
            else
            {
                worm.sprite = this.RightFrames[animIndex];
            }
        }
        else {
            // Outside play, the slot is freed and the sound stopped on every step, but the snake
            // object stays.
            Global.SnakeState[snakeIndex] = true;
            stopAudio();
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.name.Equals("player")){
            Debug.Log("碰到熊猫player");
            if (Global.PlayerStatus == Global.DirectionType.ToDown){
                Debug.Log("树洞虫死掉");
                Global.score += 3;
                IsDead = true;
                worm.transform.GetComponent<BoxCollider2D>().enabled = false;
                stopAudio();
                GameObject.Find("CanvasPlayer/player").GetComponent<Player>().ShowScoreAddToast(3);
                GameObject.Find("CanvasPlayer/player").GetComponent<Player>().playCollideWormAudio();
                Invoke("DestroyWorm" , 1f);
            } 
            else {
                Debug.Log("玩家挂掉");
                Global.IsGamePlay = false;
                Global.IsPlayerDead = true;
                Global.SnakeState[snakeIndex] = true;//抑制提前生成事件
                GameObject.Find("CanvasPlayer/player").GetComponent<Player>().playDieAudio();
                Invoke("PlayDie" , 0.5f);
            }
        }
    }

    void DestroyWorm() {
        Debug.Log("销毁虫子");
        // Frees the slot before destroying, for both the die-frame path and the delayed Invoke.
        Global.SnakeState[snakeIndex] = true;
        Destroy(this.gameObject);
    }

    void PlayDie() {
        Debug.Log("弹出结束界面");
        GameObject.Find("CanvasManager/manager").GetComponent<GameCtr>().setEndingCanvasShow();
    }

    private void OnTriggerExit2D(Collider2D collision)
    {

    }
}
