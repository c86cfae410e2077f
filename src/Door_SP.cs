/*
 * Door that opens on L like the base Door but only while no object tagged BOSS exists; the tag
 * lookup runs every frame and the result converts to a bool.
 */
using UnityEngine;

public class Door_SP : Door
{
    [SerializeField] private bool ifEnemy;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        ifEnemy = GameObject.FindWithTag("BOSS");
        if (ifenter && Input.GetKeyDown(KeyCode.L) && !ifEnemy)
        {
            OpenDoor(plcoll);
        }
    }

    protected override void OpenDoor(Collider2D collision)
    {
        base.OpenDoor(collision);
    }
}
