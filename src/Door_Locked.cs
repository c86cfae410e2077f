/*
 * Key-gated door. The first press of L inside opens it only when KEYS is at least keynum, and
 * shows the tip either way: the open text on success, the closed text otherwise. Keys are checked,
 * not spent.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Door_Locked : Door
{
    public GameObject TipsUI;
    public int keynum;
    //直接使用对象会改变对象而不是值，故使用TextAsset
    public TextAsset textfile_open;
    public TextAsset textfile_close;
    public int doorCount;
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
            // A doorCount above zero marks the door unlocked, so later presses open it without the
            // key check or tip.
            if (doorCount == 0)
            {
                if (PlayerController.majorPL.characterStats.KEYS >= keynum)
                {
                    OpenDoor(plcoll);
                    ifenter = false;
                    dialog.file = textfile_open;   //换台词
                    doorCount++;
                }
                TipsUI.SetActive(true);
            }
            
            else
            {
                OpenDoor(plcoll);
            }
        }
    }

    protected override void OpenDoor(Collider2D collision)
    {
        base.OpenDoor(collision);
    }
}
