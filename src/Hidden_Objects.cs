/*
 * On first trigger contact it spawns num copies of hiddenObject at its own position if the toucher
 * is the Player, then removes itself.
 */
using UnityEngine;

public class Hidden_Objects : MonoBehaviour
{
    [SerializeField] private int num;
    [SerializeField] private GameObject hiddenObject;
    

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.tag == "Player")
        {
            for(int i = 0; i < num; i++)
            {
                Instantiate(hiddenObject, transform.position, transform.rotation);
            }
        }
        // Destroy runs for any collider, so a non-player touch removes the object without
        // spawning.
        Destroy(gameObject);
    }
}
