/*
 * Physics target that both sides push. Hit plays a ping, applies the force along the jar's own
 * right axis and records the hit through StoreManager by insect name.
 */
using UnityEngine;

public class HoneyJar : MonoBehaviour
{
    public GameManager gm;
    public Rigidbody2D rb;

    private void Start()
    {
        rb = this.GetComponent<Rigidbody2D>();
        gm.StartingHoneyJarPosition = this.transform.position;
        gm.StartingHoneyJarRotation = this.transform.rotation;
    }

    private void Update()
    {
    }

    public void Hit(bool isLeftSideHit, float force, string insect)
    {
        gm.am.PlayClip("Glass Ping");

        // Right-side hits are negated so a fly pushes left. Because transform.right turns with the
        // jar, the push follows its tilt.
        if (!isLeftSideHit)
            force = force * -1f;

        rb.AddForce(transform.right * force);

        switch (insect)
        {
            case "Bee":
                gm.sm.addPlayerHit();
                break;

            case "Fly":
                gm.sm.addEnemyHit();
                break;

            default:
                Debug.Log("Unknown insect!");
                break;
        }
    }
}
