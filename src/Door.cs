/*
 * Trigger-zone door. Entering or leaving with a Player-tagged collider sets ifenter, and pressing
 * L while inside calls OpenDoor. OpenDoor either moves the player by a fixed offset or loads the
 * neighbouring scene by build index. Subclasses add their own conditions before calling it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Door : MonoBehaviour
{
    [SerializeField] protected int scale_x;   //x轴平行门
    [SerializeField] protected int scale_y;   //y轴门
    [SerializeField] protected int nextScene;   //换门
    [SerializeField] protected bool ifenter;    //玩家进入
    [SerializeField] protected Collider2D plcoll;   // 玩家碰撞盒
    [SerializeField] protected string sceneName;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (ifenter && Input.GetKeyDown(KeyCode.L))
        {
            OpenDoor(PlayerController.majorPL.gameObject.GetComponent<Collider2D>());
        }
    }

    protected void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            ifenter = true;
            // The collider is kept so subclasses can move the same object later; leaving clears
            // only ifenter, not plcoll.
            plcoll = collision;
        }
    }

    protected void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            ifenter = false;
        }
    }

    protected virtual void OpenDoor(Collider2D collision)
    {
        // Only the first non-zero setting applies, in the order scale_x, scale_y, nextScene; e.g.
        // scale_x 1 moves the player 5 units along its x axis even if nextScene is also set.
        if (scale_x > 0)
        {
            collision.gameObject.transform.Translate(5, 0, 0);
        }
        else if (scale_x < 0)
        {
            collision.gameObject.transform.Translate(-5, 0, 0);
        }

        else if (scale_y > 0)
        {
            collision.gameObject.transform.Translate(0, 7.5f, 0);
        }
        else if (scale_y < 0)
        {
            collision.gameObject.transform.Translate(0, -7.5f, 0);
        }

        else if (nextScene > 0)
        {
            // A positive nextScene loads the next scene in build order; a negative one loads the
            // previous.
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
        }
        else if(nextScene < 0)
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex - 1);
        }
    }
}
