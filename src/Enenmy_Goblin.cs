/*
 * Enemy that chases through the base logic and blocks three hits in ten when facing the hero,
 * skipping Movement while IfDefend is set. changeColl1 swaps the main collider for tmpColl;
 * changeColl2 restores it and enables tmpColl2. endDefence turns tmpColl2 off again when the block
 * ends.
 */
using UnityEngine;

public class Enenmy_Goblin : Enemy
{
    public CapsuleCollider2D tmpColl;
    public CapsuleCollider2D tmpColl2;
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

    void endDefence()
    {
        tmpColl2.enabled = false;
        anim.SetBool("IfDefend", false);
    }

    void changeColl1()
    {
        coll.enabled = false;
        tmpColl.enabled = true;
    }
    /// <summary>
    /// After this, tmpColl2 stays on until endDefence runs.
    /// </summary>
    void changeColl2()
    {
        coll.enabled = true;
        tmpColl2.enabled = true;
        tmpColl.enabled = false;
    }
}
