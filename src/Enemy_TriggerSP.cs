/*
 * Spawner variant that fires on every player entry with no roll, layer or key check, then switches
 * music and destroys itself, so it spawns only once.
 */
using UnityEngine;

public class Enemy_TriggerSP : Enemy_Trigger
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    //碰撞到触发器生成敌人
    private new void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Player")   
        {
            EnemyTriggerON();
        }
    }

    //生成部分，通过虚拟化来区分几个触发器类的区别
    protected override void EnemyTriggerON()
    {
        base.EnemyTriggerON();
        SoundManager.instance.ChangeBGM(0);
        Destroy(gameObject);
    }
}
