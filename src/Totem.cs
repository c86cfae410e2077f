/*
 * Pause-menu shop that spends the player's POINTS. It offers extra max HP or HARM, each costing 35
 * plus 5 per earlier purchase and limited to three, a one-point heal for 15, a full heal for 50,
 * and saving the current scene. Opening it pauses time; L closes it and unpauses.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Totem : MonoBehaviour
{
    [SerializeField] Text cost1;
    [SerializeField] Text cost2;
    [SerializeField] int AcNumL;
    [SerializeField] int AcNumH;

    int exLCount;
    int exHCount;

    void OnEnable()
    {
        Time.timeScale = 0;
    }
    private void Start()
    {
        AcNumL = 35;
        AcNumH = 35;
    }
    void Update()
    {
        // Recomputed every frame from the purchase counts, which overrides the Start values.
        // Example: after 3 purchases the cost is 35 + 15 = 50, above 45, so "∞" is shown, matching
        // the exLCount < 3 limit.
        AcNumL = 35 + exLCount * 5;
        AcNumH = 35 + exHCount * 5;
        if (AcNumL <= 45)
        {
            cost1.text = AcNumL.ToString();
        }
        else
        {
            cost1.text = "∞";
        }
        if (AcNumH <= 45)
        {
            cost2.text = AcNumH.ToString();
        }
        else
        {
            cost2.text = "∞";
        }

        if (Input.GetKeyDown(KeyCode.L))
        {
            Time.timeScale = 1;
            gameObject.SetActive(false);
        }
    }

    public void addLife()
    {
        if (PlayerController.majorPL.characterStats.POINTS >= AcNumL && exLCount < 3)
        {
            PlayerController.majorPL.characterStats.POINTS -= AcNumL;
            PlayerController.majorPL.characterStats.MAX_HP++;
            // Refills HP to the new maximum after each life purchase.
            if (PlayerController.majorPL.characterStats.HP != PlayerController.majorPL.characterStats.MAX_HP)
            {
                PlayerController.majorPL.characterStats.HP = PlayerController.majorPL.characterStats.MAX_HP;
            }
            exLCount++;
            AcNumL = 35 + exLCount * 5;
        }
    }
    public void addHarm()
    {
        if (PlayerController.majorPL.characterStats.POINTS >= AcNumH && exHCount < 3)
        {
            PlayerController.majorPL.characterStats.POINTS -= AcNumH;
            PlayerController.majorPL.characterStats.HARM++;
            exHCount++;
            AcNumH = 35 + exHCount * 5;
        }
    }

    public void cure()
    {
        // Only when HP differs from MAX_HP; heals exactly one HP.
        if (PlayerController.majorPL.characterStats.HP != PlayerController.majorPL.characterStats.MAX_HP && PlayerController.majorPL.characterStats.POINTS >= 15)
        {
            PlayerController.majorPL.characterStats.POINTS -= 15;
            PlayerController.majorPL.characterStats.HP++;
        }
    }

    public void recover()
    {
        // Costs 50 regardless of how much HP is missing.
        if (PlayerController.majorPL.characterStats.HP != PlayerController.majorPL.characterStats.MAX_HP && PlayerController.majorPL.characterStats.POINTS >= 50)
        {
            PlayerController.majorPL.characterStats.POINTS -= 50;
            PlayerController.majorPL.characterStats.HP = PlayerController.majorPL.characterStats.MAX_HP;
        }
    }

    public void save()
    {
        // Store the scene name in the data asset before saving, since SaveSceneData serializes
        // that asset.
        SceneController.instance.sceneStats.SCENENAME = SceneManager.GetActiveScene().name;
        SaveManager.instance.SaveSceneData();
    }
}
