using UnityEngine;

public class AudioBG : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // Keeps this object and its music alive across scene loads.
        DontDestroyOnLoad(gameObject);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
