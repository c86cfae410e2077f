/*
 * Hidden spawner: when the player enters its trigger it may create enemyNum enemies at enemyLoc,
 * each drawn from part of the enemies array.
 */
using UnityEngine;

public class Enemy_Trigger : MonoBehaviour
{
    public GameObject[] enemies;
    public int enemyRange_x;
    public int enemyRange_y;
    public int enemyNum;    //敌人生成数量
    public Transform enemyLoc;
    public LayerMask enemiesL;
    public BoxCollider2D coll;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    //碰撞到触发器生成敌人
    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Spawns only on a 1-in-4 roll (Random.Range(0, 4) gives 0–3), while this collider touches
        // nothing on the enemy layer, and once the player holds at least one key.
        if(collision.tag == "Player" && Random.Range(0,4)==0 && !coll.IsTouchingLayers(enemiesL)&& PlayerController.majorPL.characterStats.KEYS>=1)   //判定敌人层里有没有敌人
        {
            EnemyTriggerON();
        }
    }

    //生成部分，通过虚拟化来区分几个触发器类的区别
    protected virtual void EnemyTriggerON()
    {
        Vector2 enemyPos = new Vector2(enemyLoc.position.x, enemyLoc.position.y); //生成位置
        for (int i = 0; i < enemyNum; i++)
        {
            // The int Range excludes enemyRange_y, so x 0 and y 2 pick index 0 or 1; all copies
            // share one position.
            Instantiate(enemies[Random.Range(enemyRange_x, enemyRange_y)], enemyPos, enemyLoc.rotation);
        }
    }
}
