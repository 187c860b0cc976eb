/*
 * Each test builds a fresh scene through Start, with the cheat keys when asked. It drives the
 * scene with key presses and frame counts, then checks the UI texts, the jar's position and
 * velocity, the GameManager's lists and the printed output. A frame is 0.02 s, so 50 frames are
 * one game second, and timeouts read as seconds: 1000 frames are the 20 seconds allowed for a fly
 * attack. The store tests win a round first and wait 101 frames before pressing the close button.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>One test a job of shared/JOBS.md, in its order.</summary>
public class JobTests : Play
{
    [Fact]
    public void StartScreenOpensPausedAndTheFirstTapStartsPlay()
    {
        Start();
        var splash = gm.GetComponent<SplashScript>().SpaceToBegin;
        Assert.Equal("Level: 1 You: 0 Enemy: 0 $0", Texts);
        // The jar starts raised at y 1.5. After the first tap it falls one unit, and its centre
        // stops at 0.5 on the table top. At g = 9.81 the fall takes about 0.45 s, some 23 frames,
        // well inside 40.
        Assert.Equal((0f, 1.5f), (Jar.x, Jar.y));
        // The jar starts turned 6° about z, so the y of its right vector is sin 6° ≈ 0.1045.
        Assert.Equal(Math.Sin(6 * Math.PI / 180), gm.hj.transform.right.y, 4);
        Assert.True(splash.activeSelf);
        Assert.False(gm.um.panel.activeSelf || gm.um.credits.activeSelf);
        Assert.Equal((1, 1), (gm.Bees.Count, gm.Flies.Count));

        Press(" ");
        Frames(40);
        Assert.False(splash.activeSelf);
        Assert.Equal(0.5f, Jar.y, 2);
    }

    [Fact]
    public void TapSendsAFreeBeeThatPushesTheJarRight()
    {
        Start();
        // The first space starts play and the second sends the one free bee.
        Press("  ");
        Assert.Empty(gm.pm.freeBees);
        Assert.True(Until(() => gm.um.currentPlayerHitText.text == "You: 1", frames: 50));
        Frames(1);
        // AddForce changes the velocity only at the next physics step, so the velocity is read one
        // frame after the hit shows.
        Assert.True(gm.hj.rb.velocity.x > 1);
        Assert.Contains("sound: glassPing", output.ToString());
        Frames(100);
        Assert.Equal("You: 1", gm.um.currentPlayerHitText.text);
        Assert.Single(gm.pm.freeBees);
    }

    [Fact]
    public void FliesAttackWithin20SecondsAndPushTheJarLeft()
    {
        Start();
        Press(" ");
        Frames(100);
        float before = Jar.x;
        // Up to 1000 frames, the 20 seconds that the test's name allows.
        Assert.True(Until(() => gm.um.currentEnemyHitText.text == "Enemy: 1", frames: 1000));
        Frames(50);
        Assert.True(Jar.x < before);
    }

    [Fact]
    public void JarOffTheRightEdgeWinsTheRoundAndOpensTheStore()
    {
        Start();
        string hits = null;
        Press(" ");
        // hits keeps the player's count from the last frame before the store opened.
        Assert.True(Until(() => { if (!gm.um.panel.activeSelf) hits = gm.um.currentPlayerHitText.text; return gm.um.panel.activeSelf; }, " "));
        // The money equals that count: "You: 7".Substring(5) is "7", giving "$7". Meanwhile the
        // level rises to 2 and both counts reset.
        Assert.Equal($"Level: 2 You: 0 Enemy: 0 ${hits.Substring(5)}", Texts);
        Assert.Contains("sound: jarGlassBreak", output.ToString());
        Assert.Equal((0f, 1.5f), (Jar.x, Jar.y));
        Assert.Equal(RigidbodyConstraints2D.FreezePositionX, gm.hj.rb.constraints);
        Assert.Equal(1.15f, gm.em.actionMultiplier, 4);
        // The close button starts disabled and is enabled within 101 frames, about two seconds.
        Assert.False(gm.um.buttons[6].interactable);
        Frames(101);
        Assert.True(gm.um.buttons[6].interactable);
        // A space while the store is open neither starts play nor closes the store.
        Press(" ");
        Assert.False(gm.gamePlaying);
        Assert.True(gm.um.panel.activeSelf);
    }

    [Fact]
    public void JarOffTheLeftEdgeLosesAndSpaceThenQuits()
    {
        Start(cheat: true);
        Press(" ");
        Assert.True(PushUntil('r', () => gm.lostGame));
        Assert.False(gm.gamePlaying);
        Assert.True(gm.um.credits.activeSelf);
        int free = gm.pm.freeBees.Count;
        Press("\n");
        // After the loss, Enter sends no bee, and the next space quits.
        Assert.Equal(free, gm.pm.freeBees.Count);
        Assert.True(Quits(" "));
    }

    [Fact]
    public void StoreButtonsBuyWhatTheMoneyAffords()
    {
        Start(cheat: true);
        // Each m adds 50 player hits, so nine add 450 and the won round pays at least $450.
        Press(" mmmmmmmmm");
        WinRound();
        int money = Money;
        Assert.True(money >= 450);
        // Button 6 is left out because it waits for its delay, and button 4 is disabled at this
        // point.
        Assert.Equal(new[] { 0, 1, 2, 3, 5, 7 }, Enumerable.Range(0, 8).Where(i => gm.um.buttons[i].interactable && i != 6));

        Press("0");
        Assert.Equal("$" + (money - 50), gm.um.currentMoneyText.text);
        Assert.Equal(2, gm.Bees.Count);
        Assert.Equal(97f, gm.Bees[1].Force, 3);
        // Press ignores the disabled button 4, so the money does not change.
        Press("4");
        Assert.Equal(money - 50, Money);
        // A base-power upgrade costs $100 and raises the first bee's force from 100 to 105.
        Press("1");
        Assert.Equal(money - 150, Money);
        Assert.Equal(105f, gm.Bees[0].Force, 3);
        Assert.Equal(Color.white, gm.Bees[0].UpgradeSprite.GetComponent<SpriteRenderer>().color);
        // The four presses of button 2 take $200 between them, so $350 has gone in all, and button
        // 2 is then disabled.
        Press("2222");
        Assert.Equal(money - 350, Money);
        Assert.False(gm.um.buttons[2].interactable);
    }

    [Fact]
    public void ClosingTheStoreStartsTheNextRoundAndSpendsTheEnemyUpgrades()
    {
        Start();
        WinRound();
        Frames(101);
        // Closing the store starts the next round and spends the enemy's one available upgrade,
        // which is logged once.
        Press("6");
        Assert.False(gm.um.panel.activeSelf);
        Assert.True(gm.gamePlaying);
        Assert.Contains("Upgrades Available: 1", output.ToString());
        Assert.Single(output.ToString().Split('\n'), line => line == "Upgrading Enemy");
        Frames(40);
        Assert.Equal(0.5f, Jar.y, 2);
    }

    [Fact]
    public void AutoClickerSendsABeeEveryThreeSecondsUntilItsLifeRunsOut()
    {
        Start(cheat: true);
        Press(" mmmmmm");
        WinRound();
        Press("7");
        var clicker = UnityEngine.Object.FindObjectOfType<Clicker>();
        Assert.Equal("350", clicker.lifeCountText.text);
        Frames(101);
        Press("6");
        // One use comes within 160 frames (3.2 s), a little over the three-second interval.
        Assert.True(Until(() => clicker.lifeCountText.text == "349", frames: 160));
        Assert.Contains("sound: swoop", output.ToString());
        Assert.Empty(gm.pm.freeBees);

        // Sets the private life field to zero to skip the remaining 349 uses.
        typeof(Clicker).GetField("life", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(clicker, 0);
        Assert.True(Until(() => UnityEngine.Object.FindObjectOfType<Clicker>() == null, frames: 160));
        Assert.Empty(gm.BeeClickers);
    }

    [Fact]
    public void CreditsShowAndTheNextTapOnlyHidesThem()
    {
        Start();
        WinRound();
        Frames(101);
        // Key 5 shows the credits and 6 closes the store, so the credits show while play runs.
        Press("56");
        Assert.True(gm.um.credits.activeSelf && gm.gamePlaying);
        Press(" ");
        Assert.False(gm.um.credits.activeSelf);
        // The tap that hides the credits sends no bee.
        Assert.Single(gm.pm.freeBees);
    }

    [Fact]
    public void DebugKeysPushTheJarAndCountHits()
    {
        Start(cheat: true);
        Press(" ");
        Frames(150);
        // Each debug key gives the jar an x velocity in its own band: q and w push right, strongly
        // and weakly, while e and r push left. Each also counts one hit for its side.
        foreach (var (key, low, high, hitText) in new[] { ("q", 1.8f, 2f, gm.um.currentPlayerHitText), ("w", 0.3f, 0.4f, gm.um.currentPlayerHitText),
                                                         ("e", -0.4f, -0.3f, gm.um.currentEnemyHitText), ("r", -2f, -1.8f, gm.um.currentEnemyHitText) })
        {
            Frames(100);
            string before = hitText.text;
            Press(key);
            // One frame lets the push reach the velocity.
            Frames(1);
            Assert.InRange(gm.hj.rb.velocity.x, low, high);
            Assert.Equal(Hits(before) + 1, Hits(hitText.text));
        }
        string you = gm.um.currentPlayerHitText.text;
        Press("m");
        Assert.Equal(Hits(you) + 50, Hits(gm.um.currentPlayerHitText.text));
    }

    [Fact]
    public void DebugKeysDoNothingWithoutCheat()
    {
        Start();
        Press(" ");
        Frames(150);
        Press("qwm");
        // Without cheat, q, w and m leave the player's count where play alone left it.
        Assert.Equal("You: 1", gm.um.currentPlayerHitText.text);
    }

    [Fact]
    public void EscapeQuits()
    {
        Start();
        // Character 27 is KeyCode.Escape.
        Assert.True(Quits("\u001b"));
    }

    [Fact]
    public void HitsPlayTheirClipWithARandomVolumeAndPitch()
    {
        Start(cheat: true);
        Press("q");
        var source = gm.GetComponent<AudioSource>();
        Assert.Equal("glassPing", source.clip.name);
        Assert.InRange(source.volume, 0.2f, 1f);
        Assert.InRange(source.pitch, 0.85f, 1f);
        Assert.Contains($"sound: glassPing (volume {source.volume:F2}, pitch {source.pitch:F2})", output.ToString());
    }

    [Fact]
    public void GizmoPassOutlinesEdgesInYellowAndBoxesInRed()
    {
        Start();
        Press("g");
        string lines = output.ToString();
        // The goal lines' edges are drawn in yellow at the points that Scene gives them.
        Assert.Contains($"gizmo: {Color.yellow} (7.00, -5.00, 0.00) -> (7.00, 3.00, 0.00)", lines);
        Assert.Contains($"gizmo: {Color.yellow} (-20.00, -4.00, 0.00) -> (20.00, -4.00, 0.00)", lines);
        // This red line is the left side of the table's 12×1 box centred at (0, -0.5).
        Assert.Contains($"gizmo: {Color.red} (-6.00, 0.00, 0.00) -> (-6.00, -1.00, 0.00)", lines);
        // Six lines in all: the two goal edges plus the four sides of the table's box.
        Assert.Equal(6, lines.Split('\n').Count(line => line.StartsWith("gizmo:")));
    }
}
