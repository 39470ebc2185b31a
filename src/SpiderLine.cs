/*
 * Links a spider line to its slot in Global.SpiderState by its object name and handles the player
 * hitting it.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpiderLine : MonoBehaviour
{
	private Image line;
	private GameObject spiderLine;
	private int spideIndex;

	// Use this for initialization
	void Start ()
	{
		line = this.GetComponent<Image>();
		string name = line.name;

		// Names spiderline1 to spiderline6 map to indexes 0 to 5; any other name leaves the
		// default of 0.
		if (name.Equals ("spiderline1")) {
			spideIndex = 0;
		}
		if (name.Equals ("spiderline2")) {
			spideIndex = 1;
		}
		if (name.Equals ("spiderline3")) {
			spideIndex = 2;
		}
		if (name.Equals ("spiderline4")) {
			spideIndex = 3;
		}
		if (name.Equals ("spiderline5")) {
			spideIndex = 4;
		}
		if (name.Equals ("spiderline6")) {
			spideIndex = 5;
		}
		Debug.Log ("蜘蛛线的名称："+name+" index : "+spideIndex);


	}

	// Update is called once per frame
	void Update ()
	{
		
	}

	// 碰撞系统
	void OnTriggerEnter2D(Collider2D collision){
		// On contact the player gains five points and sees a toast, the slot is flagged in
		// SpiderState, and the line moves to its column's x at height 1920.
		if (collision.name.Equals ("player")) {
			Debug.Log ("蜘蛛挂掉");
			Global.score += 5;
			GameObject.Find ("CanvasPlayer/player").GetComponent<Player>().ShowScoreAddToast(5);
			Global.SpiderState [spideIndex] = true;
			line.transform.position = new Vector3 (Global.XSpiderPosArr [spideIndex], 1920, 0);
		}
	}


}
