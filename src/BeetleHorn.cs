/*
 * Drives a horned bug that rises up a lane and can't be defeated: any player contact ends the
 * game. It faces a side chosen from its starting lane and plays a looping sound while it is alive.
 * The sound stops when play halts, on contact, or when the bug leaves the screen. Effect audio is
 * skipped entirely while Global.IsEffectOpen is false.
 */
using UnityEngine;
using UnityEngine.UI;

public class BeetleHorn : MonoBehaviour
{
    public float DeadDownSpeed = 1000;
    public float AnimSpeed = 5;
    public bool IsDead = false;
    public Sprite[] LeftFrames;
    public Sprite[] RightFrames;

    private Image worm;
    private bool IsGenerateFromLeft = true;
    private bool isCollisionOnMyself = false;
    private AudioSource audioSource;
    public AudioClip audioClip;

    private void Awake()
    {
        // The AudioSource is created in Awake so that it exists before Start calls playAudio.
        audioSource = this.gameObject.AddComponent<AudioSource>();
    }

    // Use this for initialization
    void Start()
    {
        worm = this.GetComponent<Image>();
        float x = worm.gameObject.transform.position.x;

        // As with the common bug, lanes 0, 2 and 4 face left and any other x faces right, compared
        // within 0.0001.
        if (System.Math.Abs(x - Global.XPosArr[0]) < 0.0001 || System.Math.Abs(x - Global.XPosArr[2]) < 0.0001 || System.Math.Abs(x - Global.XPosArr[4]) < 0.0001)
        {
            IsGenerateFromLeft = true;
        }
        else {
            IsGenerateFromLeft = false;
        }

        playAudio();
    }

    // handle the audio
    private void playAudio()
    {
        // With effects off no clip is started, so returning here leaves nothing playing.
        if (!Global.IsEffectOpen)
        {
            return;
        }

        this.audioSource.clip = this.audioClip;
        this.audioSource.loop = true;
        this.audioSource.Play();
    }

    private void stopAudio()
    {
        // Returns early under the same flag that playAudio checks.
        if (!Global.IsEffectOpen)
        {
            return;
        }
        this.audioSource.clip = this.audioClip;
        this.audioSource.Stop();
    }

    // Update is called once per frame
    void Update()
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
                this.transform.Translate(Vector3.down * DeadDownSpeed * Time.deltaTime);
            }
            else
            {
                // The rising speed comes from Global.BeetleHornUpSpeed, which every horned bug
                // shares.
                this.transform.Translate(Vector3.up * Global.BeetleHornUpSpeed * Time.deltaTime);
            }
        }
        else {
            // This runs on every fixed step while play is halted, so the loop stops as soon as the
            // game ends for any reason.
            stopAudio();
        }
    }

    // 碰撞系统
    void OnTriggerEnter2D(Collider2D collision)
    {
        // Unlike the common bug, there is no direction check here, so touching this bug while
        // moving down also ends the game.
        if (collision.name.Equals("player"))
        {
            Debug.Log("玩家挂掉");
            stopAudio();
            isCollisionOnMyself = true;
            Global.IsGamePlay = false;
            Global.IsPlayerDead = true;
            GameObject.Find("CanvasPlayer/player").GetComponent<Player>().playDieAudio();
            Invoke("PlayDie", 0.5f);
        }

    }

    void PlayDie()
    {
        GameObject.Find("CanvasManager/manager").GetComponent<GameCtr>().setEndingCanvasShow();
        isCollisionOnMyself = false;
    }

    void OnTriggerExit2D(Collider2D collision)
    {
        // The sound is stopped before the object is destroyed, whichever edge the bug leaves by.
        if (collision.name.Equals("top"))
        {
            Debug.Log("已经离开了界面 name : " + collision.name);
            stopAudio();
            Destroy(this.gameObject);
        }
        if (collision.name.Equals("bottom") && IsDead)
        {
            stopAudio();
            Destroy(this.gameObject);
        }
    }

}
