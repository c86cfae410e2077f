/*
 * Pickup that, on touching the player, raises the player's KEYS count to keynum if it is not
 * already higher, opens the tips dialog with this pickup's text and destroys itself.
 */
using UnityEngine;

public class Keys : MonoBehaviour
{
    public int keynum;
    public GameObject TipsUI;
    public TextAsset textfile;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            if (PlayerController.majorPL.characterStats.KEYS <= keynum)
            {
                PlayerController.majorPL.characterStats.KEYS = keynum;
            }
            // Set before SetActive, because the dialog reads its file in OnEnable.
            TipsUI.GetComponent<DialogSystem>().file = textfile;
            TipsUI.SetActive(true);
            Destroy(this.gameObject);
        }
    }
}
