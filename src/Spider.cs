/*
 * Drives one spider that bobs on a thread. Its spawn x selects one of six slots in
 * Global.XSpiderPosArr and the matching thread image. A coroutine steps through a fixed schedule
 * of direction flips and speed changes, and FixedUpdate moves the spider and its thread together
 * at the current speed. Once the Global.SpiderState entry for the slot is true, the schedule ends
 * and the spider drops off screen; that entry is also set when play stops or the spider rises
 * above y 1200. Any contact with the player ends the game.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Spider : MonoBehaviour
{
    public bool IsDead = false;
    public Sprite[] Frames; // not image 

    private bool isCollisionOnMyself = false;
    public float UpSpeed = 600f; //越大移动的速度越快
    public float DownSpeed = 600f; //越大移动的速度越快
    private Image worm;
    private Image line;
    private bool isDown = true;
    public float AnimSpeed = 5f;

    /// <summary>
    /// Step counter for the schedule. The speed set at the end of one step is the speed used while
    /// waiting out the next.
    /// </summary>
    private int cnt = 1;
    private bool flag = true;

    private float waittime =0.25f;

    private int spiderIndex = 0;

    void Start()
    {
        worm = GetComponent<Image>();
        float x = worm.gameObject.transform.position.x;
        // Spawn x must equal one of the six entries within 0.0001; otherwise line is never
        // assigned and spiderIndex stays 0.
        if (System.Math.Abs(x - Global.XSpiderPosArr[0]) < 0.0001) 
        {
            spiderIndex = 0;
            line = GameObject.Find("Canvas/spiderline1").GetComponent<Image>();
            // Each thread is placed at the slot x and y 1920, and from then on moves by the same
            // per-step offset as the spider.
            line.transform.position = new Vector3(Global.XSpiderPosArr[0],1920f,0f);
        } 
        if (System.Math.Abs(x -  Global.XSpiderPosArr[1]) < 0.0001)
        {
            spiderIndex = 1;
            line = GameObject.Find("Canvas/spiderline2").GetComponent<Image>();
            line.transform.position = new Vector3(Global.XSpiderPosArr[1],1920f,0f);
        } 
        if (System.Math.Abs(x - Global.XSpiderPosArr[2]) < 0.0001)
        {
            spiderIndex = 2;
            line = GameObject.Find("Canvas/spiderline3").GetComponent<Image>();
            line.transform.position = new Vector3(Global.XSpiderPosArr[2],1920f,0f);
        } 
        if (System.Math.Abs(x - Global.XSpiderPosArr[3]) < 0.0001)
        {
            spiderIndex = 3;
            line = GameObject.Find("Canvas/spiderline4").GetComponent<Image>();
            line.transform.position = new Vector3(Global.XSpiderPosArr[3],1920f,0f);
        } 
        if (System.Math.Abs(x - Global.XSpiderPosArr[4]) < 0.0001)
        {
            spiderIndex = 4;
            line = GameObject.Find("Canvas/spiderline5").GetComponent<Image>();
            line.transform.position = new Vector3(Global.XSpiderPosArr[4],1920f,0f);
        }  
        if (System.Math.Abs(x - Global.XSpiderPosArr[5]) < 0.0001)
        {
            spiderIndex = 5;
            line = GameObject.Find("Canvas/spiderline6").GetComponent<Image>();
            line.transform.position = new Vector3(Global.XSpiderPosArr[5],1920f,0f);
        }   

       StartCoroutine("SpiderBehaviorControl");
    }


    // Update is called once per frame
    void Update()
    {

    }

    IEnumerator SpiderBehaviorControl()
    {
        // Traced from cnt 1: down at 600 for 0.25 s. Then 0.25 s each of up 300, down 300, up 300
        // and down 2000. Then 0.5 s each of up 300, down 300, up 300 and down 300. At cnt 10 the
        // loop breaks while rising at 2000, so the spider climbs until FixedUpdate destroys it
        // above y 1200.
        while (flag)
        {
            // If the slot state is true at the top of a step, the schedule stops and speed and
            // direction stay as they were.
            if(Global.SpiderState[spiderIndex])
            {
                break;
            }
            yield return new WaitForSeconds(waittime); //满足时间间隔 触发速度改变
            
            if (cnt >= 1 && cnt < 4)
            {
                DownSpeed = 300;
                UpSpeed = 300;
            }
            if (cnt >= 5 && cnt <= 8)
            {
                DownSpeed = 300;
                UpSpeed = 300;
                waittime = 0.5f;
            }
            if (cnt == 4)
            {
                DownSpeed = 2000;
                UpSpeed = 2000;
            }
            if (cnt == 9)
            {
                DownSpeed = 2000;
                UpSpeed = 2000;
            }
            if (cnt >= 10)
            {
                DownSpeed = 2000;
                UpSpeed = 2000;
                break;
            }
            if (isDown == false)
            {
                isDown = true;
            }
            else
            {
                isDown = false;
            }
            cnt ++;
        }
    }

    private void FixedUpdate()
    {
        //动图
        int indx = (int)(Time.time * AnimSpeed) % this.Frames.Length; // x=xx%ff 然后根据x赋值给image.sprite
        // When the slot state is true, the spider ignores its schedule and falls at 1000 units per
        // second until it is below y -1000. Its thread is no longer moved.
        if (Global.IsGamePlay)
        {
            if (Global.SpiderState[spiderIndex])
            {
                this.transform.Translate(Vector3.down * 1000 * Time.deltaTime);
                if (this.transform.position.y < -1000f)
                {
                    Destroy(this.gameObject);
                }
            }
            else
            {
                worm.sprite = this.Frames[indx];
                if (isDown)
                {
                    transform.Translate(Vector3.down * DownSpeed * Time.deltaTime);
                    line.transform.Translate(Vector3.down * DownSpeed * Time.deltaTime);
                }
                else
                {
                    transform.Translate(Vector3.up * UpSpeed * Time.deltaTime);
                    line.transform.Translate(Vector3.up * UpSpeed * Time.deltaTime);
                }

                // Rising past y 1200 ends the spider's run and marks its slot state true.
                if (this.transform.position.y > 1200f)
                {
                    Destroy(this.gameObject);
                    Global.SpiderState[spiderIndex] = true;
                }
            } 
        } else
        {
            // Pausing or losing also marks the slot true. The coroutine then stops at its next
            // check, and if play resumes, the spider drops away.
            Global.SpiderState[spiderIndex] = true;//抑制蜘蛛生成事件
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // There is no stomp case: every player contact sets the game-over globals and shows the
        // ending canvas 0.5 s later.
        if (collision.name.Equals("player"))
        {
            Debug.Log("玩家挂掉");
            isCollisionOnMyself = true;
            Global.IsGamePlay = false;
            Global.IsPlayerDead = true ;
            GameObject.Find("CanvasPlayer/player").GetComponent<Player>().playDieAudio();
            Invoke("PlayDie" , 0.5f);
        }
    }

    void PlayDie()
    {
        GameObject.Find("CanvasManager/manager").GetComponent<GameCtr>().setEndingCanvasShow();
        isCollisionOnMyself = false;
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
    }
}
