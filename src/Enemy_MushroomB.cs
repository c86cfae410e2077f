/*
 * Second mushroom enemy, same as the base: it grabs its Rigidbody2D at start and only runs
 * Movement when neither IfHurt nor IfDead is set.
 */
using UnityEngine;

public class Enemy_MushroomB : Enemy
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
