using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts a new run of the game on the stand-in, with its own saved-preferences file.
/// </summary>
public abstract class Game : IDisposable
{
    readonly string prefs = Path.Combine(Path.GetTempPath(), $"prefs-{Guid.NewGuid()}.json");

    protected Game()
    {
        PlayerPrefs.path = prefs;
    }

    public void Dispose()
    {
        Engine.Reset();
        File.Delete(prefs);
    }

    /// <summary>
    /// A new run, at the main menu.
    /// </summary>
    protected static void Boot(Action extra = null)
    {
        Engine.Reset();
        Scenes.Register(extra);
        SceneManager.LoadScene(0);
        Engine.Frame();
    }

    /// <summary>
    /// A new run, after Play and the level's first frame.
    /// </summary>
    protected static void Level(Action extra = null)
    {
        Boot(extra);
        Scenes.menu.SendMessage("playGame");
        Engine.Frame();
        Engine.Frame();
    }

    protected static void Frame(KeyCode key)
    {
        Input.Press(key);
        Engine.Frame();
    }

    protected static void Touch(GameObject target, GameObject other)
    {
        target.SendMessage("OnTriggerEnter2D", other.GetComponent<Collider2D>());
    }

    protected static void Place(GameObject go, float x, float y)
    {
        go.transform.position = new Vector3(x, y, 0);
    }

    protected static int Count(string name) => Engine.objects.Count(g => g.name == name);
    protected static GameObject Find(string name) => Engine.objects.First(g => g.name == name);

    protected static CharacterStats Stats => Scenes.hero.GetComponent<CharacterStats>();
    protected static PlayerController Hero => Scenes.hero.GetComponent<PlayerController>();
    protected static Animator HeroAnim => Scenes.hero.GetComponent<Animator>();
    protected static Rigidbody2D HeroBody => Scenes.hero.GetComponent<Rigidbody2D>();
    protected static AudioSource Effects => Scenes.sound.Get<AudioSource>("auSrc");
    protected static AudioSource Music => Scenes.sound.Get<AudioSource>("bgmSrc");

    /// <summary>
    /// A hidden tip panel with a dialog over the given text; call it while a scene is built.
    /// </summary>
    protected static DialogSystem Tip(string text = "")
    {
        var panel = Scenes.Make("Tips", 0, 0);
        panel.SetActive(false);
        var dialog = panel.AddComponent<DialogSystem>();
        dialog.textLabel = panel.AddComponent<Text>();
        dialog.faceImage = panel.AddComponent<Image>();
        dialog.face = Enumerable.Range(0, 5).Select(i => new Sprite { name = "ABCDE"[i].ToString() }).ToArray();
        dialog.file = new TextAsset(text);
        return dialog;
    }

    protected static Totem totem;

    /// <summary>
    /// A hidden totem shop with its two price texts; call it while a scene is built.
    /// </summary>
    protected static void WithTotem()
    {
        var go = Scenes.Make("Totem", 3, 0);
        go.SetActive(false);
        totem = go.AddComponent<Totem>().Set("cost1", go.AddComponent<Text>()).Set("cost2", go.AddComponent<Text>());
    }

    /// <summary>
    /// A trigger spot with a collider, as doors, keys and spawners stand.
    /// </summary>
    protected static T Spot<T>(string name, float x) where T : MonoBehaviour, new()
    {
        var go = Scenes.Make(name, x, 0);
        go.AddComponent<BoxCollider2D>();
        return go.AddComponent<T>();
    }
}
