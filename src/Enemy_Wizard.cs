/*
 * Wizard enemy driven wholly by the base logic: it takes its Rigidbody2D at start and runs
 * Movement each frame unless the animator marks it hurt or dead.
 */
using UnityEngine;

public class Enemy_Wizard : Enemy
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
