/*
 * Trap that drops when the player enters its trigger: it enables its circle collider, launches the
 * body downward at 75 with gravity scale 15, and sets the player's Animator flag "IfDisabled".
 */
using UnityEngine;

public class TrapEnable : MonoBehaviour
{
    public int check;
    public int speed;

    [SerializeField] Rigidbody2D rb;
    [SerializeField] CircleCollider2D coll;


    void Start()
    {
        // Replaces any inspector-assigned references with this object's own components.
        rb = GetComponent<Rigidbody2D>();
        coll = GetComponent<CircleCollider2D>();
        coll.enabled = false;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            coll.enabled = true;
            rb.velocity = new Vector2(0,-75.0f);
            rb.gravityScale = 15.0f;
            collision.gameObject.GetComponent<Animator>().SetBool("IfDisabled", true);
        }
    }
}
