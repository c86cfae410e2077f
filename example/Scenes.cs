/*
 * The build's two scenes, made in code as the editor would hold them: the main menu and one level.
 * Serialized fields are set through Engine.Set, as the scene files would set them.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    public const int Ground = 6;
    public const int Enemies = 7;

    public static GameObject menu, help, hero, enemy, pickup, door;
    public static SceneData_SO sceneData;
    public static SoundManager sound;
    public static Image bar;
    public static Text points;

    /// <summary>
    /// Lists the menu and the level, with what extra adds to the level.
    /// </summary>
    public static void Register(Action extra = null)
    {
        Engine.scenes.Add(("MainMenu", Menu));
        Engine.scenes.Add(("Level1", () => { Level(); extra?.Invoke(); }));
    }

    public static GameObject Make(string name, float x, float y, int layer = 0, string tag = "Untagged", GameObject parent = null)
    {
        var go = new GameObject(name) { layer = layer, tag = tag };
        go.transform.SetParent(parent?.transform);
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    public static T Foe<T>(string name, float x, GameObject candles = null) where T : Enemy, new()
    {
        var go = Make(name, x, 0, Enemies);
        go.AddComponent<Rigidbody2D>();
        go.AddComponent<Animator>();
        return go.AddComponent<T>().Set("hp", 3).Set("ptCheck", go.transform).Set("coll", go.AddComponent<CapsuleCollider2D>())
            .Set("speed", 2f).Set("findRange", 8f).Set("attackRange", 1.5f).Set("attackRage_Y", 2f).Set("harm", 1)
            .Set("candlesNum", 2).Set("candles", candles);
    }

    static void Menu()
    {
        menu = new GameObject("Menu");
        help = Make("HelpTips", 0, 0, parent: menu);
        help.SetActive(false);
        menu.AddComponent<MainMenu>().Set("helpTips", help);
        var managers = new GameObject("Managers");
        managers.AddComponent<SaveManager>();
        sceneData = ScriptableObject.CreateInstance<SceneData_SO>();
        sceneData.name = "SceneData";
        var stats = managers.AddComponent<SceneStats>();
        stats.sceneData = sceneData;
        managers.AddComponent<SceneController>().sceneStats = stats;
    }

    static void Level()
    {
        for (int x = -4; x <= 16; x++)
        {
            Make("Ground", x, -1, Ground).AddComponent<BoxCollider2D>();
        }
        var audio = new GameObject("SoundManager");
        sound = audio.AddComponent<SoundManager>().Set("auSrc", audio.AddComponent<AudioSource>()).Set("bgmSrc", audio.AddComponent<AudioSource>())
            .Set("jumpAu", new AudioClip { name = "jump" }).Set("attackAu", new AudioClip { name = "attack" })
            .Set("hurtAu", new AudioClip { name = "hurt" }).Set("collectAu", new AudioClip { name = "collect" })
            .Set("bgm", new[] { new AudioClip { name = "level" }, new AudioClip { name = "boss" } });

        var hud = new GameObject("HUD");
        bar = Make("Fill", 0, 0, parent: Make("Bar", 0, 0, parent: hud)).AddComponent<Image>();
        hud.AddComponent<HealthBarUI>();
        points = new GameObject("Points").AddComponent<Text>();

        hero = Make("Hero", 0, 0, tag: "Player");
        hero.AddComponent<Rigidbody2D>();
        hero.AddComponent<Animator>();
        hero.AddComponent<CapsuleCollider2D>();
        var discoll = hero.AddComponent<CapsuleCollider2D>();
        discoll.enabled = false;
        var template = ScriptableObject.CreateInstance<CharacterData_SO>();
        template.max_HP = template.hp = 5;
        template.harm = 1;
        template.speed = 4;
        template.jumpForce = 10;
        hero.AddComponent<CharacterStats>().templateData = template;
        var player = hero.AddComponent<PlayerController>().Set("discoll", discoll);
        player.PointsCount = points;
        player.ground = 1 << Ground;
        player.enemies = 1 << Enemies;
        player.FeetCheck = Make("FeetCheck", 0, -0.5f, parent: hero).transform;
        player.AttackPoint = Make("AttackPoint", 0.5f, 0.5f, parent: hero).transform;
        player.AttackPtBottom = Make("AttackPtBottom", 1.5f, -0.5f, parent: hero).transform;
        player.SPAttackPoint = Make("SPAttackPoint", -0.5f, -1.5f, parent: hero).transform;
        player.SPAttackPtTop = Make("SPAttackPtTop", 0.5f, -0.5f, parent: hero).transform;

        var candle = Engine.Prefab("Candle");
        candle.tag = "Points";
        candle.AddComponent<BoxCollider2D>();
        enemy = Foe<Enemy_MushroomA>("Mushroom", 4, candle).gameObject;

        pickup = Make("Candle", 2, 0, tag: "Points");
        pickup.AddComponent<BoxCollider2D>();
        door = Make("Door", 8, 0);
        door.AddComponent<BoxCollider2D>();
        door.AddComponent<Door>().Set("scale_x", 1);
    }
}
