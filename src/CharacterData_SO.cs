/*
 * Stat asset created from the editor menu; CharacterStats clones it at runtime and edits only the
 * copy.
 */
using UnityEngine;


[CreateAssetMenu(fileName ="NewData", menuName ="CharacterStas/Data")]
public class CharacterData_SO : ScriptableObject
{
    public int max_HP;
    public int hp;
    public int harm;
    public int speed;
    public int jumpForce;
    public int points;
    public int extraLife;
    public int keys;
}
