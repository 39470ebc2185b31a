/*
 * Controls a main menu scene. Awake caches the start, setting, ad and skin buttons and their three
 * panels, and OnEnable hides all three panels. Start wires start to load the Game scene with play
 * enabled, and wires each other button to show its panel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class MainPageCtrl : MonoBehaviour
{
    private Button BtnStart;

    private Button BtnSetting;

    private Button BtnAd;

    private Button BtnSkin;

    private GameObject SettingPanel;

    private GameObject AdPanel;

    private GameObject SkinPanel;

    void Awake()
    {
        // The lookups run in Awake because OnEnable, which follows Awake on an active object, uses
        // the panel fields. The panels must also still be active here for GameObject.Find to
        // return them.
        InitPanel();
    }

    void InitPanel()
    {
        //开始按钮
        BtnStart = GameObject.Find("Canvas/start").GetComponent<Button>();

        //设置面板按钮
        BtnSetting = GameObject.Find("Canvas/setting").GetComponent<Button>();

        //广告面板按钮
        BtnAd = GameObject.Find("Canvas/ad").GetComponent<Button>();
        //皮肤面板按钮
        BtnSkin = GameObject.Find("Canvas/skin").GetComponent<Button>();

        SettingPanel = GameObject.Find("Canvas/settingpanel");

        AdPanel = GameObject.Find("Canvas/adpanel");

        SkinPanel = GameObject.Find("Canvas/skinpanel");
    }

    private void OnEnable()
    {
        // Nothing in this script hides a panel after it is shown; only OnEnable does.
        SettingPanel.SetActive(false);
        AdPanel.SetActive(false);
        SkinPanel.SetActive(false);
    }

    void Start()
    {

        UGUIEventListener.Get(BtnStart.gameObject).OnClick += delegate (GameObject go) {
            Debug.Log("开始游戏");
            SceneManager.LoadScene("Game");
            // The flags are set after the load is requested. Because they are statics, the Game
            // scene still sees them.
            Global.IsGamePlay = true;
            Global.IsPlayerDead = false;
        };

        UGUIEventListener.Get(BtnSetting.gameObject).OnClick += delegate (GameObject go) {
            Debug.Log("显示设置Panel");
            SettingPanel.SetActive(true);
        };
        UGUIEventListener.Get(BtnAd.gameObject).OnClick += delegate (GameObject go) {
            Debug.Log("显示广告Panel");
            AdPanel.SetActive(true);
        };

        UGUIEventListener.Get(BtnSkin.gameObject).OnClick += delegate (GameObject go) {
            Debug.Log("显示皮肤Panel");
            SkinPanel.SetActive(true);
        };
        
    }

    // Update is called once per frame
    void Update()
    {

    }
}
