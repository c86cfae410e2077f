/*
 * Wraps a SceneData_SO: reading SCENENAME gives "" when no asset is assigned, while writing needs
 * sceneData set.
 */
using UnityEngine;

public class SceneStats : MonoBehaviour
{
    public SceneData_SO sceneData;


    public string SCENENAME 
    { 
        get 
        {
            if (sceneData != null)
            {
                return sceneData.sceneName;
            }
            return "";
        }
        set
        {
            sceneData.sceneName = value;
        }
    }

    
}
