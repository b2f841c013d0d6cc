// The start: plays a level (dotnet run --project example -- LEVEL, 1 to 5) the way the engine would,
// standing in for the physics engine with a few trigger contacts, and prints the HUD as it goes.
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Takes the level from the first argument, builds the scene, then steps it at 30 frames a second
/// for at most 18000 frames, ten minutes. While the state is PLAYING it feeds contacts through
/// Deliver: a player bullet to an enemy or boss every fifth frame, an enemy bullet to the ship
/// every 75th, and every Item-tagged object to the ship. It stops once level progress reaches 100
/// or the game is over.
/// </summary>
public static class Program
{
    const float Step = 1 / 30f;

    public static void Main(string[] args)
    {
        // int.Parse throws FormatException on text that is not a number; with no argument level 1
        // is played.
        UserInfo.level = args.Length > 0 ? int.Parse(args[0]) : 1;
        PlayScene scene = PlayScene.Build();
        GameObject ship = scene.Player.gameObject;
        // The two bullets are made outside Root and reused for every contact.
        Collider2D bullet = Projectile("BulletPlayer").AddComponent<BulletPlayer>().GetComponent<Collider2D>();
        Collider2D enemyBullet = Projectile("BulletEnemy").AddComponent<BulletEnemy>().GetComponent<Collider2D>();
        string countdown = "";

        for (int frame = 1; frame <= 30 * 600; frame++)
        {
            Engine.Step(Step);
            // Reports each countdown text once, and only while its object is active.
            if (scene.Waiting.gameObject.activeSelf && scene.Waiting.text != countdown)
            {
                countdown = scene.Waiting.text;
                Report(scene, frame, "countdown " + countdown);
            }
            if (ManagerGame._state == ManagerGame.STATE.PLAYING)
            {
                // Every fifth frame (every 1/6 s) one target is hit; Enemy-tagged objects come
                // first, so a boss is hit only when no enemy is found.
                GameObject enemy = frame % 5 == 0 ? GameObject.FindGameObjectsWithTag("Enemy").Concat(GameObject.FindGameObjectsWithTag("Boss")).FirstOrDefault() : null;
                if (enemy != null)
                    Deliver(enemy, bullet);
                // Every 75th frame, every 2.5 s.
                if (frame % 75 == 0)
                    Deliver(ship, enemyBullet);
                foreach (GameObject item in GameObject.FindGameObjectsWithTag("Item"))
                {
                    Report(scene, frame, "picks up " + item.GetComponent<Item>()._Type);
                    Deliver(ship, item.GetComponent<Collider2D>());
                }
                if (scene.DangerButton.gameObject.activeSelf)
                {
                    Report(scene, frame, "danger bomb");
                    scene.Level.DangerEnemy();
                }
            }
            // Also reports on the frame it is about to stop.
            if (frame == 1 || frame % 150 == 0 || scene.Level._ProgressLevel.Value >= 100 || ManagerGame._state == ManagerGame.STATE.GAMEOVER)
                Report(scene, frame, "");
            if (scene.Level._ProgressLevel.Value >= 100 || ManagerGame._state == ManagerGame.STATE.GAMEOVER)
                break;
        }
    }

    static GameObject Projectile(string tag)
    {
        return PlayScene.Body(new GameObject(tag), tag);
    }

    /// <summary>A trigger contact, as the physics engine delivers it.</summary>
    static void Deliver(GameObject target, Collider2D other)
    {
        // Reactivated first, so a projectile left inactive arrives active.
        other.gameObject.SetActive(true);
        target.SendMessage("OnTriggerEnter2D", other);
    }

    static void Report(PlayScene scene, int frame, string what)
    {
        // Time right-aligned in 6 with one decimal: frame 45 gives 45 / 30 = 1.5 and prints "
        // 1.5".
        Console.WriteLine("[{0,6:F1}s] {1,-8} score {2,-6} lives{3,-3} {4,-9} progress {5,3:F0}%  ship y {6,5:F1}  health {7,3:F0}  {8}",
            frame * Step, ManagerGame._state, scene.Manager._Score.text, scene.Manager._Lifes.text, scene.Manager._Level.text,
            scene.Level._ProgressLevel.Value, scene.Player.transform.position.y, scene.Health.Value, what);
    }
}
