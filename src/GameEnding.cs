/*
 * Runs the end-of-run panel under CanvasEnding inside the game scene. Start finds the panel's
 * buttons and score texts and hides the panel. It wires replay to hide the panel and return to the
 * home canvas through GameCtr, and wires revive to mark the single continue as used and resume
 * through GameCtr.continuePlay. SetPlayerScore needs the texts that Start caches, so it can only
 * run after Start. It folds Global.score into the stored high score, shows both values, clears the
 * run score and hides revive once a continue has been used.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameEnding : MonoBehaviour
{
    private Button BtnReplay;
    private Button BtnContinue;
    private GameObject EndingCanvas;
    private Text score;
    private Text currentScore;
    private int curScore;

    // Start is called before the first frame update
    void Start()
    {
        Debug.Log("GameEnding start");
        BtnReplay = GameObject.Find("CanvasEnding/replay").GetComponent<Button>();
        BtnContinue = GameObject.Find("CanvasEnding/revive").GetComponent<Button>();
        score = GameObject.Find("CanvasEnding/score").GetComponent<Text>();

        currentScore = GameObject.Find("CanvasEnding/currentscore").GetComponent<Text>();

        EndingCanvas = GameObject.Find("CanvasEnding");

        EndingCanvas.SetActive(false);

        UGUIEventListener.Get(BtnReplay.gameObject).OnClick += delegate (GameObject go) {
            Debug.Log("重新开始游戏");
            if (EndingCanvas != null)
            {
                Debug.Log("将EndingCanvas设置隐藏");
                EndingCanvas.SetActive(false);
            }
            GameObject.Find("CanvasManager/manager").GetComponent<GameCtr>().setHomeCanvasShow();
        };

        UGUIEventListener.Get(BtnContinue.gameObject).OnClick += delegate (GameObject go) {
            Debug.Log("重新复活");
            Global.IsContinueUsed = true;
            GameObject.Find("CanvasManager/manager").GetComponent<GameCtr>().continuePlay();
        };
    }

    public void SetPlayerScore()
    {
        // PlayerPrefs.GetInt returns 0 for an unset key, so the first positive score becomes the
        // high score. For example, with 12 stored and a run of 15, the stored value becomes 15.
        if (PlayerPrefs.GetInt(Global.HighScore) < Global.score)
        {
            PlayerPrefs.SetInt(Global.HighScore, Global.score);
        }
        score.text = PlayerPrefs.GetInt(Global.HighScore).ToString();
        curScore = Global.score;
        currentScore.text = curScore.ToString();
        Debug.Log("当前分数 ：" + PlayerPrefs.GetInt(Global.HighScore));
        // The run score is cleared only after curScore has captured it, so the next run starts
        // from zero.
        Global.score = 0;
        if (Global.IsContinueUsed)
        {
            BtnContinue.gameObject.SetActive(false);
        }
        else
        {
            BtnContinue.gameObject.SetActive(true);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
