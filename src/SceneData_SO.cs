/*
 * Asset holding a saved scene name, creatable from the editor's Create menu.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "NewData", menuName = "SceneStas/Data")]
 
public class SceneData_SO : ScriptableObject
{
    
    public string sceneName;
    
}
