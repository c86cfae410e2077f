/*
 * Shared enemy behaviour. Each frame Update stores this enemy's position, read from ptCheck, and
 * the hero's position. Subclasses then call Movement, which compares the gaps with findRange and
 * attackRange to choose walking, attacking or idling. The state lives only in the animator's
 * bools. GetHurt either knocks the enemy back and lowers hp, or sets IfDead. Damaged then spawns
 * candle pickups and destroys the object.
 */
using UnityEngine;

public class Enemy : MonoBehaviour
{
    [SerializeField] protected Animator anim;
    [SerializeField] protected Rigidbody2D rb;
    [SerializeField] protected int hp;
    /// <summary>
    /// This is where Self_X/Self_Y are read from and where dropped candles appear; the root
    /// transform is used only for facing.
    /// </summary>
    [SerializeField] protected Transform ptCheck;
    [SerializeField] protected CapsuleCollider2D coll;
    [SerializeField] protected float speed;   //敌人速度
    [SerializeField] protected float Self_X;   //敌人横坐标
    [SerializeField] protected float Self_Y;   //敌人纵坐标
    [SerializeField] protected float Dest_X;  //目标横坐标
    [SerializeField] protected float Dest_Y;  //目标纵坐标
    [SerializeField] protected float findRange; //敌人交战范围
    [SerializeField] protected float attackRange; //敌人攻击范围
    [SerializeField] protected float attackRage_Y; //敌人Y轴攻击范围
    /// <summary>
    /// Damage passed to the hero's GetHurt when AttackHit lands.
    /// </summary>
    [SerializeField] protected int harm;

    [SerializeField] protected int candlesNum;
    [SerializeField] protected GameObject candles;

    [SerializeField] protected PlayerController PL;
    // Start is called before the first frame update
    protected virtual void Start()
    {
        anim = GetComponent<Animator>();
    }

    // Update is called once per frame
    protected virtual void Update()
    {
        // PlayerController.majorPL is the static hero reference set in its Awake; refreshing both
        // positions every frame keeps Movement and AttackHit working on current values.
        Transform PlayerLoc = PlayerController.majorPL.gameObject.transform;     //主角坐标
        Self_X = ptCheck.transform.position.x;
        Self_Y = ptCheck.transform.position.y;
        Dest_X = PlayerLoc.position.x;
        Dest_Y = PlayerLoc.position.y;
    }

    protected void Movement()
    {
        //跑
        if (Mathf.Abs(Dest_X - Self_X) >= attackRange && Mathf.Abs(Dest_X - Self_X) < findRange && Mathf.Abs(Dest_Y - Self_Y) < 5f)
        {
            // Chase band: horizontal gap at least attackRange but under findRange, and vertical
            // gap under 5; e.g. attackRange 1.5, findRange 8 and a gap of 4 walks toward the hero
            // while keeping the current vertical velocity.
            anim.SetBool("IfWalk", true);
            anim.SetBool("IfAttack", false);
            if (Dest_X > Self_X)
            {
                rb.velocity = new Vector2(speed, rb.velocity.y);
                // Scale x of +1 faces right and -1 faces left; the facing tests below and in
                // subclasses rely on this sign.
                transform.localScale = new Vector3(1, 1, 1);
            }
            else
            {
                rb.velocity = new Vector2(-speed, rb.velocity.y);
                transform.localScale = new Vector3(-1, 1, 1);
            }
        }
        //攻击
        if (Mathf.Abs(Dest_X - Self_X) < attackRange && Mathf.Abs(Dest_Y - Self_Y) < attackRage_Y)
        {
            // The product is non-negative when the hero is on the side the enemy faces (hero at
            // +2, scale +1 gives +2); otherwise the enemy only flips this frame and attacks on a
            // later one.
            if ((Dest_X - Self_X) * transform.localScale.x >= 0)    //正对玩家发动攻击
            {
                anim.SetBool("IfAttack", true);
                anim.SetBool("IfWalk", false);
            }
            else      //调整到正对玩家方向
            {
                transform.localScale = new Vector3(-transform.localScale.x, 1, 1);
            }
        }
        //不攻击或跑
        if (Mathf.Abs(Dest_X - Self_X) > findRange || Mathf.Abs(Dest_Y - Self_Y) > 5f)//玩家不在攻击范围
        {
            // Only gaps strictly beyond findRange or 5 reset to idle, so a gap exactly equal to
            // findRange leaves the previous animator state in place.
            anim.SetBool("IfWalk", false);
            anim.SetBool("IfAttack", false);
        }
    }

    //攻击判定
    protected void AttackHit()
    {
        // Uses half of attackRage_Y, a tighter vertical window than the one that started the
        // attack, so a hero who jumped after the swing began is missed.
        if (Mathf.Abs(Dest_X - Self_X) < attackRange && Mathf.Abs(Dest_Y - Self_Y) < attackRage_Y / 2 && (Dest_X - Self_X) * transform.localScale.x >= 0)    //正对玩家发动攻击
        {
            PlayerController.majorPL.GetHurt(harm);
        }
        anim.SetBool("IfAttack", false);
        anim.SetBool("IfWalk", false);
    }

    //动画结束后调用，掉落蜡烛
    public void Damaged()
    {
        for (int i = 0; i < candlesNum; i++)
        {
            // Spawns candlesNum copies; zero or less spawns nothing.
            Instantiate(candles, ptCheck.transform.position, transform.rotation);
        }
        SoundManager.instance.ChangeBGM(0);
        GetComponent<Collider2D>().enabled = false;
        Destroy(gameObject);
    }

    public virtual void GetHurt(int scale_x, int harm)
    {
        // A hit equal to or above the remaining hp marks death without subtracting (hp 3, harm 3
        // sets IfDead); otherwise scale_x, the attacker's facing sign, becomes the horizontal
        // knockback speed.
        if (hp <= harm)
        {
            anim.SetBool("IfDead",true);
        }
        else
        {
            rb.velocity = new Vector2(scale_x, 0);
            anim.SetBool("IfHurt", true);
            anim.SetBool("IfAttack", false);
            anim.SetBool("IfWalk", false);
            hp -= harm;
        }
    }

    //防止调用动画后受伤状态不改变
    public void StopHurt()
    {
        anim.SetBool("IfHurt", false);
    }
}
