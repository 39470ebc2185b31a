/*
 * Runs the skin panel: Awake finds the return and use buttons by scene path, and Start makes each
 * of them hide the panel when clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkinPanel : MonoBehaviour
{

	private Button BtnReturn = null;
	private Button BtnUse = null;
	// Use this for initialization
	void Start ()
	{
        // The fields are filled in Awake, which runs before Start, so Get receives existing
        // objects.
        UGUIEventListener.Get(BtnReturn.gameObject).OnClick += (oGo) =>
        {
            Debug.Log("退出皮肤panel");
            this.gameObject.SetActive(false);
        };
        UGUIEventListener.Get(BtnUse.gameObject).OnClick += (oGo) =>
        {
            Debug.Log("使用皮肤，暂且退出");
            this.gameObject.SetActive(false);
        };
    }
	
	// Update is called once per frame
	void Update ()
	{
		
	}

	void Awake(){
		Init ();
	}

    void Init() {
        BtnReturn = GameObject.Find("Canvas/skinpanel/return").GetComponent<Button>();
        BtnUse = GameObject.Find("Canvas/skinpanel/use").GetComponent<Button>();
    }
}
