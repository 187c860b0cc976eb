/*
 * Checks game rules by setting fields on the game manager directly (money, level, spawned bees and
 * flies), then calling store and spawner methods or pressing keys. Assertions read store buttons,
 * money, counts, level text or the console output that Play captures.
 */
using System.Linq;
using Xunit;

/// <summary>The rules the jobs rest on: rounds, store prices and gates, the enemy's upgrades.</summary>
public class RuleTests : Play
{
    [Fact]
    public void AfterAWonRoundTheJarOffTheLeftEdgeStillLoses()
    {
        Start(cheat: true);
        WinRound();
        Frames(101);
        Press("6");
        // PushUntil presses r whenever the jar's horizontal speed drops under 2, stopping at a
        // loss or at the store opening; only a loss passes.
        Assert.True(PushUntil('r', () => gm.lostGame || gm.um.panel.activeSelf));
        Assert.True(gm.lostGame);
        Assert.Equal("Level: 2", gm.um.currentLevelText.text);
        Assert.True(gm.um.credits.activeSelf);
    }

    [Theory]
    [InlineData(79, new[] { 0, 5 })]
    [InlineData(199, new[] { 0, 1, 3, 5 })]
    [InlineData(300, new[] { 0, 1, 2, 3, 5, 7 })]
    public void StoreButtonsAreEnabledByPrice(int money, int[] enabled)
    {
        Start();
        gm.sm.money = money;
        gm.sm.setActiveButtons();
        // Button 6 is left out of the check; with 79 money only buttons 0 and 5 are enabled.
        Assert.Equal(enabled, Enumerable.Range(0, 8).Where(i => i != 6 && gm.um.buttons[i].interactable));
        gm.sm.PowerMultiplierUpgrade();
        // The multiplier charges 200 only when affordable: 199 stays 199, while 300 becomes 100.
        Assert.Equal(money >= 200 ? money - 200 : money, gm.sm.money);
    }

    [Fact]
    public void BeesCanBeBoughtUpTo151AndNoWeakerThan50()
    {
        Start();
        while (gm.Bees.Count < 151)
            gm.psa.spawnPrefab();
        Assert.Equal(50f, gm.Bees.Last().Force);
        gm.sm.money = 1000;
        gm.sm.setActiveButtons();
        // At 151 bees the bee button is off, and the purchase leaves money unchanged.
        Assert.False(gm.um.buttons[0].interactable);
        gm.sm.AddBeeUpgrade();
        Assert.Equal(1000, gm.sm.money);
    }

    [Fact]
    public void RemovingAFlyCosts250AndNeedsMoreThanFiveFlies()
    {
        Start();
        gm.sm.money = 300;
        for (int i = 0; i < 4; i++)
            gm.esa.spawnPrefab();
        gm.sm.setActiveButtons();
        // Four spawns leave the button off and the fifth enables it, so the removal takes six
        // flies to five and disables it again.
        Assert.False(gm.um.buttons[4].interactable);
        gm.esa.spawnPrefab();
        gm.sm.setActiveButtons();
        Assert.True(gm.um.buttons[4].interactable);
        gm.sm.RemoveFlyUpgrade();
        Assert.Equal(50, gm.sm.money);
        Assert.Equal(5, gm.Flies.Count);
        Assert.Equal(5, gm.em.freeFlies.Count);
        Assert.False(gm.um.buttons[4].interactable);
    }

    [Theory]
    [InlineData(1, 1)]
    [InlineData(4, 2)]
    [InlineData(9, 3)]
    [InlineData(24, 4)]
    [InlineData(49, 5)]
    public void EnemyUpgradesBankedAtAWinGrowWithTheLevel(int level, int upgrades)
    {
        Start(cheat: true);
        // The level is set before the win; level 9, for example, prints 3 upgrades.
        gm.currentLevel = level;
        WinRound();
        Frames(101);
        Press("6");
        Assert.Contains($"Upgrades Available: {upgrades}", output.ToString());
        Assert.Equal(upgrades, output.ToString().Split('\n').Count(line => line == "Upgrading Enemy"));
    }

    [Fact]
    public void EnemyUpgradesCanRemoveABeeWhenThereAreMoreThanFive()
    {
        Start();
        for (int i = 0; i < 5; i++)
            gm.psa.spawnPrefab();
        gm.em.AddUpgrade(30);
        Press(" ");
        Frames(1);
        Assert.Equal(5, gm.Bees.Count);
        // Free and used lists together must still hold every bee after the enemy's upgrade.
        Assert.Equal(gm.Bees.Count, gm.pm.freeBees.Count + gm.pm.usedBees.Count);
    }
}
