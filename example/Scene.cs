/*
 * Builds in code the table, the jar, two goal lines, the managers with their UI and spawners, and
 * the Bee, Fly and Clicker prefabs, then links them with the references the Inspector would set.
 * Press and Status work on the GameManager that Build returns. Press turns terminal characters
 * into input, button clicks or the gizmo pass, and Status reads a line back from the UI texts and
 * the GameManager's lists. Build clears the engine first, so each call replaces any scene built
 * before.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds in code the scene and prefabs that Unity's editor would hold, with the fields and button wiring
/// that the Inspector sets, and turns the terminal's keys into what Unity would see.
/// </summary>
public static class Scene
{
    public static GameManager Build(bool cheat = false)
    {
        // Without this, objects, prefabs and pressed keys from an earlier Build would stay in the
        // engine's lists and keep running.
        Engine.Clear();
        // Prefabs and clips go into Resources before any scene object exists, so an Awake that
        // AddComponent runs below can already load them.
        BuildPrefabs();

        var table = new GameObject("Table");
        // The table's 12×1 box centred at y -0.5 spans x -6 to 6 with its top at y 0. The jar's
        // default 1×1 box centred at y 0.5 has its bottom at y 0, so the jar rests on the table.
        table.transform.position = new Vector3(0, -0.5f, 0);
        table.AddComponent<BoxCollider2D>().size = new Vector2(12, 1);
        table.AddComponent<Inspector>();

        var jar = new GameObject("HoneyJar");
        jar.transform.position = new Vector3(0, 0.5f, 0);
        jar.AddComponent<SpriteRenderer>();
        jar.AddComponent<BoxCollider2D>();
        jar.AddComponent<Rigidbody2D>();
        var hj = jar.AddComponent<HoneyJar>();

        // Edge points are offsets from the line's position, which stays at the origin. The right
        // goal is a vertical line at x 7, one unit past the table's right edge, and TableReset is
        // a horizontal line at y -4 under the whole table.
        var rightGoal = Goal("RightGoalLine", new Vector2(7, -5), new Vector2(7, 3));
        var tableReset = Goal("TableReset", new Vector2(-20, -4), new Vector2(20, -4));

        // All managers share this one object, which is why gm.GetComponent finds the SplashScript
        // in Status and the AudioSource in the tests.
        var managers = new GameObject("GameManager");
        var gm = managers.AddComponent<GameManager>();
        var sm = managers.AddComponent<StoreManager>();
        var em = managers.AddComponent<EnemyManager>();
        var pm = managers.AddComponent<PlayerManager>();
        var am = managers.AddComponent<AudioManager>();
        managers.AddComponent<AudioSource>();
        var um = managers.AddComponent<UIManager>();
        var pc = managers.AddComponent<PlayerControls>();
        var ss = managers.AddComponent<SplashScript>();
        var hw = new GameObject("HoneyWave").AddComponent<HoneyWave>();
        var psa = Spawner("player", new Vector2(-1, 2));
        var esa = Spawner("enemy", new Vector2(1, 2));

        um.currentPlayerHitText = new GameObject("PlayerHits").AddComponent<Text>();
        um.currentEnemyHitText = new GameObject("EnemyHits").AddComponent<Text>();
        um.currentMoneyText = new GameObject("Money").AddComponent<Text>();
        um.currentLevelText = new GameObject("Level").AddComponent<Text>();
        ss.SpaceToBegin = new GameObject("SpaceToBegin");
        um.credits = new GameObject("Credits");
        um.panel = new GameObject("Panel");
        // The array's order is the button index: button i calls clicks[i], so key '0' adds a bee,
        // '6' closes the store and '7' creates a clicker.
        Action[] clicks = { sm.AddBeeUpgrade, sm.BasePowerUpgrade, sm.PowerMultiplierUpgrade, sm.BeeSpeedUpgrade,
                            sm.RemoveFlyUpgrade, pc.toggleCredits, um.closeStore, sm.CreateClicker };
        foreach (var click in clicks)
        {
            // Count is read before Add, so the buttons are named Button0 to Button7 under the
            // panel.
            var button = Child<Button>(um.panel, "Button" + um.buttons.Count);
            button.onClick.AddListener(click);
            um.buttons.Add(button);
        }

        (gm.hj, gm.sm, gm.em, gm.pm, gm.am, gm.um, gm.hw, gm.psa, gm.esa) = (hj, sm, em, pm, am, um, hw, psa, esa);
        gm.Goals.Add(rightGoal);
        gm.Goals.Add(tableReset);
        hj.gm = sm.gm = em.gm = pm.gm = um.gm = ss.gm = hw.gm = psa.gm = esa.gm = rightGoal.gm = tableReset.gm = gm;
        (pc.gm, pc.pm, pc.em, pc.hj, pc.ss, pc.forceMultiplier, pc.Cheat) = (gm, pm, em, hj, ss, 1, cheat);
        return gm;
    }

    /// <summary>
    /// A key from the terminal: Enter is a left click, 0-7 click that store button while the store is
    /// shown and the button is interactable, G runs the editor's gizmo pass; other keys go to Input.
    /// </summary>
    public static void Press(GameManager gm, char key)
    {
        // The KeyCode values here are lowercase ASCII codes (E is 101, G is 103), so 'G' and 'g'
        // both become KeyCode.G. Enter is matched on the raw character instead.
        var code = (KeyCode)char.ToLowerInvariant(key);
        if (key == '\r' || key == '\n')
            Input.Press(KeyCode.Mouse0);
        else if (key >= '0' && key <= '7')
        {
            // Digits 0 to 7 index the eight buttons that Build creates, so this index stays inside
            // the list.
            var button = gm.um.buttons[key - '0'];
            // A hidden store or a disabled button swallows the key, as a click on it would do
            // nothing.
            if (gm.um.panel.activeSelf && button.interactable)
                button.onClick.Invoke();
        }
        else if (code == KeyCode.G)
            Engine.DrawGizmos();
        else if (Enum.IsDefined(code))
            Input.Press(code);
    }

    /// <summary>The screen's stand-in: one line read from the scene's objects.</summary>
    public static string Status(GameManager gm)
    {
        var um = gm.um;
        // The jar's position is cast to Vector2 so it prints with two coordinates, for example
        // "(0.00, 0.50)".
        string line = $"{um.currentLevelText.text} | {um.currentPlayerHitText.text} | {um.currentEnemyHitText.text} | {um.currentMoneyText.text}"
            + $" | jar {(Vector2)gm.hj.transform.position} | bees {gm.Bees.Count} ({gm.pm.freeBees.Count} free) | flies {gm.Flies.Count}"
            + $" | clickers {string.Join(" ", gm.BeeClickers.Select(c => c.lifeCountText.text))}";
        // The SplashScript is found on the managers' object, where Build added it.
        if (gm.GetComponent<SplashScript>().SpaceToBegin.activeSelf)
            line += " [Space to begin]";
        if (um.panel.activeSelf)
            line += $" [store: {string.Join(" ", Enumerable.Range(0, um.buttons.Count).Where(i => um.buttons[i].interactable))}]";
        if (um.credits.activeSelf)
            line += " [credits]";
        return line;
    }

    private static void BuildPrefabs()
    {
        var bee = Prefab("Bee").AddComponent<Bee>();
        (bee.Force, bee.ForceMultiplier, bee.speed) = (100, 1, 1);
        // Ripple and Upgrade are child objects. When the prefab is instantiated, Clone copies them
        // too and points these fields at the copies.
        bee.RippleSprite = Child<SpriteRenderer>(bee.gameObject, "Ripple").gameObject;
        bee.UpgradeSprite = Child<SpriteRenderer>(bee.gameObject, "Upgrade").gameObject;

        var fly = Prefab("Fly").AddComponent<Fly>();
        (fly.Force, fly.ForceMultiplier, fly.speed) = (100, 1, 1);
        fly.RippleSprite = Child<SpriteRenderer>(fly.gameObject, "Ripple").gameObject;
        fly.UpgradeSprite = Child<SpriteRenderer>(fly.gameObject, "Upgrade").gameObject;

        var clicker = Prefab("Clicker").AddComponent<Clicker>();
        clicker.lifeCountText = Child<TextMesh>(clicker.gameObject, "LifeCount");

        // Each clip is a named placeholder, and AudioSource.Play prints that name, as in "sound:
        // glassPing".
        foreach (var clip in new[] { "glassPing", "swoop", "jarGlassBreak" })
            Resources.Add(clip, new AudioClip { name = clip });
    }

    private static GameObject Prefab(string name)
    {
        var prefab = new GameObject(name);
        // Registering the object first marks it as an asset, so the AddComponent calls that follow
        // skip Awake and the prefab never takes part in frames.
        Resources.Add(name, prefab);
        prefab.AddComponent<SpriteRenderer>();
        return prefab;
    }

    private static T Child<T>(GameObject parent, string name) where T : Component, new()
    {
        var child = new GameObject(name);
        // Setting the parent makes a prefab's child an asset too and lets Clone find it. Positions
        // stay world positions, so the child does not follow its parent.
        child.transform.parent = parent.transform;
        return child.AddComponent<T>();
    }

    private static GoalLine Goal(string name, Vector2 from, Vector2 to)
    {
        var line = new GameObject(name);
        var edge = line.AddComponent<EdgeCollider2D>();
        (edge.points, edge.isTrigger) = (new[] { from, to }, true);
        line.AddComponent<Inspector>();
        return line.AddComponent<GoalLine>();
    }

    private static Spawner Spawner(string type, Vector2 offset)
    {
        // The object is named from the type, for example "playerSpawner".
        var spawner = new GameObject(type + "Spawner").AddComponent<Spawner>();
        (spawner.type, spawner.offset) = (type, offset);
        return spawner;
    }
}
