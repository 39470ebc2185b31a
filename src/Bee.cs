/*
 * Animates a rising bug sprite and settles its contact with the player during play. Each fixed
 * step picks a frame from the clock and moves the bug up, or down at DeadDownSpeed once it has
 * been killed. A player contact either kills the bug for one point or ends the game and shows the
 * ending canvas 0.2 s later.
 */
using UnityEngine;
using UnityEngine.UI;

public class Bee : MonoBehaviour
{

	public float UpSpeed = 700;
    public float DeadDownSpeed = 1000;
    public float DownSpeed = 450;
	public float AnimSpeed = 5;
	public bool IsDead = false;
	public Sprite[] Frames;

    private Image worm;
    // Use this for initialization
    void Start ()
	{
        worm = this.GetComponent<Image>();
    }
	
	// Update is called once per frame
	void Update ()
	{

    }

	// update, handle character movement
	void FixedUpdate()
	{
		// calculated the frame number
		int i = (int)(Time.time * AnimSpeed) % Frames.Length;

		// The frame index comes from the clock: at Time.time 3.7 and AnimSpeed 5, (int)18.5 is 18,
		// and with 4 frames 18 % 4 gives frame 2. Nothing animates or moves while
		// Global.IsGamePlay is false.
		if (Global.IsGamePlay) {
			worm.sprite = Frames[i];
			if(IsDead)
			{
				this.transform.Translate(Vector3.down * DeadDownSpeed * Time.deltaTime);
			}else{
				this.transform.Translate(Vector3.up * UpSpeed * Time.deltaTime);
			}
		}
	}

	// 碰撞系统
	void OnTriggerEnter2D(Collider2D collision){
		// The !IsDead check keeps a falling bug from scoring again or from killing the player as
		// it passes through.
		if (collision.name.Equals ("player") && !IsDead) {
			if (Global.PlayerStatus == Global.DirectionType.ToDown) {
				Debug.Log ("虫子死掉");
				IsDead = true;
                Global.score++;

            } else {
				Debug.Log ("玩家挂掉");
				Global.IsGamePlay = false;
				Global.IsPlayerDead = true;
                Invoke("PlayDie", 0.2f);
            }
            
		}

	}

    void PlayDie() {
        GameObject.Find("CanvasManager/manager").GetComponent<GameCtr>().setEndingCanvasShow();
    }

	void OnTriggerExit2D(Collider2D collision){
		if (collision.name.Equals ("top")) {
			Debug.Log ("已经离开了界面 name : "+collision.name);
			Destroy (this.gameObject);
		}
        if (collision.name.Equals("bottom") && IsDead)
        {
            Destroy(this.gameObject);
        }
    }

}
