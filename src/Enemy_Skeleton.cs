/*
 * Enemy that chases and attacks through the base logic and can block a hit it faces, three times
 * in ten. While IfDefend is set Movement is skipped, Defence shoves the hero back and endDefence
 * ends the block.
 */
using UnityEngine;

public class Enemy_Skeleton : Enemy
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
        if (!anim.GetBool("IfHurt") && !anim.GetBool("IfDead") && !anim.GetBool("IfDefend"))
        {
            Movement();
        }
    }

    public override void GetHurt(int scale_x, int harm)
    {
        if (Random.Range(0, 10) < 3 && (Dest_X - Self_X) * transform.localScale.x >= 0)
        {
            anim.SetBool("IfDefend", true);
        }
        else
            base.GetHurt(scale_x, harm);
    }

    void Defence()
    {
        // Defence pushes the hero along this skeleton's facing at 5 units per second, cancels the
        // hero's attack and sets IfDefended, which the hero's stopDefended later clears.
        Rigidbody2D PLrigidbody = PlayerController.majorPL.gameObject.GetComponent<Rigidbody2D>();  //主角刚体  
        Animator PLanim = PlayerController.majorPL.gameObject.GetComponent<Animator>();  //主角动画
        PLanim.SetBool("IfDefended", true);
        PLanim.SetBool("IfAttack", false);
        PLrigidbody.velocity = new Vector2(transform.localScale.x*5, 0);
    }

    void endDefence()
    {
        anim.SetBool("IfDefend", false);
    }
}
