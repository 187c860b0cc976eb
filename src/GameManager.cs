/*
 * Holds references to the managers and the shared game state, and runs the round cycle.
 * StopGameplay parks the jar above its start with gravity off and x frozen. StartGameplay releases
 * the jar, spends the enemy's banked upgrades and rearms the goal lines. A goal collision calls
 * ProcessWinCondition, which either advances the level or ends the game. Advancing the level stops
 * play, shows the panel, banks enemy upgrades and speeds up enemy attacks.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameManager : MonoBehaviour
{
    //manager scripts
    public HoneyJar hj;
    public StoreManager sm;
    public EnemyManager em;
    public PlayerManager pm;
    public AudioManager am;
    public UIManager um;
    public HoneyWave hw;
    public Spawner psa;//playerSpawnArray
    public Spawner esa;//enemySpawnArray

    public Vector3 StartingHoneyJarPosition;
    public Quaternion StartingHoneyJarRotation;

    public List<GoalLine> Goals;
    public List<Fly> Flies;
    public List<Bee> Bees;
    public List<Clicker> BeeClickers;

    public int BeeHits = 0;
    public int FlyHits = 0;
    public bool isLeftSideWinner = false;
    public bool gamePlaying = true;
    public bool showSprites = true;
    public int currentLevel = 1;
    public bool lostGame = false;

    private void Start()
    {
        esa.spawnPrefab();
        psa.spawnPrefab();

        // This needs the spawner to have added a bee to Bees. The first bee starts with a 1.6
        // multiplier.
        Bees[0].ForceMultiplier = 1.6f;

        um.setCurrentEnemyHitText(0);
        um.setCurrentMoneyText(0);
        um.setCurrentPlayerHitText(0);
        um.setLevelText();
        um.panel.SetActive(false);

        // The game opens stopped, with the jar parked, until StartGameplay is called.
        StopGameplay();

        um.credits.SetActive(false);
    }

    public void ProcessWinCondition()
    {
        if (isLeftSideWinner)
        {
            AdvanceLevel();
        }
        else
            DoLoseCondition();
    }

    private void AdvanceLevel()
    {
        StopGameplay();

        currentLevel++;
        um.setLevelText();
        um.panel.SetActive(true);
        hw.DoWaveAnimation();

        sm.FlushHits();
        sm.setActiveButtons();

        // currentLevel is raised first, so the first advance, to level 2, banks 1 upgrade. Levels
        // 5-9 bank 2, levels 10-24 bank 3, levels 25-49 bank 4, and level 50 onward banks 5.
        if (currentLevel >= 0 && currentLevel < 5)
            em.AddUpgrade(1);

        if (currentLevel >= 5 && currentLevel < 10)
            em.AddUpgrade(2);

        if (currentLevel >= 10 && currentLevel < 25)
            em.AddUpgrade(3);

        if (currentLevel >= 25 && currentLevel < 50)
            em.AddUpgrade(4);

        if (currentLevel >= 50)
            em.AddUpgrade(5);

        // The factor compounds: after five advances the random attack gap is about 2.01 times
        // shorter.
        em.actionMultiplier *= 1.15f;
    }

    private void DoLoseCondition()
    {
        Debug.Log("Lose");
        gamePlaying = false;
        showSprites = false;
        lostGame = true;
        um.toggleCredits(false);
    }

    public void StartGameplay()
    {
        gamePlaying = true;

        hj.rb.gravityScale = 1f;
        hj.rb.constraints = RigidbodyConstraints2D.None;

        em.spendUpgrades();

        // Rearms goals and the winner so the next jar collision can end the round again.
        isLeftSideWinner = false;
        foreach (GoalLine goal in Goals)
        {
            goal.collidedWithHoneyJar = false;
            goal.advancingLevel = false;
        }
    }

    public void StopGameplay()
    {
        gamePlaying = false;

        hj.rb.gravityScale = 0f;
        hj.rb.velocity = Vector2.zero;
        hj.rb.angularVelocity = 0f;

        Vector3 position = new Vector3(StartingHoneyJarPosition.x, StartingHoneyJarPosition.y + 1f, StartingHoneyJarPosition.z);
        // The jar is reset one unit above its recorded start and tilted 6 degrees about z. Zeroing
        // its velocities keeps the last round's motion from carrying over.
        Quaternion initial = Quaternion.Euler(new Vector3(0f, 0f, 6f));

        hj.transform.position = position;
        hj.transform.rotation = initial;

        hj.rb.constraints = RigidbodyConstraints2D.FreezePositionX;
    }
}
