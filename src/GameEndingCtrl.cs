/*
 * Drives a separate end-of-game scene. Awake caches the Canvas widgets, records a new high score
 * in PlayerPrefs, shows the high score and the run score, and then clears Global.score. Start
 * wires back-home to load the Home scene, and wires restart to load the Game scene while resetting
 * the shared player and game flags.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameEndingCtrl : MonoBehaviour
{
    private Button BtnBackHome;
    private Button BtnRestart;
    private Text TxtScore;
    private Text CurrentScore;

    void Awake()
    {

        Init();
    }

    void Init()
    {
        BtnBackHome = GameObject.Find("Canvas/backhome").GetComponent<Button>();
        BtnRestart = GameObject.Find("Canvas/restart").GetComponent<Button>();
        TxtScore = GameObject.Find("Canvas/highestscore_numble").GetComponent<Text>();
        CurrentScore = GameObject.Find("Canvas/currentscore_numble").GetComponent<Text>();

        // Only a strictly larger run score replaces the stored value; an equal score leaves it
        // unchanged.
        if (PlayerPrefs.GetInt(Global.HighScore) < Global.score)
        {
            PlayerPrefs.SetInt(Global.HighScore, Global.score);
        }
        TxtScore.text = PlayerPrefs.GetInt(Global.HighScore).ToString();
        CurrentScore.text = Global.score.ToString();
        Debug.Log("当前分数 ：" + PlayerPrefs.GetInt(Global.HighScore));
        Global.score = 0;
    }

    void Start()
    {

        UGUIEventListener.Get(BtnBackHome.gameObject).OnClick += delegate (GameObject go) {
            Debug.Log("显示设置Panel");
            SceneManager.LoadScene("Home");
        };

        UGUIEventListener.Get(BtnRestart.gameObject).OnClick += delegate (GameObject go) {
            Debug.Log("显示设置Panel");
            SceneManager.LoadScene("Game");
            // These statics survive the scene change, so the new Game scene starts with play
            // enabled and the player alive, idle, in lane index 2.
            Global.IsGamePlay = true;
            Global.IsPlayerDead = false;
            GameCtr.IsJumping = false;
            Global.PlayerStatus = Global.DirectionType.NotMove;
            Player.CurrentIndex = 2;
        };
    }

    // Update is called once per frame
    void Update()
    {

    }

}
