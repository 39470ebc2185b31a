/*
 * Steps through the tutorial tips, one per click. After the last tip it starts a fresh game and
 * records that the guide has been seen.
 */
using UnityEngine;
using UnityEngine.UI;

public class UserGuide : MonoBehaviour
{

	private Image UserTip;
	public Sprite[] tips;
	private int index;
	private GameObject UserGuideCanvas;
	private Image manager;

	// Use this for initialization
	void Start ()
	{
		UserTip = GameObject.Find("CanvasUserGuide/usertips").GetComponent<Image>();
		manager = GameObject.Find ("CanvasUserGuide/manager").GetComponent<Image> ();
		UserGuideCanvas = GameObject.Find ("CanvasUserGuide");

		// index starts at the int default of 0, so tips needs at least three sprites, for indexes
		// 0 to 2.
		UserTip.sprite = tips [index];
		UGUIEventListener.Get (manager.gameObject).OnClick += (oGo) => {
			Debug.Log("OnPointerClick");
			index++;
			// The third click makes index 3 and leaves the guide; earlier clicks only change the
			// tip.
			if (index > 2) {
				// 退出用户指引，开始游戏
				Global.IsGamePlay = true;
				Global.IsPlayerDead = false;
				for (int i = 0; i < Global.SnakeState.Length; i++) {
					Global.SnakeState [i] = true;
				}
				for (int i = 0; i < Global.SpiderState.Length; i++) {
					Global.SpiderState [i] = true;
				}
				// The game flags and enemy states are reset before the worms are cleared, the
				// player is moved and the coroutines start.
				GameObject.Find("Canvas").GetComponent<CanvasContainer>().destroyWormsOnScreen();
				GameObject.Find ("CanvasPlayer/player").GetComponent<Player>().ResetPlayerPosition();
				GameObject.Find ("CanvasManager/manager").GetComponent<GameCtr>().CreateCoroutines();

				PlayerPrefs.SetInt(Global.OpenUserGuide, 1);
				Global.IsNeedOpenUserGuide = false;
				UserGuideCanvas.SetActive(false);
			}else{
				UserTip.sprite = tips [index];
			}
		};


	}

}
