/*
 * Makes a random bee from the free pool attack when a hit is requested during gameplay; an empty
 * pool does nothing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PlayerManager : MonoBehaviour
{
    public GameManager gm;
    public List<Bee> freeBees, usedBees;

    public void ProcessHit() {
        if(gm.gamePlaying) {
            if(freeBees.Count > 0) {
                int index = UnityEngine.Random.Range(0, freeBees.Count);
                freeBees[index].DoAttack();
            }
        }
    }
}
