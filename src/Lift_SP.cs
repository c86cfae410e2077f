/*
 * Barrier whose solid and trigger colliders are both switched off, checked every frame, once the
 * player holds at least keynum keys.
 */
using UnityEngine;

public class Lift_SP : MonoBehaviour
{
    public int keynum;

    [SerializeField] BoxCollider2D coll;
    [SerializeField] BoxCollider2D trColl;

    void Start()
    {
        coll.enabled = true;
    }

    void Update()
    {
        if (PlayerController.majorPL.characterStats.KEYS >= keynum)
        {
            coll.enabled = false;
            trColl.enabled = false;
        }
    }
}
