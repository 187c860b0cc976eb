/*
 * Counts hits during a round, turns player hits into money and sells upgrades paid with that
 * money. The hit counters only change while gameplay runs. FlushHits moves the round counts into
 * the totals and money, then zeroes them and their labels. setActiveButtons enables the store
 * buttons whose conditions hold. Each purchase method checks its own condition again, deducts the
 * price, updates the money label and refreshes the buttons.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class StoreManager : MonoBehaviour
{
    public GameManager gm;
    public int money;

    [SerializeField]
    private int totalPlayerHits = 0;

    [SerializeField]
    private int totalEnemyHits = 0;

    [SerializeField]
    private int currentPlayerHits = 0;

    [SerializeField]
    private int currentEnemyHits = 0;

    public void addPlayerHit(bool cheat = false) {
        if(gm.gamePlaying) {
            // The cheat path adds 50 hits at once.
            if(cheat)
                currentPlayerHits += 50;
            else
                currentPlayerHits += 1;
            gm.um.setCurrentPlayerHitText(currentPlayerHits);
        }
    }

    public void addEnemyHit() {
        if(gm.gamePlaying) {
            currentEnemyHits += 1;
            gm.um.setCurrentEnemyHitText(currentEnemyHits);
        }
    }

    public void FlushHits() {
        totalPlayerHits += currentPlayerHits;
        // Only player hits earn money, one unit per hit; enemy hits only add to their total.
        money += currentPlayerHits;

        totalEnemyHits += currentEnemyHits;
        
        gm.um.setCurrentMoneyText(money);

        resetCurrentHits();
    }

    void resetCurrentHits() {
        currentPlayerHits = 0;
        currentEnemyHits = 0;

        gm.um.setCurrentPlayerHitText(currentPlayerHits);
        gm.um.setCurrentEnemyHitText(currentEnemyHits);
    }

    public void closeStore() {
        gm.StartGameplay();
    }

    public void setActiveButtons() {
        // Every button except index 6 is disabled first, and the checks below then re-enable each
        // one whose condition holds.
        for(int i = 0; i < gm.um.buttons.Count; i++) {
            if(i == 6) { // The close button is left to the honey wave
                continue;
            }
            gm.um.buttons[i].interactable = false;
        }
        // These thresholds and conditions match the checks inside the purchase methods below, such
        // as 50 money and at most 150 bees for button 0.
        if(this.money >= 50 && gm.Bees.Count <= 150)
            gm.um.buttons[0].interactable = true;
        if(this.money >= 100)
            gm.um.buttons[1].interactable = true;
        if(this.money >= 200)
            gm.um.buttons[2].interactable = true;
        if(this.money >= 80)
            gm.um.buttons[3].interactable = true;
        if(this.money >= 250 && gm.Flies.Count > 5)
            gm.um.buttons[4].interactable = true;
        if(this.money >= 300)
            gm.um.buttons[7].interactable = true;
        // Button 5 is enabled no matter how much money there is.
        gm.um.buttons[5].interactable = true;
    }

    public void AddBeeUpgrade() {
        if(this.money >= 50 && gm.Bees.Count <= 150) {
            this.money -= 50;
            gm.psa.spawnPrefab();
            gm.um.setCurrentMoneyText(this.money);
            setActiveButtons();
        }
    }

    public void BasePowerUpgrade() {
        if(this.money >= 100) {
           UnityEngine.Debug.Log("Base Power Upgrade");  
            this.money -= 100;
            foreach (Bee bee in gm.Bees)
            {
                // The raise compounds, so two purchases give 1.05 * 1.05 = 1.1025 times the force.
                bee.Force *= 1.05f;
                bee.DoUpgradeAnimation();
            }
            gm.um.setCurrentMoneyText(this.money);
            setActiveButtons();
        }
    }

    public void PowerMultiplierUpgrade() {
        if(this.money >= 200) {
            this.money -= 200;
            // Random.Range with int bounds excludes the upper bound, so the index falls within the
            // bee list.
            int index = UnityEngine.Random.Range(0, gm.Bees.Count);
            gm.Bees[index].ForceMultiplier *= 1.2f;
            gm.Bees[index].DoUpgradeAnimation();
            gm.um.setCurrentMoneyText(this.money);
            setActiveButtons();
        }
    }

    public void BeeSpeedUpgrade() {
        if(this.money >= 80) {
            this.money -= 80;
            int index = UnityEngine.Random.Range(0, gm.Bees.Count);
            // A bee whose speed is above 6 gets no boost, but the 80 is still spent; a speed of 5
            // becomes 5.815.
            if(gm.Bees[index].speed <= 6) {
                gm.Bees[index].speed *= 1.163f;
                gm.Bees[index].DoUpgradeAnimation();
            }
            gm.um.setCurrentMoneyText(this.money);
            setActiveButtons();
        }
    }

    public void RemoveFlyUpgrade() {
        // Costs 250, and at least five flies always remain.
        if(this.money >= 250 && gm.Flies.Count > 5) {
            this.money -= 250;
            int index = UnityEngine.Random.Range(0, gm.Flies.Count);
            Fly toRemove = gm.Flies[index];
            // The fly leaves the master list and whichever pool holds it before its GameObject is
            // destroyed.
            gm.Flies.Remove(toRemove);
            if(gm.em.freeFlies.Contains(toRemove))
                gm.em.freeFlies.Remove(toRemove);
            if(gm.em.usedFlies.Contains(toRemove))
                gm.em.usedFlies.Remove(toRemove);
            Destroy(toRemove.gameObject);
            gm.um.setCurrentMoneyText(this.money);
            setActiveButtons();
        }

    }

    public void CreateClicker() {
        if(this.money >= 300) {
            this.money -= 300;
            // Passing true makes the spawner place a Clicker prefab instead of a bee.
            gm.psa.spawnPrefab(true);
            gm.um.setCurrentMoneyText(this.money);
            setActiveButtons();
        }
    }
}
