/*
 * Persistent singleton exposing SceneStats for saving; when the active scene name changes, it
 * records the new name and resets timeScale to 1, so a scene loaded during a pause starts running.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneController : MonoBehaviour
{
    [SerializeField]private string sceneName;
    public static SceneController instance;
    
    public SceneStats sceneStats;
    private void Awake()
    {
        instance = this;
        DontDestroyOnLoad(this);
    }
    
    private void Update()
    {
        if (SceneManager.GetActiveScene().name != sceneName)
        {
            sceneName = SceneManager.GetActiveScene().name;
            Time.timeScale = 1;
        }
    }
}
