// The engine's part in loading the play scene: builds it from the project's classes under an inactive
// root, sets the fields the scene would hold, then activates it. The tests build the same scene.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using ProgressBar;
using UnitySteer2D.Behaviors;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Assembles the whole play scene in code and keeps its key components in public fields for the
/// host and tests to drive and read. Build calls Create, which hangs everything under Root while
/// Root is inactive, so Engine.Step, which only runs objects active in the hierarchy, never steps a
/// half-wired behaviour; Build activates Root only after that. Templates for the object pool and
/// the item drops go under a separate Prefabs object that Create leaves inactive, so they are only
/// copied and never run themselves. The wave templates come from the level file: each name in its
/// five lists becomes a boss wave or a three-enemy wave, buffered six times. Helper reads the
/// Player field, so the ship's controller must exist before the helpers are made.
/// </summary>
public class PlayScene
{
    /// <summary>
    /// Every enemy body is put on this layer, and the laser's mask is built from it: 1 &lt;&lt; 8 =
    /// 256, a mask with only this layer's bit set.
    /// </summary>
    public const int EnemyLayer = 8;
    /// <summary>The item prefabs in the order of the enemies' SearchItem indices.</summary>
    public static readonly Item.ITEM_TYPE[] ItemOrder =
    {
        Item.ITEM_TYPE.COINT, Item.ITEM_TYPE.LASER, Item.ITEM_TYPE.LIFES, Item.ITEM_TYPE.LINE,
        Item.ITEM_TYPE.MANGET, Item.ITEM_TYPE.PLAN, Item.ITEM_TYPE.ROCKET, Item.ITEM_TYPE.SHIELD,
    };

    /// <summary>
    /// Root holds the live scene; Prefabs holds templates, and nothing under it is stepped while it
    /// stays inactive.
    /// </summary>
    public GameObject Root, Prefabs;
    /// <summary>
    /// These fields from here on are filled by Create and stay null on an instance that Build has
    /// not built.
    /// </summary>
    public SoundManager Sound;
    public MusicManager Music;
    public FaceManager Face;
    public Background[] Backgrounds;
    public ObjectPool Pool;
    public LevelManager Level;
    public Text Waiting;
    public PlayerControll Player;
    /// <summary>
    /// Two helper ships, left (x -1) and right (x 1) of the ship, each linked to the other through
    /// _plant.
    /// </summary>
    public ChildPlan[] Helpers;
    public ChildPlayer FlyIn;
    public LaserNewScript Laser;
    public Button DangerButton;
    public ProgressBarBehaviour Health;
    public ManagerGame Manager;

    public static PlayScene Build()
    {
        var scene = new PlayScene();
        scene.Create();
        // Activation comes last, so the first Engine.Step already finds every reference wired.
        scene.Root.SetActive(true);
        return scene;
    }

    /// <summary>
    /// The order matters: services, backgrounds, pool, ship, level manager, ship wiring, HUD
    /// manager. The level manager and the helpers take the ship or its controller, so the ship is
    /// made before them.
    /// </summary>
    void Create()
    {
        Root = new GameObject("PlayScene");
        // Stays inactive until Build activates it.
        Root.SetActive(false);
        Prefabs = new GameObject("Prefabs");
        // Never activated here: ObjectPool clones the wave and bullet templates under it, and the
        // level manager gets the item templates.
        Prefabs.SetActive(false);

        // The only camera, at the origin; with the orthographic size of 5 it sees y from -5 to 5.
        GameObject camera = Child(Root, "Main Camera", 0, 0);
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        Child(Root, "EventSystem", 0, 0).AddComponent<EventSystem>();
        GameObject sound = Child(Root, "SoundManager", 0, 0);
        sound.AddComponent<AudioSource>();
        Sound = sound.AddComponent<SoundManager>();
        // Seven blank clips, so PlaySound indices must stay in 0 to 6.
        Sound._AudioClips = Blank<AudioClip>(7);
        GameObject music = Child(Root, "MusicManager", 0, 0);
        music.AddComponent<AudioSource>();
        Music = music.AddComponent<MusicManager>();
        Face = Child(Root, "FaceManager", 0, 0).AddComponent<FaceManager>();

        // The second background starts 19.5 units above the first; Scrolling links each to the
        // other, so both objects exist before either is set up.
        GameObject back1 = Child(Root, "Background1", 0, 0), back2 = Child(Root, "Background2", 0, 19.5f);
        Backgrounds = new[] { Scrolling(back1, back2), Scrolling(back2, back1) };
        // At y -8, below the camera's lower edge of -5.
        Child(Root, "BoxCheck", 0, -8).AddComponent<BoxCheck>();

        Pool = Child(Root, "ObjectPool", 0, 0).AddComponent<ObjectPool>();
        // Pool index 0 is the bullet effect with 100 clones; the waves follow from index 1 on, in
        // the order the level file lists them.
        var prefabs = new List<GameObject> { Body(Child(Prefabs, "EffectBullet", 0, 0), "Untagged") };
        var amounts = new List<int> { 100 };
        // Reads Resources/Level/lvmanager.json; with no such file Load gives null and reading
        // .text throws, so the scene cannot be built without it.
        var data = JsonUtility.FromJson<myLevel>(((TextAsset)Resources.Load("Level/lvmanager", typeof(TextAsset))).text);
        // The lists are visited in this fixed order, which also fixes the pool indices: with one
        // name per list, data_AllLevel's wave is index 1 and data_boss's is index 5.
        foreach (string list in new[] { data.data_AllLevel, data.data_Ship, data.data_Stress, data.data_miniboss, data.data_boss })
        {
            foreach (string name in data.getListString(list))
            {
                // A name starting with Boss becomes a boss wave; any other becomes a row of three
                // enemies, in line formation when it came from data_Stress. prefabs.Count is read
                // before Add, so it is the pool index this wave will get (1 for the first wave),
                // and Wave uses it to pick the drops.
                prefabs.Add(name.StartsWith("Boss") ? BossWave(name) : Wave(name, list == data.data_Stress, prefabs.Count));
                // ObjectPool.Start makes six clones of each wave.
                amounts.Add(6);
            }
        }
        // Both lists grow in step, so amountToBuffer[i] belongs to objectPrefabs[i], as
        // ObjectPool.Start reads them.
        Pool.objectPrefabs = prefabs.ToArray();
        Pool.amountToBuffer = amounts.ToArray();

        GameObject hud = Child(Root, "HUD", 0, 0);
        // The ship starts at y -3, in the lower half of the view.
        GameObject ship = Body(Child(Root, "Player", 0, -3), "Player");
        ship.AddComponent<AudioSource>();
        Player = ship.AddComponent<PlayerControll>();

        GameObject level = Child(Root, "LevelManager", 0, 0);
        Level = level.AddComponent<LevelManager>();
        Waiting = Child(hud, "Waiting", 0, 0).AddComponent<Text>();
        // Written through Set by field name; a name LevelManager does not have makes Set throw.
        Set(Level, "_txtWaiting", Waiting);
        Set(Level, "_Player", ship);
        // ItemPrefab runs once per entry, so eight item templates are made, one per type, and
        // _fraItem[i] is the template for ItemOrder[i].
        Level._fraItem = ItemOrder.Select(type => ItemPrefab(type)).ToArray();
        Level._ProgressLevel = Child(hud, "LevelProgress", 0, 0).AddComponent<ProgressBarBehaviour>();

        Player._Animator = ship.AddComponent<Animator>();
        Player._LevelManager = Level;
        Player._shotRootLine = Child(ship, "ShotLine", 0, 0);
        Player._shotRootLine.AddComponent<UbhShotCtrl>();
        Player._shotLine = Child(Player._shotRootLine, "NwayShot", 0, 0);
        Player._shotLine.AddComponent<UbhNwayShot>();
        Player._shotLine.SetActive(false);
        Player._shotRootRocket = Child(ship, "ShotRocket", 0, 0);
        // The rocket launchers sit half a unit to each side of the ship: world x -0.5 and 0.5 at y
        // -3.
        Player._shotRocket1 = Child(Player._shotRootRocket, "Rocket1", -0.5f, 0);
        Player._shotRocket2 = Child(Player._shotRootRocket, "Rocket2", 0.5f, 0);
        Player._shotRocket1.SetActive(false);
        Player._shotRocket2.SetActive(false);
        // Helper copies Player into each helper, so this must come after Player is set; the two
        // helpers can only be cross-linked once both exist.
        Helpers = new[] { Helper(ship, "ChildPlan1", -1), Helper(ship, "ChildPlan2", 1) };
        Helpers[0]._plant = Helpers[1];
        Helpers[1]._plant = Helpers[0];
        Player._childPlan1 = Helpers[0].gameObject;
        Player._childPlan2 = Helpers[1].gameObject;
        // The fly-in object starts at y -10, below the ship at -3 and below the camera's lower
        // edge at -5.
        GameObject flyIn = Child(Root, "ChildPlayer", 0, -10);
        FlyIn = flyIn.AddComponent<ChildPlayer>();
        FlyIn._Player = ship;
        FlyIn._Effect = new[] { Child(flyIn, "FlyInEffect", 0, 0) };
        Player._ChildPlanAnimation = flyIn;
        // LaserBeam also fills the Laser field.
        Player._shootLarse = LaserBeam(ship);
        GameObject shield = Body(Child(ship, "Shield", 0, 0), "Untagged");
        shield.AddComponent<Shield>();
        // _Effect[0] is the shield and _Effect[1] the magnet, in that order.
        Player._Effect = new[] { shield, Child(ship, "Magnet", 0, 0) };
        DangerButton = Child(hud, "btn_Danger", 0, 0).AddComponent<Button>();
        // Hidden at start; Program fires the danger bomb on any frame it finds this button active.
        DangerButton.gameObject.SetActive(false);
        Set(Player, "btn_Danger", DangerButton);
        Health = Child(hud, "HealthBar", 0, 0).AddComponent<ProgressBarBehaviour>();
        Player._BooldProgress = Health;
        // Five blank sprites, so indices into _spriteUpdate must stay below 5.
        Player._spriteUpdate = Blank<Sprite>(5);

        Manager = Child(hud, "ManagerGame", 0, 0).AddComponent<ManagerGame>();
        Manager._Score = Child(hud, "Score", 0, 0).AddComponent<Text>();
        Manager._Lifes = Child(hud, "Lifes", 0, 0).AddComponent<Text>();
        Manager._Level = Child(hud, "Level", 0, 0).AddComponent<Text>();
        // Panel makes each of these inactive, so none is shown when the scene starts.
        Manager._Winner = Panel(hud, "Winner");
        Manager._Winner.AddComponent<AdsGame>();
        Manager._Failure = Panel(hud, "Failure");
        Manager._Pause = Panel(hud, "Pause");
        Manager._Update = Panel(hud, "Update");
        Manager._Waiting = Panel(hud, "Loading");
        Manager._btn_pause = Child(hud, "btn_pause", 0, 0).AddComponent<Button>();
    }

    /// <summary>Sets a serialized field, private or public, as the scene file would.</summary>
    public static void Set(object target, string field, object value)
    {
        // Looks the field up by exact name on the runtime type. A missing name makes GetField
        // return null and the SetValue call throw NullReferenceException; a value of the wrong
        // type makes SetValue throw ArgumentException. Private fields declared in a base class are
        // not found through a derived type, so such a field has to be set on an object of its
        // declaring class.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }

    public static GameObject Child(GameObject parent, string name, float x, float y)
    {
        var go = new GameObject(name);
        go.transform.parent = parent.transform;
        // Set after parenting, so x and y are relative to the parent: Rocket1 at -0.5 sits half a
        // unit left of the ship. A child of an inactive parent is itself inactive in the
        // hierarchy.
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    /// <summary>A tagged object with a sprite and a collider.</summary>
    public static GameObject Body(GameObject go, string tag)
    {
        go.tag = tag;
        go.AddComponent<SpriteRenderer>();
        // Every body gets a collider at its default size of one by one, which Raycast and the
        // host's trigger contacts use.
        go.AddComponent<Collider2D>();
        return go;
    }

    static T[] Blank<T>(int count) where T : Object, new()
    {
        // Makes count new objects named after the type and the index, Sprite0 to Sprite4 for count
        // 5; count 0 gives an empty array.
        return Enumerable.Range(0, count).Select(i => new T { name = typeof(T).Name + i }).ToArray();
    }

    static GameObject Panel(GameObject parent, string name)
    {
        GameObject panel = Child(parent, name, 0, 0);
        panel.SetActive(false);
        return panel;
    }

    static Background Scrolling(GameObject self, GameObject other)
    {
        // Both backgrounds get the same speed, 0.5.
        Body(self, "Background");
        var background = self.AddComponent<Background>();
        Set(background, "_Background", self);
        Set(background, "_ForgetBackground", other);
        Set(background, "_Speed", 0.5f);
        return background;
    }

    GameObject ItemPrefab(Item.ITEM_TYPE type)
    {
        // Named Item plus the type, e.g. ItemLASER, and tagged Item, the tag Program looks up for
        // pick-ups.
        GameObject item = Body(Child(Prefabs, "Item" + type, 0, 0), "Item");
        item.AddComponent<Item>()._Type = type;
        return item;
    }

    /// <summary>Three enemies in a row and a WaveDie that returns the wave once it leaves the bottom.</summary>
    GameObject Wave(string name, bool line, int index)
    {
        GameObject wave = Child(Prefabs, name, 0, 0);
        var manager = wave.AddComponent<WaveManager>();
        var children = new List<GameObject>();
        for (int i = 0; i < 3; i++)
        {
            // Enemies at x -1.5, 0 and 1.5 for i 0, 1 and 2, all at y 6, above the view's top edge
            // of 5.
            GameObject enemy = Enemy(Child(wave, "Enemy" + i, 1.5f * i - 1.5f, 6));
            var shot = enemy.AddComponent<UbhRandomShot>();
            // Spreads the drops over nine values: wave index 1 gives 3, 4 and 5; index 3 gives 9,
            // 10 and 11, which % 9 turns into 0, 1 and 2.
            var item = (BaseEnemy.ITEM)((index * 3 + i) % 9);
            // In the line formation only the middle enemy (i 1) has isShoot set, and each enemy
            // also gets steering and a shot controller.
            if (line)
            {
                enemy.AddComponent<AutonomousVehicle2D>();
                enemy.AddComponent<UbhShotCtrl>();
                var e = enemy.AddComponent<Enemy_Line>();
                e.isShoot = i == 1;
                e._TypeItem = item;
                e._ubhRandomShot = shot;
            }
            else
            {
                var e = enemy.AddComponent<Enemy>();
                e._TypeItem = item;
                e._ubhRandomShot = shot;
            }
            children.Add(enemy);
        }
        // The tail starts at the enemies' height, y 6.
        GameObject tail = Child(wave, "WaveDie", 0, 6);
        tail.AddComponent<AutonomousVehicle2D>().setSpeed(1);
        var die = tail.AddComponent<WaveDie>();
        Set(die, "_Waves", wave);
        Set(die, "_Typer", WaveDie.TYPER_END.BOTTOM);
        children.Add(tail);
        // Four entries: the three enemies, then the tail.
        manager.Child = children.ToArray();
        return wave;
    }

    static GameObject Enemy(GameObject go)
    {
        // Every enemy goes on EnemyLayer, the one layer in the laser's mask.
        Body(go, "Enemy").layer = EnemyLayer;
        go.AddComponent<Animator>();
        return go;
    }

    /// <summary>A mini-boss or, tagged Boss, a BossMulti patrolling a three-point path.</summary>
    GameObject BossWave(string name)
    {
        GameObject wave = Child(Prefabs, name, 0, 0);
        var manager = wave.AddComponent<WaveManager>();
        GameObject path = Child(wave, "Path", 0, 0);
        var definition = path.AddComponent<PathDefinition>();
        // The path runs left to right through (-2, 3), (0, 4) and (2, 3), relative to the wave.
        definition._point = new[] { Child(path, "P0", -2, 3).transform, Child(path, "P1", 0, 4).transform, Child(path, "P2", 2, 3).transform };
        // Contains is case-sensitive, so a name with Mini but not mini gives a BossMulti.
        bool mini = name.Contains("mini");
        GameObject boss = Enemy(Child(wave, "Boss", 0, 3));
        // A 3 by 2 hit box instead of the one-unit default.
        boss.GetComponent<Collider2D>().size = new Vector2(3, 2);
        var control = boss.AddComponent<UbhShotCtrl>();
        boss.AddComponent<ShootManager>()._ubhShotCtrl = control;
        // BossMulti derives from Boss_Mini, so either fits in body and gets the same setup below.
        Boss_Mini body = mini ? boss.AddComponent<Boss_Mini>() : boss.AddComponent<BossMulti>();
        body._Path = definition;
        body._RootBoss = wave;
        body._TypeItem = BaseEnemy.ITEM.COINT;
        body._ubhCircleShot = boss.AddComponent<UbhCircleShot>();
        body._ubhLinearShot = new[] { boss.AddComponent<UbhLinearShot>() };
        if (mini)
            manager._BossMini = body;
        else
        {
            boss.tag = "Boss";
            // This cast holds because in this branch body was made as a BossMulti.
            manager._BossMulti = (BossMulti)body;
        }
        // A boss wave's Child holds only the boss; it has no WaveDie tail.
        manager.Child = new[] { boss };
        return wave;
    }

    ChildPlan Helper(GameObject ship, string name, float x)
    {
        GameObject helper = Body(Child(ship, name, x, 0), "Untagged");
        helper.AddComponent<UbhShotCtrl>();
        var plan = helper.AddComponent<ChildPlan>();
        plan._Animator = helper.AddComponent<Animator>();
        // Reads the Player field, so Create must have set it first.
        plan._Player = Player;
        plan._ubhNwayShot = helper.AddComponent<UbhNwayShot>();
        return plan;
    }

    GameObject LaserBeam(GameObject ship)
    {
        // Half a unit above the ship's centre.
        GameObject laser = Body(Child(ship, "Laser", 0, 0.5f), "Laser");
        laser.AddComponent<DamageLaser>();
        Laser = laser.AddComponent<LaserNewScript>();
        Laser._start = Child(laser, "Start", 0, 0);
        Laser._midle = Child(laser, "Middle", 0, 0);
        // The end piece starts half a unit above the start piece.
        Laser._end = Child(laser, "End", 0, 0.5f);
        foreach (GameObject part in new[] { Laser._start, Laser._midle, Laser._end })
            part.AddComponent<SpriteRenderer>();
        // 1 << 8 = 256.
        Laser.layerm = 1 << EnemyLayer;
        foreach (string sprites in new[] { "_SpStart", "_SpMidle", "_SpEnd" })
            Set(Laser, sprites, Blank<Sprite>(3));
        return laser;
    }
}
