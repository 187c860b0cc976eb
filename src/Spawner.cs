/*
 * Instantiates bee, clicker or fly prefabs from Resources at random spots around the offset and
 * registers bees and flies in the game's lists and free pools. The type string chooses between
 * player and enemy spawning. FindPoint samples a circle and rejects points where a very short
 * downward raycast hits a collider.
 */
using System;
using UnityEngine;

public class Spawner : MonoBehaviour
{
    public GameManager gm;
    public Vector2 offset;
    public string type = "player";
    // Start is called before the first frame update
    void Start()
    {
        // Spawn intial
        for(int i = 0; i < 0; i++) {
            spawnPrefab();
        }
    }


    public void spawnPrefab(bool clicker = false) {
        Vector2 vect;
        if(clicker)
            vect = FindPoint(true);
        else
            vect = FindPoint();
        
        if(type == "player")
        {   
            if(!clicker) {
                GameObject go = Instantiate(Resources.Load("Bee"), vect, Quaternion.identity) as GameObject;
                Bee bee = go.GetComponent<Bee>();
                // Each existing bee lowers a new bee's force by 3 percent of its prefab value,
                // with a floor of 50; with 10 bees the factor is (100 - 30) / 100 = 0.7.
                bee.Force *= (100f - gm.Bees.Count * 3)/100f;
                if(bee.Force < 50)
                    bee.Force = 50;
                
                bee.VectorOffset = vect;
                gm.Bees.Add(bee);
                gm.pm.freeBees.Add(bee);
            }
            else {
                GameObject go = Instantiate(Resources.Load("Clicker"), vect, Quaternion.identity) as GameObject;
                // The clicker is moved 3.2 units left of the sampled point.
                go.transform.position = new Vector2(vect.x - 3.2f, vect.y);
            }
        }
        else if(type == "enemy")
        {
            GameObject go = Instantiate(Resources.Load("Fly"), vect, Quaternion.identity) as GameObject;
            Fly fly = go.GetComponent<Fly>();
            fly.VectorOffset = vect;
            gm.Flies.Add(fly);
            gm.em.freeFlies.Add(fly);
        }
    }

    Vector2 FindPoint(bool small = false) {
        Vector2 point;
        point = new Vector2();
        int safe = 0;

        // A zero x means no point has been accepted yet.
        while(point.x == 0) {
            Vector2 rand;
            if(small)
                rand = UnityEngine.Random.insideUnitCircle * 1.5f;
            else
                rand = UnityEngine.Random.insideUnitCircle * 2.5f;
            rand.x += offset.x;
            rand.y += offset.y;
            
            // A 0.01-long ray works as an overlap test, so a sample is kept only where no collider
            // lies.
            if(Physics2D.Raycast(rand, -Vector2.up, 0.01f).collider == null) {
                point = rand;
            }
            safe += 1;
            // After 101 tries the loop stops, and a point that was never accepted is returned as
            // (0, 0).
            if(safe > 100) {
                break;
            }
        }
        return point;
    }
}
