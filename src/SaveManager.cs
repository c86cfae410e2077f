/*
 * Persistent singleton that stores objects as JSON in PlayerPrefs. The scene helpers save or load
 * SceneController's scene data asset, keyed by the asset's own name, so SceneController.instance
 * must exist first.
 */
using UnityEngine;

public class SaveManager : MonoBehaviour
{
    public static SaveManager instance;
    private void Awake()
    {
        instance = this;
        DontDestroyOnLoad(this);
    }

    public void SaveSceneData()
    {
        Save(SceneController.instance.sceneStats.sceneData, SceneController.instance.sceneStats.sceneData.name);
    }

    public void LoadSceneData()
    {
        Load(SceneController.instance.sceneStats.sceneData, SceneController.instance.sceneStats.sceneData.name);
    }

    public void Save(Object data, string key)
    {
        var jsonData = JsonUtility.ToJson(data);
        PlayerPrefs.SetString(key, jsonData);
        PlayerPrefs.Save();
    }

    public void Load(Object data, string key)
    {
        if (PlayerPrefs.HasKey(key))
        {
            // Fills the existing object in place; with no stored key the object is left unchanged.
            JsonUtility.FromJsonOverwrite(PlayerPrefs.GetString(key), data);
        }
    }
}
