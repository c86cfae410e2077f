/*
 * Drives the hero through key presses and axis input, then reads its body, animator flags, sound
 * clips, stats and HUD. Frame(key) presses a key and runs one frame. Touch(hero, x) hands x's
 * collider to the hero's trigger handler, which is how pickups are collected.
 */
using UnityEngine;
using Xunit;
using static Scenes;

public class HeroTests : Game
{
    /// <summary>
    /// Half the axis gives velocity x -2, a speed of 4 scaled by -0.5. IfRun reads 1, not the axis
    /// value.
    /// </summary>
    [Fact]
    public void WalkSetsSpeedFacingAndRun()
    {
        Level();
        Input.SetAxis("Horizontal", -0.5f);
        Engine.Frame();
        Assert.Equal(-2, HeroBody.velocity.x);
        Assert.Equal(-1, hero.transform.localScale.x);
        Assert.Equal(1, HeroAnim.GetFloat("IfRun"));
    }

    /// <summary>
    /// K jumps at 10 upward. Raised to y 3 while falling, the hero gets IfFall in place of IfJump,
    /// and back at y 0 it lands.
    /// </summary>
    [Fact]
    public void JumpRisesThenFallsAndLands()
    {
        Level();
        Frame(KeyCode.K);
        Assert.Equal(10, HeroBody.velocity.y);
        Assert.True(HeroAnim.GetBool("IfJump"));
        Assert.Equal("jump", Effects.clip.name);
        Assert.True(Effects.isPlaying);

        Place(hero, 0, 3);
        HeroBody.velocity = new Vector2(0, -1);
        Engine.Frame();
        Assert.True(HeroAnim.GetBool("IfFall"));
        Assert.False(HeroAnim.GetBool("IfJump"));

        Place(hero, 0, 0);
        Engine.Frame();
        Assert.False(HeroAnim.GetBool("IfFall"));
    }

    /// <summary>
    /// tmpColl is the attack's hit event: every enemy in the box loses one of its 3 hp. That
    /// includes both the level's enemy and the wizard at x 4.4.
    /// </summary>
    [Fact]
    public void AttackHurtsEveryEnemyInTheBox()
    {
        Enemy second = null;
        Level(() => second = Foe<Enemy_Wizard>("Wizard", 4.4f));
        Place(hero, 3, 0);
        Frame(KeyCode.J);
        Assert.True(HeroAnim.GetBool("IfAttack"));
        hero.SendMessage("tmpColl");
        Assert.Equal(2, enemy.GetComponent<Enemy>().Get<int>("hp"));
        Assert.Equal(2, second.Get<int>("hp"));
        Assert.Equal("attack", Effects.clip.name);
        hero.SendMessage("StopAttack");
        Assert.False(HeroAnim.GetBool("IfAttack"));
    }

    /// <summary>
    /// J pressed in the air above the enemy gives a plunge: -10 downward, with IfSPAttack set
    /// instead of IfAttack. tmpColl swaps coll for discoll, and StopAttack swaps them back.
    /// </summary>
    [Fact]
    public void PlungeSwapsCollidersAndHurtsWhatIsBelow()
    {
        Level();
        var coll = Hero.Get<CapsuleCollider2D>("coll");
        var discoll = Hero.Get<CapsuleCollider2D>("discoll");
        Place(hero, 4, 1.8f);
        Frame(KeyCode.J);
        Assert.Equal(-10, HeroBody.velocity.y);
        Assert.True(HeroAnim.GetBool("IfSPAttack"));
        Assert.False(HeroAnim.GetBool("IfAttack"));

        hero.SendMessage("tmpColl");
        Assert.True(discoll.enabled);
        Assert.False(coll.enabled);
        Assert.Equal(2, enemy.GetComponent<Enemy>().Get<int>("hp"));

        hero.SendMessage("StopAttack");
        Assert.True(coll.enabled);
        Assert.False(discoll.enabled);
        Assert.False(HeroAnim.GetBool("IfSPAttack"));
    }

    /// <summary>
    /// While IfHurt is set, axis input leaves velocity x at 0. A hit of 9 on 4 HP stops at 0, and
    /// Restart replaces the hero with a new one at 5 HP.
    /// </summary>
    [Fact]
    public void HurtStopsInputAndDeathDisablesThenRestartReloads()
    {
        Level();
        Hero.GetHurt(1);
        Assert.Equal(4, Stats.HP);
        Assert.True(HeroAnim.GetBool("IfHurt"));
        Assert.Equal("hurt", Effects.clip.name);
        Input.SetAxis("Horizontal", 1);
        Engine.Frame();
        Assert.Equal(0, HeroBody.velocity.x);
        hero.SendMessage("StopHurt");
        Assert.False(HeroAnim.GetBool("IfHurt"));

        Input.SetAxis("Horizontal", 0);
        Hero.GetHurt(9);
        Assert.Equal(0, Stats.HP);
        Assert.True(HeroAnim.GetBool("IfDisabled"));
        var dead = hero;
        hero.SendMessage("Restart");
        Engine.Frame();
        Assert.False(dead);
        Assert.Equal(5, Stats.HP);
    }

    /// <summary>
    /// A frame at y 3 makes the hero airborne, where a hit still costs HP but leaves IfHurt off.
    /// </summary>
    [Fact]
    public void HurtInTheAirCostsHpWithoutTheHurtFlag()
    {
        Level();
        Place(hero, 0, 3);
        Engine.Frame();
        Hero.GetHurt(1);
        Assert.Equal(4, Stats.HP);
        Assert.False(HeroAnim.GetBool("IfHurt"));
    }

    /// <summary>
    /// Each extra life adds to the count. The fourth resets the count, raises MAX_HP from 5 to 6,
    /// refills HP from 2, and leaves no life objects behind.
    /// </summary>
    [Fact]
    public void PickupsAddPointsAndTheFourthExtraLifeRaisesMaxHp()
    {
        var lives = new GameObject[4];
        Level(() =>
        {
            for (int i = 0; i < 4; i++)
            {
                lives[i] = Make("Life", 1, 0, tag: "ExtraLife");
                lives[i].AddComponent<BoxCollider2D>();
            }
        });
        Touch(hero, pickup);
        Assert.Equal(1, Stats.POINTS);
        Assert.Equal("collect", Effects.clip.name);
        Assert.False(pickup);

        for (int i = 0; i < 3; i++)
        {
            Touch(hero, lives[i]);
        }
        Assert.Equal(3, Stats.EXTRALIFE);
        Assert.Equal(5, Stats.MAX_HP);
        Stats.HP = 2;
        Touch(hero, lives[3]);
        Assert.Equal(0, Stats.EXTRALIFE);
        Assert.Equal(6, Stats.MAX_HP);
        Assert.Equal(6, Stats.HP);
        Assert.Equal(0, Count("Life"));
    }

    /// <summary>
    /// HP of 3 out of 5 gives a fill of 0.6, compared to three decimals; the bar and the points
    /// text both update after a frame.
    /// </summary>
    [Fact]
    public void HudShowsHealthRatioAndPoints()
    {
        Level();
        Hero.GetHurt(2);
        Stats.POINTS = 7;
        Engine.Frame();
        Assert.Equal(0.6f, bar.fillAmount, 3);
        Assert.Equal("7", points.text);
    }

    /// <summary>
    /// Hurts and points change the live stats, while templateData keeps 5 hp and 0 points.
    /// </summary>
    [Fact]
    public void StatsPlayOnACopyOfTheTemplate()
    {
        Level();
        Hero.GetHurt(2);
        Stats.POINTS = 9;
        Assert.Equal(3, Stats.HP);
        Assert.Equal(5, Stats.templateData.hp);
        Assert.Equal(0, Stats.templateData.points);
    }
}
