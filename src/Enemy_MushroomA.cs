/*
 * Mushroom enemy using the base chase-and-attack logic unchanged; it fetches its Rigidbody2D on
 * start and skips Movement while the animator shows it hurt or dead.
 */
using UnityEngine;

public class Enemy_MushroomA : Enemy
{
    // Start is called before the first frame update
    protected override void Start()
    {
        base.Start();
        rb = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    protected override void Update()
    {
        base.Update();
        if (!anim.GetBool("IfHurt") && !anim.GetBool("IfDead"))
        {
            Movement();
        }
    }

    public override void GetHurt(int scale_x, int harm)
    {
        base.GetHurt(scale_x, harm);   
    }
}
