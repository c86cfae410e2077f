/*
 * On the Player's first trigger contact it spawns num copies of hiddenObject at its own position,
 * then removes itself; other colliders leave it in place.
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
            Destroy(gameObject);
        }
    }
}
