/*
 * Drives the hero. Each frame it tests ground contact and, unless hurt or disabled, reads
 * horizontal input plus J (attack) and K (jump); it then updates the fall/jump flags and writes
 * the score to a UI text. Speed, jump force, damage, health and points all come from
 * CharacterStats. Hits are resolved in tmpColl against the enemies layer and passed to each
 * Enemy's GetHurt. StopAttack, StopHurt, Restart and stopDefended reset flags or reload the scene.
 * Enemies, doors and the health bar reach the hero through majorPL; a second instance would
 * overwrite it in its own Awake.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PlayerController : MonoBehaviour
{
    [SerializeField] private Rigidbody2D rb;
    [SerializeField] private Animator anim;
    [SerializeField] private CapsuleCollider2D coll;
    [SerializeField] private CapsuleCollider2D discoll;   //攻击判定

    private bool onGround;    //在地面上

    public CharacterStats characterStats;

    public Text PointsCount;

    /// <summary>
    /// Assigned in Awake, so it is set before any other script's Update reads it.
    /// </summary>
    public static PlayerController majorPL;

    public LayerMask ground;   //地面层
    public LayerMask enemies;  //敌人层

    public Transform FeetCheck;  //脚部Check
    public Transform AttackPoint;  //伤害判定点   
    public Transform AttackPtBottom;
    public Transform SPAttackPoint;   //特殊伤害判定点
    public Transform SPAttackPtTop;



    private void Awake()
    {
        majorPL = this;
        rb = GetComponent<Rigidbody2D>();
        anim = GetComponent<Animator>();
        coll = GetComponent<CapsuleCollider2D>();
        characterStats = GetComponent<CharacterStats>();
    }

    // Start is called before the first frame update
    void Start()
    {
        onGround = false;
    }

    // Update is called once per frame
    void Update()
    {
        // Standing on an enemy also counts as ground, with a wider 0.5 radius than the 0.25 used
        // for the ground layer, so the hero can jump off enemies.
        onGround = Physics2D.OverlapCircle(FeetCheck.position, 0.25f, ground) || Physics2D.OverlapCircle(FeetCheck.position, 0.5f, enemies);

        // While hurt or disabled no input is read, but SwicthAnim still runs so the fall flags
        // keep updating.
        if (!anim.GetBool("IfHurt") && !anim.GetBool("IfDisabled"))
        {
            Movement();
        }
        SwicthAnim();

        PointsCount.text = characterStats.POINTS.ToString();
    }


    //移动
    void Movement()
    {
        // GetAxis gives smoothed input in -1..1, used for speed; GetAxisRaw gives -1, 0 or 1, used
        // for facing and the run flag.
        float HorizontalMove = Input.GetAxis("Horizontal");   //获取水平速度
        float FaceDir = Input.GetAxisRaw("Horizontal");      //人物朝向
        //走动
        if (HorizontalMove != 0 && onGround && !anim.GetBool("IfAttack") && !anim.GetBool("IfSPAttack"))
        {
            // Walking applies only on the ground and outside both attacks, so in the air the
            // horizontal speed from the jump carries on; IfRun is cleared only by attacking or
            // being hurt.
            rb.velocity = new Vector2(HorizontalMove * characterStats.SPEED, rb.velocity.y);
            anim.SetFloat("IfRun", Mathf.Abs(FaceDir));
        }

        //转向
        if (FaceDir != 0)
        {
            // Facing changes even in the air or mid-attack; the sign of scale x is what enemies
            // receive as knockback direction.
            transform.localScale = new Vector3(FaceDir, 1, 1);
        }

        //跳跃
        if (Input.GetKeyDown(KeyCode.K) && onGround)
        {
            // A jump replaces the vertical velocity with JUMPFORCE and leaves horizontal speed as
            // it is.
            rb.velocity = new Vector2(rb.velocity.x, characterStats.JUMPFORCE);
            anim.SetBool("IfJump", true);
            SoundManager.instance.JumpAudio();
        }

        //攻击
        if (Input.GetKeyDown(KeyCode.J))
        {
            if (onGround)
            {
                rb.velocity = new Vector2(0, rb.velocity.y);
                anim.SetFloat("IfRun", 0);
                anim.SetBool("IfAttack", true);
            }
            else
            {
                // In the air J becomes a plunge: straight down at JUMPFORCE with horizontal speed
                // dropped, and the jump/fall flags cleared so the special attack animation plays.
                rb.velocity = new Vector2(0, -characterStats.JUMPFORCE);
                anim.SetBool("IfSPAttack", true);
                anim.SetBool("IfJump", false);
                anim.SetBool("IfFall", false);
            }
        }
    }

    //切换动画
    void SwicthAnim()
    {
        //下落
        if (rb.velocity.y < 0.1f && !onGround)
        {
            // The 0.1 threshold means rising slowly near a jump's top already counts as falling.
            anim.SetBool("IfFall", true);
        }

        //跳跃
        if (anim.GetBool("IfJump"))
        {
            // A jump turns into a fall once vertical speed goes negative; landing clears IfFall
            // only when no jump is flagged.
            if (rb.velocity.y < 0)
            {
                anim.SetBool("IfFall", true);
                anim.SetBool("IfJump", false);
            }
        }
        else if (onGround)           //落地
        {
            anim.SetBool("IfFall", false);
        }
    }
    //攻击动画结束后调用结束攻击动画
    void StopAttack()
    {
        anim.SetBool("IfAttack", false);
        // Restores the body collider and turns off discoll, reversing the swap tmpColl makes for
        // the plunge.
        coll.enabled = true;   //物理碰撞开启
        discoll.enabled = false;
        anim.SetBool("IfSPAttack", false);
    }

    //检测是否有敌人在攻击判定点以内，有就调用敌人的GetHurt()
    void tmpColl()
    {
        //普通攻击
        if (anim.GetBool("IfAttack"))
        {
            // A normal attack hits every enemy-layer collider in the box spanned by AttackPoint
            // and AttackPtBottom, passing the hero's facing sign and HARM to its Enemy component.
            Collider2D[] colgo = Physics2D.OverlapAreaAll(AttackPoint.position, AttackPtBottom.position, enemies);
            foreach (Collider2D col in colgo)
            {
                col.gameObject.GetComponent<Enemy>().GetHurt((int)gameObject.transform.localScale.x, characterStats.HARM);
            }
        }
        //特殊攻击
        else if (anim.GetBool("IfSPAttack"))
        {
            // During the plunge the body collider is swapped for discoll until StopAttack swaps
            // them back.
            discoll.enabled = true;
            coll.enabled = false;
            Collider2D[] spgo = Physics2D.OverlapAreaAll(SPAttackPoint.position, SPAttackPtTop.position, enemies);
            foreach (Collider2D spcol in spgo)
            {
                spcol.gameObject.GetComponent<Enemy>().GetHurt((int)gameObject.transform.localScale.x, characterStats.HARM);
            }
        }
        // The attack sound plays whenever this runs, whether or not anything was hit.
        SoundManager.instance.AttackAudio();
    }

    public void GetHurt(int damage)
    {
        // Damage at or above the remaining HP clamps HP to 0 and sets IfDisabled, which stops
        // input in Update; e.g. HP 2 and damage 3 give HP 0.
        if (characterStats.HP <= damage)
        {
            characterStats.HP = 0;
            anim.SetBool("IfDisabled", true);
        }
        else
        {
            characterStats.HP -= damage;
            // In the air the HP loss still applies but no hurt animation starts, so the jump
            // carries on.
            if (onGround)
            {
                anim.SetBool("IfHurt", true);
                anim.SetFloat("IfRun", 0);
                anim.SetBool("IfAttack", false);
            }
        }
        SoundManager.instance.HurtAudio();
    }

    //动画结束后调用，防止调用多次动画，引起状态混乱
    public void StopHurt()
    {
        anim.SetBool("IfHurt", false);
    }

    //动画结束时调用，重启游戏
    private void Restart()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);  //重启当前场景
    }

    //碰到物体触发
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Points")
        {
            characterStats.POINTS++;
            SoundManager.instance.CollectAudio();
            Destroy(collision.gameObject);
        }
        else if (collision.tag == "ExtraLife")
        {
            // Up to three ExtraLife pickups are stored; the fourth resets the count to 0, raises
            // MAX_HP by 1 and refills HP, e.g. EXTRALIFE 3 and MAX_HP 5 become 0 and 6 with HP 6.
            if (characterStats.EXTRALIFE < 3)
            {
                SoundManager.instance.CollectAudio();
                characterStats.EXTRALIFE++;
                Destroy(collision.gameObject);
            }
            else
            {
                SoundManager.instance.CollectAudio();
                characterStats.EXTRALIFE = 0;
                characterStats.MAX_HP += 1;
                if(characterStats.HP!=characterStats.MAX_HP)
                    characterStats.HP = characterStats.MAX_HP;

                Destroy(collision.gameObject);
            }
        }
    }

    /// <summary>
    /// Clears the IfDefended flag that Enemy_Skeleton.Defence sets on this hero's animator.
    /// </summary>
    void stopDefended()
    {
        anim.SetBool("IfDefended", false);
    }
}
