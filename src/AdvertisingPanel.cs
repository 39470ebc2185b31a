/*
 * Hides the ad panel this component sits on when its cancel or buy button is clicked. Awake finds
 * both buttons by scene path so that Start can attach the click handlers.
 */
using UnityEngine;
using UnityEngine.UI;

public class AdvertisingPanel : MonoBehaviour {

    Button BtnCancel;
    Button BtnBuy;

    void Awake()
    {
        Init();
    }


    void Init()
    {
        // If either path is not found, GameObject.Find returns null and GetComponent throws here.
        BtnCancel = GameObject.Find("Canvas/adpanel/cancel").GetComponent<Button>();
        BtnBuy = GameObject.Find("Canvas/adpanel/buy").GetComponent<Button>();
    }


    void Start () {
        UGUIEventListener.Get(BtnCancel.gameObject).OnClick += delegate (GameObject go)
        {
            Debug.Log("退出广告panel");
            gameObject.SetActive(false);
        };

        UGUIEventListener.Get(BtnBuy.gameObject).OnClick += delegate (GameObject go)
        {
            Debug.Log("购买，此处暂且退出");
            gameObject.SetActive(false);
        };
    }


    void Update () {
		
	}
}
