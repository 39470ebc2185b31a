using UnityEngine;
using UnityEngine.SceneManagement;
/// <summary>
/// Splash scene that waits one second before loading the game scene.
/// </summary>
public class Loading : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        Invoke("RunIntoMainScene", 1.0f);
    }

    // Update is called once per frame
    void Update()
    {

    }

    void RunIntoMainScene()
    {
        Debug.Log("开始切换到主场景");
        SceneManager.LoadScene("Game");
    }
}
