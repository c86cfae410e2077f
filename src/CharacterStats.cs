/*
 * Exposes a CharacterData_SO through properties, so gameplay code reads and writes stats without
 * touching the asset fields directly. Awake clones templateData when one is set, so lost HP or
 * spent points change only the runtime copy and the template asset keeps its authored values;
 * without a template, the assigned characterData is used as is.
 */
using UnityEngine;

public class CharacterStats : MonoBehaviour
{
    public CharacterData_SO characterData;   //数据
    public CharacterData_SO templateData;   //模板数据

    private void Awake()
    {
        if (templateData != null)
        {
            characterData = Instantiate(templateData);
        }
    }

    #region Read from data_SO

    /// <summary>
    /// Getters return 0 when no data is assigned, but setters write straight to characterData and
    /// need it to be set.
    /// </summary>
    public int HP
    {
        get
        {
            if (characterData != null)
                return characterData.hp;
            else
                return 0;
        }
        set
        {
            characterData.hp = value;
        }
    }

    /// <summary>
    /// HealthBarUI divides HP by this value, so the ratio drives the bar fill.
    /// </summary>
    public int MAX_HP
    {
        get
        {
            if (characterData != null)
                return characterData.max_HP;
            else
                return 0;
        }
        set
        {
            characterData.max_HP = value;
        }
    }

    public int SPEED
    {
        get
        {
            if (characterData != null)
                return characterData.speed;
            else
                return 0;
        }
        set
        {
            characterData.speed = value;
        }
    }

    public int JUMPFORCE
    {
        get
        {
            if (characterData != null)
                return characterData.jumpForce;
            else
                return 0;
        }
        set
        {
            characterData.jumpForce = value;
        }
    }

    public int HARM
    {
        get
        {
            if (characterData != null)
                return characterData.harm;
            else
                return 0;
        }
        set
        {
            characterData.harm = value;
        }
    }

    /// <summary>
    /// The score shown by PlayerController and spent by Door_Points.
    /// </summary>
    public int POINTS
    {
        get
        {
            if (characterData != null)
                return characterData.points;
            else
                return 0;
        }
        set
        {
            characterData.points = value;
        }
    }

    /// <summary>
    /// Counts stored extra-life pickups from 0 to 3 before they turn into one point of MAX_HP.
    /// </summary>
    public int EXTRALIFE
    {
        get
        {
            if (characterData != null)
                return characterData.extraLife;
            else
                return 0;
        }
        set
        {
            characterData.extraLife = value;
        }
    }

    public int KEYS
    {
        get
        {
            if (characterData != null)
                return characterData.keys;
            else
                return 0;
        }
        set
        {
            characterData.keys = value;
        }
    }

    #endregion Read from _Data

}
