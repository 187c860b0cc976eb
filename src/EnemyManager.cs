/*
 * Runs the enemy side. During play it has a random idle fly attack at random intervals. Between
 * levels it turns banked upgrade points into random fly improvements, new flies or bee removals.
 * Flies move themselves between freeFlies and usedFlies while attacking, so ProcessHit picks only
 * from idle ones. GameManager banks points through AddUpgrade and spends them through
 * spendUpgrades when play restarts.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemyManager : MonoBehaviour
{
    public GameManager gm;
    public List<Fly> freeFlies;
    public List<Fly> usedFlies;

    public float actionMultiplier = 1.0f;
    private float nextActionTime = 0.0f;
    private float elapsedTime = 0;
    private int availableUpgrades = 0;

    private void Start()
    {
        nextActionTime = GenerateNextActionTime();
    }

    /// <summary>
    /// Schedules the next attack up to 20 seconds after now, divided by actionMultiplier. At
    /// multiplier 1.15 the longest gap is about 17.4 seconds. The method also writes nextActionTime
    /// itself.
    /// </summary>
    private float GenerateNextActionTime()
    {
        nextActionTime = elapsedTime + (Random.Range(0f, 20f) / actionMultiplier);
        return nextActionTime;
    }

    private void FixedUpdate()
    {
        if (gm.gamePlaying)
        {
            elapsedTime += Time.deltaTime;
            // Time advances only while gamePlaying is true, so pauses between levels do not bring
            // the next attack closer.
            if (elapsedTime >= nextActionTime)
            {
                GenerateNextActionTime();
                ProcessHit();
            }
        }
    }

    public void ProcessHit()
    {
        if (freeFlies.Count > 0)
        {
            int index = Random.Range(0, freeFlies.Count);
            freeFlies[index].DoAttack();
        }
    }

    public void AddUpgrade(int amt = 1)
    {
        availableUpgrades += amt;
    }

    public void spendUpgrades()
    {
        Debug.Log("Upgrades Available: " + availableUpgrades);
        while (availableUpgrades > 0)
        {
            availableUpgrades--;
            Debug.Log("Upgrading Enemy");
            // Range upper bound is exclusive, so 5 draws all categories 0-4.
            int category = UnityEngine.Random.Range(0, 5);
            int randomIndex = 0;
            Debug.Log(category);
            switch (category)
            {
                case 0: //add a fly
                    gm.esa.spawnPrefab();
                    break;

                case 1: //upgrade existing fly attack force
                    foreach (Fly fly in gm.Flies)
                    {
                        fly.Force *= 1.05f;
                        fly.DoUpgradeAnimation();
                    }
                    break;

                case 2: //upgrade force modifier for existing fly
                    randomIndex = UnityEngine.Random.Range(0, gm.Flies.Count);
                    gm.Flies[randomIndex].ForceMultiplier *= 1.2f;
                    gm.Flies[randomIndex].DoUpgradeAnimation();
                    break;

                case 3: //upgrade attack speed of existing fly
                    randomIndex = UnityEngine.Random.Range(0, gm.Flies.Count);
                    // The cap keeps the fly's leg time positive. The largest reachable speed is 6
                    // × 1.163 ≈ 6.98, which gives 1 - 6.98/8 ≈ 0.13 seconds.
                    if (gm.Flies[randomIndex].speed <= 6.0f)
                    {
                        gm.Flies[randomIndex].speed *= 1.163f;
                        gm.Flies[randomIndex].DoUpgradeAnimation();
                    }
                    break;

                //Bee perks
                case 4: //decrease bees by 1
                    // This perk never takes the bee count below five.
                    if (gm.Bees.Count > 5)
                    {
                        Debug.Log("Remove Bee");
                        removeBee();
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Picks a random bee, drops it from GameManager's list and from whichever PlayerManager pool
    /// holds it, then destroys its object.
    /// </summary>
    private void removeBee()
    {
        Debug.Log("Removing Bee");
        int selectedIndex = UnityEngine.Random.Range(0, gm.Bees.Count);
        Bee beeToRemove = gm.Bees[selectedIndex];
        gm.Bees.Remove(beeToRemove);
        if(gm.pm.freeBees.Contains(beeToRemove))
            gm.pm.freeBees.Remove(beeToRemove);
        if (gm.pm.usedBees.Contains(beeToRemove))
            gm.pm.usedBees.Remove(beeToRemove);
        Destroy(beeToRemove.gameObject);
    }
}
