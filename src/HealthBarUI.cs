/*
 * Sets the fill of the first grandchild Image each frame to the hero's HP ratio; e.g. HP 3 of
 * MAX_HP 5 gives fillAmount 0.6.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthBarUI : MonoBehaviour
{
    [SerializeField] Image healthSilder;


    private void Awake()
    {
        healthSilder = transform.GetChild(0).GetChild(0).GetComponent<Image>();
    }
    // Start is called before the first frame update
    void Start()
    {
           
    }

    // Update is called once per frame
    void Update()
    {
        //生命绿条
        // The float cast avoids integer division, which would give 0 for any HP below MAX_HP.
        healthSilder.fillAmount = (float)PlayerController.majorPL.characterStats.HP / PlayerController.majorPL.characterStats.MAX_HP;  //改变填充值
    }
}
