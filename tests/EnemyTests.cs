/*
 * Checks how enemies chase, strike, block, spawn and react to harm. Each test starts a fresh level
 * through Level and adds its own foes or spots in the callback that runs while the scene is built.
 * The tests move the hero with Place, advance with Engine.Frame and fire animation events by
 * SendMessage. They then read animator flags, body velocity, hp through Get and counts of cloned
 * objects. Where an outcome depends on Random, the seed is set with BlockRoll or HitRoll right
 * before the call that rolls. The static fields carry objects made inside a callback out to the
 * test body.
 */
using UnityEngine;
using Xunit;
using static Scenes;

public class EnemyTests : Game
{
    const int BlockRoll = 1;    // seeds the stand-in's chance: 2 of 0-9, then 0 of 0-3
    const int HitRoll = 0;      // 7 of 0-9, then 2 of 0-3

    /// <summary>
    /// Static so the setup lambda can assign it, and each test that uses it overwrites it.
    /// </summary>
    static Enemy foe;

    /// <summary>
    /// The hero begins at x 0, so a foe at x -4 walks right. Velocity x 2 and scale x 1 mean it
    /// both moves and faces toward the hero.
    /// </summary>
    static void Chase<T>() where T : Enemy, new()
    {
        Level(() => foe = Foe<T>("Foe", -4));
        var anim = foe.GetComponent<Animator>();
        Assert.True(anim.GetBool("IfWalk"));
        Assert.Equal(2, foe.GetComponent<Rigidbody2D>().velocity.x);
        Assert.Equal(1, foe.transform.localScale.x);

        // One unit away is within striking reach, so the next frame swaps walking for attacking.
        Place(hero, -3, 0);
        Engine.Frame();
        Assert.True(anim.GetBool("IfAttack"));
        Assert.False(anim.GetBool("IfWalk"));
        // AttackHit is the blow's animation event, and firing it by hand takes the hero's 5 HP to
        // 4.
        foe.gameObject.SendMessage("AttackHit");
        Assert.Equal(4, Stats.HP);

        // At twenty units away the foe neither walks nor attacks, so it has stopped chasing.
        Place(hero, -20, 0);
        Engine.Frame();
        Assert.False(anim.GetBool("IfWalk"));
        Assert.False(anim.GetBool("IfAttack"));
    }

    [Fact]
    public void EnemiesChaseStrikeAndIdle()
    {
        // Each Chase call boots a new run through Level, so the three types share no state.
        Chase<Enemy_MushroomA>();
        Chase<Enemy_MushroomB>();
        Chase<Enemy_Wizard>();
    }

    /// <summary>
    /// A foe facing away spends its first frame turning, with scale x back to 1, and attacks only
    /// on the next frame. A hero standing 1.5 units higher at the same x takes no damage from the
    /// blow.
    /// </summary>
    [Fact]
    public void AnEnemyTurnsBeforeItStrikesAndMissesAHeroAbove()
    {
        Level(() => foe = Foe<Enemy_MushroomB>("Foe", -4));
        var anim = foe.GetComponent<Animator>();
        Place(hero, -3, 0);
        // The flip comes after Level, so it overrides the facing set during the level's first
        // frames.
        foe.transform.localScale = new Vector3(-1, 1, 1);
        Engine.Frame();
        Assert.Equal(1, foe.transform.localScale.x);
        Assert.False(anim.GetBool("IfAttack"));
        Engine.Frame();
        Assert.True(anim.GetBool("IfAttack"));

        Place(hero, -3, 1.5f);
        Engine.Frame();
        foe.gameObject.SendMessage("AttackHit");
        Assert.Equal(5, Stats.HP);
    }

    /// <summary>
    /// Uses the level's built-in enemy, which starts at 3 hp.
    /// </summary>
    [Fact]
    public void HurtKnocksBackAndAHitOfAllItsHpKillsAndDropsCandles()
    {
        Level();
        var mushroom = enemy.GetComponent<Enemy>();
        var anim = enemy.GetComponent<Animator>();
        // The first argument sets the knockback direction (velocity x -1) and the second sets the
        // damage, so 3 hp becomes 2.
        mushroom.GetHurt(-1, 1);
        Assert.Equal(2, mushroom.Get<int>("hp"));
        Assert.Equal(-1, enemy.GetComponent<Rigidbody2D>().velocity.x);
        Assert.True(anim.GetBool("IfHurt"));
        enemy.SendMessage("StopHurt");
        Assert.False(anim.GetBool("IfHurt"));

        // Two damage against the 2 hp left is lethal, which sets IfDead.
        mushroom.GetHurt(1, 2);
        Assert.True(anim.GetBool("IfDead"));
        // Boss music is switched on first so that the return to level music on death can be seen.
        sound.ChangeBGM(1);
        // Damaged is the death event: it drops two candles at x 4, restores level music and
        // removes the foe, which then compares false.
        enemy.SendMessage("Damaged");
        Assert.Equal(2, Count("Candle(Clone)"));
        Assert.Equal(4, Find("Candle(Clone)").transform.position.x);
        Assert.Equal("level", Music.clip.name);
        Assert.True(Music.isPlaying);
        Assert.False(enemy);
    }

    [Fact]
    public void BlockersBlockFacedHitsAndAct()
    {
        Enemy_Skeleton skeleton = null;
        Enenmy_Goblin goblin = null;
        Enemy_Reaper reaper = null;
        Level(() =>
        {
            skeleton = Foe<Enemy_Skeleton>("Skeleton", -2);
            goblin = Foe<Enenmy_Goblin>("Goblin", -3);
            // The goblin's spare colliders are set up disabled before the level runs, so the later
            // checks see only what its collider events turn on.
            goblin.tmpColl = goblin.gameObject.AddComponent<CapsuleCollider2D>();
            goblin.tmpColl2 = goblin.gameObject.AddComponent<CapsuleCollider2D>();
            goblin.tmpColl.enabled = goblin.tmpColl2.enabled = false;
            reaper = Foe<Enemy_Reaper>("Reaper", -4);
        });
        // With these three foes in the level, the music opens on the boss clip.
        Assert.Equal("boss", Music.clip.name);
        foreach (Enemy blocker in new Enemy[] { skeleton, goblin, reaper })
        {
            // Reseeded for each foe so all three see the same roll. With BlockRoll, a faced hit
            // from +1 is blocked, which raises IfDefend and leaves hp at 3.
            Random.InitState(BlockRoll);
            blocker.GetHurt(1, 1);
            Assert.True(blocker.GetComponent<Animator>().GetBool("IfDefend"));
            Assert.Equal(3, blocker.Get<int>("hp"));
        }

        // Defence pushes an attacking hero back at (5, 0), cancels the attack and sets IfDefended
        // until stopDefended clears it.
        HeroAnim.SetBool("IfAttack", true);
        skeleton.gameObject.SendMessage("Defence");
        Assert.Equal(new Vector2(5, 0), HeroBody.velocity);
        Assert.True(HeroAnim.GetBool("IfDefended"));
        Assert.False(HeroAnim.GetBool("IfAttack"));
        hero.SendMessage("stopDefended");
        Assert.False(HeroAnim.GetBool("IfDefended"));

        // The goblin swaps colliders in stages: changeColl1 trades coll for tmpColl, changeColl2
        // brings back coll with tmpColl2 and drops tmpColl, and endDefence turns tmpColl2 off.
        var coll = goblin.Get<CapsuleCollider2D>("coll");
        goblin.gameObject.SendMessage("changeColl1");
        Assert.False(coll.enabled);
        Assert.True(goblin.tmpColl.enabled);
        goblin.gameObject.SendMessage("changeColl2");
        Assert.True(coll.enabled && goblin.tmpColl2.enabled);
        Assert.False(goblin.tmpColl.enabled);
        goblin.gameObject.SendMessage("endDefence");
        Assert.False(goblin.tmpColl2.enabled);

        // endDefence clears IfDefend on each foe; the goblin receives it a second time here.
        foreach (Enemy blocker in new Enemy[] { skeleton, goblin, reaper })
        {
            blocker.gameObject.SendMessage("endDefence");
            Assert.False(blocker.GetComponent<Animator>().GetBool("IfDefend"));
        }
    }

    /// <summary>
    /// With HitRoll even a faced hit lands, taking hp from 3 to 2. A foe turned away takes the hit,
    /// from 2 to 1, despite the blocking roll.
    /// </summary>
    [Fact]
    public void BlockersTakeUnfacedHitsAndMissedRolls()
    {
        Level(() => foe = Foe<Enemy_Skeleton>("Skeleton", -2));
        Random.InitState(HitRoll);
        foe.GetHurt(1, 1);
        Assert.Equal(2, foe.Get<int>("hp"));
        // Ends the first hit's hurt state before the foe is turned and struck again.
        foe.gameObject.SendMessage("StopHurt");

        foe.transform.localScale = new Vector3(-1, 1, 1);
        Random.InitState(BlockRoll);
        foe.GetHurt(1, 1);
        Assert.Equal(1, foe.Get<int>("hp"));
        Assert.False(foe.GetComponent<Animator>().GetBool("IfDefend"));
    }

    /// <summary>
    /// Set by WithSpawners. once is placed in an Enemy_Trigger array, so Enemy_TriggerSP derives
    /// from Enemy_Trigger.
    /// </summary>
    static Enemy_Trigger spawner;
    static Enemy_TriggerSP once;

    /// <summary>
    /// Both spawners get the same setup: two ghosts per spawn at their own transform, within a y
    /// range of 1, and a mask holding only the Enemies layer.
    /// </summary>
    static void WithSpawners()
    {
        var ghost = Engine.Prefab("Ghost");
        // The ghost sits on that layer and has a collider, so ghosts already present fall under
        // the spawner's mask.
        ghost.layer = Enemies;
        ghost.AddComponent<BoxCollider2D>();
        foreach (var s in new Enemy_Trigger[] { spawner = Spot<Enemy_Trigger>("Spawner", 10), once = Spot<Enemy_TriggerSP>("SpawnerSP", 12) })
        {
            s.coll = s.GetComponent<BoxCollider2D>();
            s.enemies = new[] { ghost };
            s.enemyRange_y = 1;
            s.enemyNum = 2;
            s.enemyLoc = s.transform;
            s.enemiesL = 1 << Enemies;
        }
    }

    /// <summary>
    /// With a key and the BlockRoll seed, the spawner makes two ghosts at its own x of 10. The
    /// one-shot spawner then adds two more, puts level music back over boss music and removes
    /// itself.
    /// </summary>
    [Fact]
    public void SpawnersSpawnOnTheirRollAndTheOneShotGoes()
    {
        Level(WithSpawners);
        Stats.KEYS = 1;
        Random.InitState(BlockRoll);
        Touch(spawner.gameObject, hero);
        Assert.Equal(2, Count("Ghost(Clone)"));
        Assert.Equal(10, Find("Ghost(Clone)").transform.position.x);

        sound.ChangeBGM(1);
        Touch(once.gameObject, hero);
        Assert.Equal(4, Count("Ghost(Clone)"));
        Assert.Equal("level", Music.clip.name);
        Assert.False(once);
    }

    [Fact]
    public void SpawnerNeedsAKeyTheRollAndRoom()
    {
        Level(WithSpawners);
        Random.InitState(BlockRoll);
        Touch(spawner.gameObject, hero);
        Stats.KEYS = 1;
        Random.InitState(HitRoll);
        Touch(spawner.gameObject, hero);
        Touch(spawner.gameObject, enemy);
        Assert.Equal(0, Count("Ghost(Clone)"));

        Random.InitState(BlockRoll);
        Touch(spawner.gameObject, hero);
        Random.InitState(BlockRoll);
        Touch(spawner.gameObject, hero);
        Assert.Equal(2, Count("Ghost(Clone)"));
    }

    /// <summary>
    /// A hero touch makes num copies at the spot's x and removes the spot. An enemy touch does
    /// nothing and leaves the spot in place. Set returns the component, so the calls chain.
    /// </summary>
    [Fact]
    public void HiddenObjectsAppearForTheHeroOnly()
    {
        Hidden_Objects spot = null, other = null;
        Level(() =>
        {
            var secret = Engine.Prefab("Secret");
            spot = Spot<Hidden_Objects>("Hidden", 6).Set("num", 3).Set("hiddenObject", secret);
            other = Spot<Hidden_Objects>("Hidden", 7).Set("num", 3).Set("hiddenObject", secret);
        });
        Touch(spot.gameObject, hero);
        Assert.Equal(3, Count("Secret(Clone)"));
        // Find returns the first clone, which came from the spot at x 6.
        Assert.Equal(6, Find("Secret(Clone)").transform.position.x);
        Assert.False(spot);
        Touch(other.gameObject, enemy);
        Assert.Equal(3, Count("Secret(Clone)"));
        Assert.True(other);
        Touch(other.gameObject, hero);
        Assert.Equal(6, Count("Secret(Clone)"));
        Assert.False(other);
    }

    /// <summary>
    /// The trap's circle collider is off once the level starts. A hero touch turns it on, throws
    /// the trap down at velocity (0, -75) with gravity scale 15, and disables the hero.
    /// </summary>
    [Fact]
    public void TrapDropsAndDisablesTheHero()
    {
        TrapEnable trap = null;
        Level(() =>
        {
            var go = Make("Trap", 5, 3);
            go.AddComponent<Rigidbody2D>();
            go.AddComponent<CircleCollider2D>();
            trap = go.AddComponent<TrapEnable>();
        });
        var coll = trap.GetComponent<CircleCollider2D>();
        Assert.False(coll.enabled);
        Touch(trap.gameObject, hero);
        Assert.True(coll.enabled);
        Assert.Equal(new Vector2(0, -75), trap.GetComponent<Rigidbody2D>().velocity);
        Assert.Equal(15, trap.GetComponent<Rigidbody2D>().gravityScale);
        Assert.True(HeroAnim.GetBool("IfDisabled"));
    }
}
