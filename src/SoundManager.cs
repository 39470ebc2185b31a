using UnityEngine;

public class SoundManager : MonoBehaviour {
	private AudioSource audioSource;
	public AudioClip BGAudioClip;

    /// <summary>
    /// Replaced by the scene component in Awake; calls made before that go to an object with no
    /// AudioSource.
    /// </summary>
    public static SoundManager instance = new SoundManager();
    private static bool isHaveAudio = false;
    public static int SoundOn = 1;

	private SoundManager () {
	}

	/// <summary>
	/// First Awake wins: a second SoundManager, from loading its scene again, switches itself off
	/// and goes, so instance keeps the one that plays.
	/// </summary>
	void Awake(){
		if (isHaveAudio) {
			this.enabled = false;
			Destroy(this.gameObject);
			return;
		}
		isHaveAudio = true;
		instance = this;
		this.audioSource = this.gameObject.AddComponent<AudioSource> ();
        SoundOn = PlayerPrefs.GetInt(Global.SoundOn, 1);
    }

	void Start(){
        // Decides from the stored preference, read in Awake; with none stored the music is on.
        if(SoundOn == 1)
        {
            PlayBGAudio();
        } else {
            PauseBGAudio();
        }
		// Kept across scene loads so music continues and instance stays valid.
		DontDestroyOnLoad (this.gameObject);
	}

	public void PlayBGAudio(){
		this.audioSource.clip = this.BGAudioClip;
		this.audioSource.loop = true;
		this.audioSource.Play();
        // Playing or pausing also persists the choice, so callers need not store it.
        PlayerPrefs.SetInt(Global.SoundOn, 1);
    }

	public void PauseBGAudio(){
		this.audioSource.clip = this.BGAudioClip;
		this.audioSource.loop = true;
		this.audioSource.Pause();
        PlayerPrefs.SetInt(Global.SoundOn, 0);
    }

}
