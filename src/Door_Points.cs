/*
 * Door that charges pointsAc points the first time it opens. Pressing L inside shows a tip: the
 * closed text if the player can't pay, the open text after paying. Once doorcount is above zero,
 * later presses just open it with no cost or tip.
 */
using UnityEngine;

public class Door_Points : Door
{
    [SerializeField] private int pointsAc;
    [SerializeField] private int doorcount;
    public GameObject TipsUI;

    public TextAsset textfile_open;
    public TextAsset textfile_close;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (ifenter && Input.GetKeyDown(KeyCode.L))
        {
            DialogSystem dialog = TipsUI.GetComponent<DialogSystem>();
            dialog.file = textfile_close;
            // Paying clears ifenter, so another press needs a fresh entry; e.g. 12 points with
            // pointsAc 10 leaves 2.
            if (PlayerController.majorPL.characterStats.POINTS >= pointsAc&&doorcount==0)
            {
                OpenDoor(plcoll);
                ifenter = false;
                PlayerController.majorPL.characterStats.POINTS -= pointsAc;
                //换台词
                dialog.file = textfile_open;
                doorcount++;
                TipsUI.SetActive(true);
            }

            else if (doorcount > 0)
            {
                OpenDoor(plcoll);
            }
            else
            {
                TipsUI.SetActive(true);
            }
        }
    }
}
