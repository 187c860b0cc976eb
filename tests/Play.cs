using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the example's scene as a player would: keys through Scene.Press, then frames.</summary>
public abstract class Play
{
    protected readonly StringWriter output = new StringWriter();
    protected GameManager gm;

    protected void Start(bool cheat = false)
    {
        Console.SetOut(output);
        gm = Scene.Build(cheat);
        UnityEngine.Random.InitState(7);
        Engine.Step();
    }

    protected void Frames(int count)
    {
        for (int i = 0; i < count; i++)
            Engine.Step();
    }

    /// <summary>Each key, then one frame.</summary>
    protected void Press(string keys)
    {
        foreach (char key in keys)
        {
            Scene.Press(gm, key);
            Engine.Step();
        }
    }

    /// <summary>Whether the keys make the game quit.</summary>
    protected bool Quits(string keys)
    {
        bool quit = false;
        Action onQuit = () => quit = true;
        Application.quitting += onQuit;
        Press(keys);
        Application.quitting -= onQuit;
        return quit;
    }

    /// <summary>Presses the key (none when empty) every frame until done, for at most the given frames.</summary>
    protected bool Until(Func<bool> done, string key = "", int frames = 5000)
    {
        for (int i = 0; i < frames && !done(); i++)
        {
            if (key == "")
                Engine.Step();
            else
                Press(key);
        }
        return done();
    }

    /// <summary>Under --cheat: pushes the jar with the key whenever it has slowed down, until done.</summary>
    protected bool PushUntil(char key, Func<bool> done) =>
        Until(() =>
        {
            if (Math.Abs(gm.hj.rb.velocity.x) < 2)
                Scene.Press(gm, key);
            return done();
        });

    /// <summary>Starts play and sends bees until the store opens.</summary>
    protected void WinRound()
    {
        Press(" ");
        Assert.True(Until(() => gm.um.panel.activeSelf, " "));
    }

    protected static int Hits(string text) => int.Parse(text.Substring(text.IndexOf(' ') + 1));
    protected int Money => int.Parse(gm.um.currentMoneyText.text.TrimStart('$'));
    protected Vector2 Jar => gm.hj.transform.position;
    protected string Texts => $"{gm.um.currentLevelText.text} {gm.um.currentPlayerHitText.text} {gm.um.currentEnemyHitText.text} {gm.um.currentMoneyText.text}";
}
