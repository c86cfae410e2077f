/*
 * Does the engine's part to start the game: loads the menu, clicks Play, then plays frames as a
 * player would, sending the trigger contacts and animation events that the engine would send, and
 * moving the hero by its velocity as the engine's physics would.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

static class Program
{
    static void Main()
    {
        Scenes.Register();
        SceneManager.LoadScene(0);
        Engine.Frame();
        Console.WriteLine($"Scene {SceneManager.GetActiveScene().name}: clicking Play");
        Scenes.menu.SendMessage("playGame");
        Engine.Frame();
        Console.WriteLine($"Scene {SceneManager.GetActiveScene().name}");
        Play("stand", 1);

        Input.SetAxis("Horizontal", 1);
        Play("walk right", 5);
        Input.SetAxis("Horizontal", 0);
        Scenes.hero.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
        Scenes.hero.SendMessage("OnTriggerEnter2D", Scenes.pickup.GetComponent<Collider2D>());
        Report("touch the candle");

        Input.Press(KeyCode.K);
        Play("jump", 1);
        Play("in the air", 7);

        Input.SetAxis("Horizontal", 1);
        Play("walk to the enemy", 2);
        Input.SetAxis("Horizontal", 0);
        Scenes.hero.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
        Play("the enemy swings", 1);
        Scenes.enemy.SendMessage("AttackHit");
        Report("the enemy's blow lands");
        Scenes.hero.SendMessage("StopHurt");

        for (int i = 1; i <= 3; i++)
        {
            Input.Press(KeyCode.J);
            Play($"attack {i}", 1);
            Scenes.hero.SendMessage("tmpColl");
            Scenes.hero.SendMessage("StopAttack");
            Scenes.enemy.SendMessage("StopHurt");
            Report($"attack {i} lands");
        }
        Scenes.enemy.SendMessage("Damaged");
        Report("the enemy falls");

        Scenes.hero.transform.position = Scenes.door.transform.position;
        Scenes.door.SendMessage("OnTriggerEnter2D", Scenes.hero.GetComponent<Collider2D>());
        Input.Press(KeyCode.L);
        Play("open the door", 1);
    }

    static void Play(string what, int frames)
    {
        for (int i = 0; i < frames; i++)
        {
            Engine.Frame();
            var rb = Scenes.hero.GetComponent<Rigidbody2D>();
            var p = Scenes.hero.transform.position + (Vector3)(rb.velocity * 0.1f);
            rb.velocity = p.y > 0 ? new Vector2(rb.velocity.x, rb.velocity.y - 3) : new Vector2(rb.velocity.x, 0);
            Scenes.hero.transform.position = new Vector3(p.x, Math.Max(p.y, 0), 0);
        }
        Report(what);
    }

    static void Report(string what)
    {
        var stats = Scenes.hero.GetComponent<CharacterStats>();
        var text = $"{what,-24} hero HP {stats.HP}/{stats.MAX_HP} points {stats.POINTS} at {Scenes.hero.transform.position}";
        if (Scenes.enemy)
        {
            var anim = Scenes.enemy.GetComponent<Animator>();
            text += $" | enemy hp {Scenes.enemy.GetComponent<Enemy>().Get<int>("hp")}";
            foreach (var flag in new[] { "IfWalk", "IfAttack", "IfHurt", "IfDead" })
            {
                text += anim.GetBool(flag) ? " " + flag.Substring(2) : "";
            }
        }
        else
        {
            text += " | enemy gone";
        }
        Console.WriteLine(text);
    }
}
