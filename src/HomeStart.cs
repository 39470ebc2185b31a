/*
 * Runs the home canvas inside the game scene. Awake caches widgets, hides the user-guide canvas,
 * pauses play, and restores the sound-effect and user-guide flags from PlayerPrefs. Start shows
 * the stored high score, wires both the start image and the manager image to the same start
 * action, and wires the effect icon to a toggle. The start action shows the user guide while it is
 * still needed. Otherwise it resets the run flags and the spider and snake slots, then stops
 * GameCtr's coroutines, clears worms, resets the player and creates new coroutines, in that order.
 */
using UnityEngine;
using UnityEngine.UI;

public class HomeStart : MonoBehaviour
{
    private Image StartPlay;
    private GameObject HomeCanvas;
    private GameObject UserGuideCanvas;
    private Image manager;

    private Image Effect;
    /// <summary>
    /// Both sprites are assigned in the inspector and swapped onto the voleffect image to show the
    /// current setting.
    /// </summary>
    public Sprite EffectOpen;
    public Sprite EffectClose;

    private Text score;

    void Awake()
    {
        Init();
    }

    void Init()
    {
        StartPlay = GameObject.Find("CanvasHome/start").GetComponent<Image>();
        manager = GameObject.Find("CanvasHome/manager").GetComponent<Image>();
        HomeCanvas = GameObject.Find("CanvasHome");

        UserGuideCanvas = GameObject.Find("CanvasUserGuide");
        // GameObject.Find returns only active objects, so the guide canvas has to be found before
        // it is deactivated here.
        UserGuideCanvas.SetActive(false);

        score = GameObject.Find("CanvasHome/score").GetComponent<Text>();
        // Play stays paused while the home canvas shows; the start action sets it true again.
        Global.IsGamePlay = false;

        Effect = GameObject.Find("CanvasHome/voleffect").GetComponent<Image>();

        // An unset key reads as 0, so effects default to on. A stored 1 means the player turned
        // them off.
        if (PlayerPrefs.GetInt(Global.EffectOn) == 0)
        {
            Global.IsEffectOpen = true;
            Effect.sprite = EffectOpen;
        }
        else
        {
            Global.IsEffectOpen = false;
            Effect.sprite = EffectClose;
        }


        // The guide likewise counts as needed until a nonzero OpenUserGuide value is stored; this
        // script only reads that key.
        if (PlayerPrefs.GetInt(Global.OpenUserGuide) == 0)
        {
            Global.IsNeedOpenUserGuide = true;
        }
        else
        {
            Global.IsNeedOpenUserGuide = false;
        }
    }

    void Start()
    {
        score.text = PlayerPrefs.GetInt(Global.HighScore).ToString();
        UGUIEventListener.Get(StartPlay.gameObject).OnClick += delegate (GameObject go) {
            if (!Global.IsNeedOpenUserGuide)
            {
                Debug.Log("开始游戏");
                //显示游戏界面
                if (HomeCanvas != null)
                {
                    Debug.Log("将HomeCanvas设置隐藏");
                    HomeCanvas.SetActive(false);
                }
                Global.IsGamePlay = true;
                Global.IsPlayerDead = false;
                Global.IsContinueUsed = false;
                // Reopens every snake and spider slot for the new run.
                for (int i = 0; i < Global.SnakeState.Length; i++)
                {
                    Global.SnakeState[i] = true;
                }
                for (int i = 0; i < Global.SpiderState.Length; i++)
                {
                    Global.SpiderState[i] = true;
                }
                // The running GameCtr coroutines are stopped before the worms and the player are
                // reset, and new ones are created only after that. The new run's coroutines
                // therefore start from the reset state.
                GameObject.Find("CanvasManager/manager").GetComponent<GameCtr>().StopCoroutines();
                GameObject.Find("Canvas").GetComponent<CanvasContainer>().destroyWormsOnScreen();
                GameObject.Find("CanvasPlayer/player").GetComponent<Player>().ResetPlayerPosition();
                GameObject.Find("CanvasManager/manager").GetComponent<GameCtr>().CreateCoroutines();
            }
            else
            {
                // While the guide is still needed, no run starts here; the guide canvas simply
                // replaces the home canvas.
                HomeCanvas.SetActive(false);
                UserGuideCanvas.SetActive(true);
            }
        };

        // The manager image starts a run exactly as the start image does. The two handlers are
        // copies, so any change to one has to be made to both.
        UGUIEventListener.Get(manager.gameObject).OnClick += delegate (GameObject go) {
            if (!Global.IsNeedOpenUserGuide)
            {
                Debug.Log("开始游戏");
                //显示游戏界面
                if (HomeCanvas != null)
                {
                    Debug.Log("将HomeCanvas设置隐藏");
                    HomeCanvas.SetActive(false);
                }
                Global.IsGamePlay = true;
                Global.IsPlayerDead = false;
                Global.IsContinueUsed = false;
                for (int i = 0; i < Global.SnakeState.Length; i++)
                {
                    Global.SnakeState[i] = true;
                }
                for (int i = 0; i < Global.SpiderState.Length; i++)
                {
                    Global.SpiderState[i] = true;
                }
                GameObject.Find("CanvasManager/manager").GetComponent<GameCtr>().StopCoroutines();
                GameObject.Find("Canvas").GetComponent<CanvasContainer>().destroyWormsOnScreen();
                GameObject.Find("CanvasPlayer/player").GetComponent<Player>().ResetPlayerPosition();
                GameObject.Find("CanvasManager/manager").GetComponent<GameCtr>().CreateCoroutines();
            }
            else
            {
                HomeCanvas.SetActive(false);
                UserGuideCanvas.SetActive(true);
            }
        };

        UGUIEventListener.Get(Effect.gameObject).OnClick += delegate (GameObject go)
        {
            Debug.Log("音效开关");
            //音效开关
            if (Global.IsEffectOpen)
            {
                // The flag, the icon and the stored value flip together, so the choice survives a
                // restart of the app.
                Effect.sprite = EffectClose;
                Global.IsEffectOpen = false;
                PlayerPrefs.SetInt(Global.EffectOn, 1);
            }
            else
            {
                Effect.sprite = EffectOpen;
                Global.IsEffectOpen = true;
                PlayerPrefs.SetInt(Global.EffectOn, 0);
            }
        };
    }

    // Update is called once per frame
    void Update()
    {

    }
}
