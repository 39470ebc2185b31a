/*
 * Runs the settings panel. Awake finds the cancel, volume and effect controls by scene path and
 * shows the saved music state, then Start attaches the click handlers. Cancel hides the panel,
 * volume toggles the background music and stores the choice, and effect changes only its own icon
 * and flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingPanel : MonoBehaviour
{

	private Button BtnCancel = null;
	private Image Volume = null;
	private Image Effect = null;

	public Sprite VolumeOpen;
	public Sprite VolumeClose;
	public Sprite EffectOpen;
	public Sprite EffectClose;

	/// <summary>
	/// These are local copies of the icon states; each click flips one of them and swaps the sprite
	/// to match.
	/// </summary>
	private bool IsVolumeOpen = true;
	private bool IsEffectOpen = true;

	// Use this for initialization
	void Start ()
	{
        // The handlers rely on Init having filled the fields in Awake, which Unity runs before
        // Start.
        UGUIEventListener.Get(BtnCancel.gameObject).OnClick += (oGo) =>
        {
            Debug.Log("退出设置");
            this.gameObject.SetActive(false);
        };
        UGUIEventListener.Get(Volume.gameObject).OnClick += (oGo) =>
        {
            Debug.Log("音量开关");
            if (IsVolumeOpen) {
                Volume.sprite = VolumeClose;
                IsVolumeOpen = false;
                // Both the stored preference and SoundManager are updated, and SoundManager also
                // writes the same key when it pauses or plays.
                PlayerPrefs.SetInt(Global.SoundOn, 0);
                SoundManager.instance.PauseBGAudio();
            } else {
                Volume.sprite = VolumeOpen;
                IsVolumeOpen = true;
                PlayerPrefs.SetInt(Global.SoundOn, 1);
                SoundManager.instance.PlayBGAudio();
            }
        };
        UGUIEventListener.Get(Effect.gameObject).OnClick += (oGo) =>
        {
            Debug.Log("音效开关");
            if (IsEffectOpen)
            {
                Effect.sprite = EffectClose;
                IsEffectOpen = false;
            }
            else
            {
                Effect.sprite = EffectOpen;
                IsEffectOpen = true;
            }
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
        BtnCancel = GameObject.Find("Canvas/settingpanel/cancel").GetComponent<Button>();
        Volume = GameObject.Find("Canvas/settingpanel/volume").GetComponent<Image>();
        Effect = GameObject.Find("Canvas/settingpanel/effect").GetComponent<Image>();
        // A missing key reads as on, as SoundManager plays then.
        if(PlayerPrefs.GetInt(Global.SoundOn, 1) == 1)
        {
            IsVolumeOpen = true;
            Volume.sprite = VolumeOpen;
        } else {
            IsVolumeOpen = false;
            Volume.sprite = VolumeClose;
        }
    }

}
