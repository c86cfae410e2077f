/*
 * Inspectable spot: while the player is inside its trigger, pressing L shows TipsUI, first
 * pointing its DialogSystem at textfile when one is set.
 */
using UnityEngine;

public class Investigation : MonoBehaviour
{
    public GameObject TipsUI;
    [SerializeField] private bool ifenter;
    public TextAsset textfile;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (ifenter && Input.GetKeyDown(KeyCode.L))
        {
            // With no textfile, the dialog keeps whatever file was last assigned to it.
            if (textfile != null)
            {
                TipsUI.GetComponent<DialogSystem>().file = textfile;
            }
            TipsUI.SetActive(true);
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            ifenter = true;
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            ifenter = false;
        }
    }
}
