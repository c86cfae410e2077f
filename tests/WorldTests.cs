/*
 * Covers level objects the hero uses with L: doors of several kinds, keys, a lift, notes, the
 * dialog panel, the totem shop and sound. Doors and notes act only after a Touch has put the hero
 * in their trigger, and a later L press acts while the hero stays there. tip holds the panel built
 * by Tip so test bodies can read its text and state.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Scenes;

public class WorldTests : Game
{
    static DialogSystem tip;

    /// <summary>
    /// Hides the panel directly between steps, without paging through its dialog.
    /// </summary>
    static void Closed()
    {
        tip.gameObject.SetActive(false);
    }

    /// <summary>
    /// L does nothing until the hero touches the door, then moves the hero from x 0 to 5. The back
    /// door's nextScene of -1 loads the scene one before, from build index 1 back to MainMenu at 0,
    /// and leaves the hero where it was.
    /// </summary>
    [Fact]
    public void DoorMovesTheHeroOrLoadsTheSceneBefore()
    {
        Door back = null;
        Level(() => back = Spot<Door>("BackDoor", -2).Set("nextScene", -1));
        Frame(KeyCode.L);
        Assert.Equal(0, hero.transform.position.x);
        Touch(door, hero);
        Frame(KeyCode.L);
        Assert.Equal(5, hero.transform.position.x);
        // Leaves the first door's trigger so only the back door answers the next L.
        door.SendMessage("OnTriggerExit2D", hero.GetComponent<Collider2D>());

        Touch(back.gameObject, hero);
        Frame(KeyCode.L);
        Assert.Equal(5, hero.transform.position.x);
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
    }

    /// <summary>
    /// With too few keys, L shows the closed text and the hero stays. With one key the hero moves
    /// and the open text shows. Once open, the door lets the hero through with no tip and keeps the
    /// key.
    /// </summary>
    [Fact]
    public void LockedDoorOpensWithEnoughKeysAndStaysOpen()
    {
        Door_Locked locked = null;
        Level(() =>
        {
            tip = Tip();
            locked = Spot<Door_Locked>("Locked", 1).Set("scale_x", 1);
            locked.TipsUI = tip.gameObject;
            locked.keynum = 1;
            locked.textfile_open = new TextAsset("open");
            locked.textfile_close = new TextAsset("closed");
        });
        Touch(locked.gameObject, hero);
        Frame(KeyCode.L);
        Assert.True(tip.gameObject.activeSelf);
        Assert.Equal("closed", tip.textLabel.text);
        Assert.Equal(0, hero.transform.position.x);

        Closed();
        Stats.KEYS = 1;
        Frame(KeyCode.L);
        Assert.Equal(5, hero.transform.position.x);
        Assert.Equal("open", tip.textLabel.text);

        Closed();
        Touch(locked.gameObject, hero);
        Frame(KeyCode.L);
        Assert.Equal(10, hero.transform.position.x);
        Assert.False(tip.gameObject.activeSelf);
        Assert.Equal(1, Stats.KEYS);
    }

    /// <summary>
    /// 5 points fall short of the 10 asked, so nothing is taken. At 12 the door takes 10, leaving
    /// 2, and later passes are free.
    /// </summary>
    [Fact]
    public void PointsDoorPaysOnceAndRefusesWhenShort()
    {
        Door_Points paid = null;
        Level(() =>
        {
            tip = Tip();
            paid = Spot<Door_Points>("Paid", 1).Set("scale_x", 1).Set("pointsAc", 10);
            paid.TipsUI = tip.gameObject;
            paid.textfile_open = new TextAsset("open");
            paid.textfile_close = new TextAsset("closed");
        });
        Stats.POINTS = 5;
        Touch(paid.gameObject, hero);
        Frame(KeyCode.L);
        Assert.Equal("closed", tip.textLabel.text);
        Assert.Equal(0, hero.transform.position.x);
        Assert.Equal(5, Stats.POINTS);

        Closed();
        Stats.POINTS = 12;
        Frame(KeyCode.L);
        Assert.Equal(5, hero.transform.position.x);
        Assert.Equal(2, Stats.POINTS);
        Assert.Equal("open", tip.textLabel.text);

        Closed();
        Touch(paid.gameObject, hero);
        Frame(KeyCode.L);
        Assert.Equal(10, hero.transform.position.x);
        Assert.Equal(2, Stats.POINTS);
        Assert.False(tip.gameObject.activeSelf);
    }

    /// <summary>
    /// While an object tagged BOSS exists the door stays shut. After that object is destroyed, the
    /// same L press moves the hero with no new touch.
    /// </summary>
    [Fact]
    public void BossDoorOpensOnlyWithoutABoss()
    {
        GameObject boss = null;
        Door_SP bossDoor = null;
        Level(() =>
        {
            boss = Make("Boss", 20, 0, tag: "BOSS");
            bossDoor = Spot<Door_SP>("BossDoor", 1).Set("scale_x", 1);
        });
        Touch(bossDoor.gameObject, hero);
        Frame(KeyCode.L);
        Assert.Equal(0, hero.transform.position.x);
        Object.Destroy(boss);
        Frame(KeyCode.L);
        Assert.Equal(5, hero.transform.position.x);
    }

    /// <summary>
    /// A key of 2 sets KEYS to 2, opens its tip and removes itself. A key of 1 touched afterwards
    /// leaves KEYS at 2.
    /// </summary>
    [Fact]
    public void KeyRaisesKeysShowsItsTipAndGoes()
    {
        Keys key = null, lesser = null;
        Level(() =>
        {
            tip = Tip();
            key = Spot<Keys>("Key", 1);
            lesser = Spot<Keys>("Key", 2);
            key.keynum = 2;
            lesser.keynum = 1;
            key.TipsUI = lesser.TipsUI = tip.gameObject;
            key.textfile = lesser.textfile = new TextAsset("A key");
        });
        Touch(key.gameObject, hero);
        Assert.Equal(2, Stats.KEYS);
        Assert.True(tip.gameObject.activeSelf);
        Assert.Equal("A key", tip.textLabel.text);
        Assert.False(key);
        Touch(lesser.gameObject, hero);
        Assert.Equal(2, Stats.KEYS);
    }

    /// <summary>
    /// Both lift colliders stay on below keynum and turn off once KEYS reaches 2, which the lift
    /// checks on each frame.
    /// </summary>
    [Fact]
    public void LiftOpensAtItsKeyCount()
    {
        BoxCollider2D coll = null, trColl = null;
        Level(() =>
        {
            var lift = Make("Lift", 3, 0);
            coll = lift.AddComponent<BoxCollider2D>();
            trColl = lift.AddComponent<BoxCollider2D>();
            lift.AddComponent<Lift_SP>().Set("coll", coll).Set("trColl", trColl).keynum = 2;
        });
        Stats.KEYS = 1;
        Engine.Frame();
        Assert.True(coll.enabled && trColl.enabled);
        Stats.KEYS = 2;
        Engine.Frame();
        Assert.False(coll.enabled || trColl.enabled);
    }

    /// <summary>
    /// L outside the note leaves the tip hidden. Inside, L shows the note's text in place of the
    /// tip's own.
    /// </summary>
    [Fact]
    public void InvestigationShowsItsTextInside()
    {
        Investigation spot = null;
        Level(() =>
        {
            tip = Tip("old");
            spot = Spot<Investigation>("Note", 1);
            spot.TipsUI = tip.gameObject;
            spot.textfile = new TextAsset("A note");
        });
        Frame(KeyCode.L);
        Assert.False(tip.gameObject.activeSelf);
        Touch(spot.gameObject, hero);
        Frame(KeyCode.L);
        Assert.True(tip.gameObject.activeSelf);
        Assert.Equal("A note", tip.textLabel.text);
    }

    /// <summary>
    /// Lines alternate a face name and a text. The split leaves "\r" on the first text line but not
    /// on the last, yet the face line still matches sprite A. Opening pauses time, and each L moves
    /// on one pair. L past the end closes the panel, restores time and resets index to 0.
    /// </summary>
    [Fact]
    public void DialogShowsLinesWithFacesPausesAndCloses()
    {
        Level(() => tip = Tip("A\r\nHello\r\nE\r\nBye"));
        tip.gameObject.SetActive(true);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("A", tip.faceImage.sprite.name);
        Assert.Equal("Hello\r", tip.textLabel.text);
        Frame(KeyCode.L);
        Assert.Equal("E", tip.faceImage.sprite.name);
        Assert.Equal("Bye", tip.textLabel.text);
        Frame(KeyCode.L);
        Assert.False(tip.gameObject.activeSelf);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(0, tip.index);
    }

    /// <summary>
    /// Reads the shop's price label 1 or 2 through Get.
    /// </summary>
    static string Cost(int which) => totem.Get<Text>("cost" + which).text;

    /// <summary>
    /// Opening pauses time. The first life and harm cost 35 each, taking points from 200 to 130,
    /// and both prices then rise to 40. Cure adds one HP and recover fills to 6, costing 65
    /// together. L closes the shop and restores time.
    /// </summary>
    [Fact]
    public void TotemSellsAtItsPricesAndClosesOnL()
    {
        Level(WithTotem);
        Stats.POINTS = 200;
        totem.gameObject.SetActive(true);
        Assert.Equal(0, Time.timeScale);
        Engine.Frame();
        Assert.Equal("35", Cost(1));
        Assert.Equal("35", Cost(2));

        totem.gameObject.SendMessage("addLife");
        totem.gameObject.SendMessage("addHarm");
        Assert.Equal(6, Stats.MAX_HP);
        Assert.Equal(6, Stats.HP);
        Assert.Equal(2, Stats.HARM);
        Assert.Equal(130, Stats.POINTS);
        Engine.Frame();
        Assert.Equal("40", Cost(1));
        Assert.Equal("40", Cost(2));

        Stats.HP = 3;
        totem.gameObject.SendMessage("cure");
        Assert.Equal(4, Stats.HP);
        totem.gameObject.SendMessage("recover");
        Assert.Equal(6, Stats.HP);
        Assert.Equal(65, Stats.POINTS);

        Frame(KeyCode.L);
        Assert.False(totem.gameObject.activeSelf);
        Assert.Equal(1, Time.timeScale);
    }

    /// <summary>
    /// A fourth life purchase is refused. The three bought cost 35, 40 and 45, MAX_HP goes from 5
    /// to 8, and the price then shows ∞. With only 14 points, every other purchase is refused and
    /// nothing changes.
    /// </summary>
    [Fact]
    public void TotemCapsBuysAtThreeAndRefusesTooFewPoints()
    {
        Level(WithTotem);
        totem.gameObject.SetActive(true);
        Engine.Frame();
        Stats.POINTS = 1000;
        for (int i = 0; i < 4; i++)
        {
            totem.gameObject.SendMessage("addLife");
        }
        Engine.Frame();
        Assert.Equal(8, Stats.MAX_HP);
        Assert.Equal(1000 - 35 - 40 - 45, Stats.POINTS);
        Assert.Equal("∞", Cost(1));

        Stats.POINTS = 14;
        Stats.HP = 1;
        foreach (var buy in new[] { "addHarm", "cure", "recover" })
        {
            totem.gameObject.SendMessage(buy);
        }
        Assert.Equal(14, Stats.POINTS);
        Assert.Equal(1, Stats.HP);
        Assert.Equal(1, Stats.HARM);
    }

    /// <summary>
    /// Each effect method plays its clip on the effects source. ChangeBGM 1 selects the boss music
    /// and 0 the level music.
    /// </summary>
    [Fact]
    public void SoundPlaysEffectsAndSwitchesMusic()
    {
        Level();
        foreach (var (method, clip) in new[] { ("JumpAudio", "jump"), ("AttackAudio", "attack"), ("HurtAudio", "hurt"), ("CollectAudio", "collect") })
        {
            sound.gameObject.SendMessage(method);
            Assert.Equal(clip, Effects.clip.name);
            Assert.True(Effects.isPlaying);
        }
        sound.ChangeBGM(1);
        Assert.Equal("boss", Music.clip.name);
        sound.ChangeBGM(0);
        Assert.Equal("level", Music.clip.name);
        Assert.True(Music.isPlaying);
    }
}
