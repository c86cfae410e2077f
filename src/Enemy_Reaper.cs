/*
 * Enemy that calls ChangeBGM(1) when it starts and otherwise chases and attacks through the base
 * logic; Movement pauses while IfDefend is set, until endDefence clears it.
 */
using UnityEngine;

public class Enemy_Reaper : Enemy
{
    // Start is called before the first frame update
    protected override void Start()
    {
        base.Start();
        rb = GetComponent<Rigidbody2D>();
        SoundManager.instance.ChangeBGM(1);
    }

    // Update is called once per frame
    protected override void Update()
    {
        base.Update();
        if (!anim.GetBool("IfHurt") && !anim.GetBool("IfDead")&&!anim.GetBool("IfDefend"))
        {
            Movement();
        }
    }

    public override void GetHurt(int scale_x, int harm)
    {
        // Random.Range(0, 10) returns 0–9, so 0, 1 or 2 gives a 3-in-10 block, and only when
        // facing the hero; a blocked hit leaves hp untouched.
        if (Random.Range(0, 10) < 3 && (Dest_X - Self_X) * transform.localScale.x >= 0)
        {
            anim.SetBool("IfDefend", true);
        }
        else
            base.GetHurt(scale_x, harm);
    }

    void endDefence()
    {
        anim.SetBool("IfDefend", false);
    }
}
