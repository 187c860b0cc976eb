/*
 * Drives one player-side insect that waits left of the honey jar, darts to the jar's left edge to
 * push it right, then flies back. While the bee is idle, FixedUpdate pins it to a slot set by the
 * jar's x and VectorOffset. The attack coroutine suspends that pinning and moves the bee from
 * PlayerManager's freeBees to usedBees. It hits the jar once on arrival and returns the bee to
 * freeBees at the end. A separate guarded coroutine floats the upgrade badge.
 */
using System.Collections;
using UnityEngine;

public class Bee : MonoBehaviour
{
    private PlayerManager pm;
    private HoneyJar hj;
    public float Force;
    public float ForceMultiplier;

    public Vector2 VectorOffset;
    private IEnumerator MyCoRoutine;
    private IEnumerator MyCoRoutine2;
    public GameObject RippleSprite;
    public GameObject UpgradeSprite;
    private bool animating = false;
    public float speed = 1.0f;
    private bool upgradeAnimating = false;

    private void Awake()
    {
        hj = FindObjectOfType<HoneyJar>().GetComponent<HoneyJar>();
        pm = FindObjectOfType<PlayerManager>().GetComponent<PlayerManager>();
    }

    private void Start()
    {
        RippleSprite.GetComponent<SpriteRenderer>().color = Color.clear;
        UpgradeSprite.GetComponent<SpriteRenderer>().color = Color.clear;
    }

    public void DoUpgradeAnimation()
    {
        Vector2 endPosition = new Vector2(UpgradeSprite.transform.position.x, UpgradeSprite.transform.position.y + 0.2f);
        MyCoRoutine = UpgradeAnimation(UpgradeSprite.transform.position, endPosition, 0.5f);
        StartCoroutine(MyCoRoutine);
    }

    /// <summary>
    /// Each leg lasts 1 - speed/8 seconds, so speed 1 gives 0.875 s out and 0.875 s back, with a
    /// 0.075 s pause between. The target is the jar's left edge at the bee's current height.
    /// </summary>
    public void DoAttack()
    {
        //attack speed
        float attackTimer = 1f * (1f - (1f * speed) / 8f);

        //move to honey pot, then back
        Vector2 endHoneyPosition = new Vector2(hj.transform.position.x - hj.GetComponent<SpriteRenderer>().bounds.size.x / 2, this.transform.position.y);

        //ripple and then back down to start
        MyCoRoutine = AttackMovement(this.transform.position, endHoneyPosition, attackTimer);
        StartCoroutine(MyCoRoutine);
    }

    private void FixedUpdate()
    {
        // Skipped during an attack so the coroutine's Lerp is not overwritten on every physics
        // step.
        if (!animating)
            UpdatePosition();
    }

    private void UpdatePosition()
    {
        Vector2 position = new Vector2();
        position.x = hj.transform.position.x - 3f + VectorOffset.x;
        // Height comes from VectorOffset alone, so it is absolute while x follows the jar three
        // units to its left.
        position.y = VectorOffset.y;

        this.transform.position = position;
    }

    private IEnumerator AttackMovement(Vector2 startPosition, Vector2 endPosition, float time)
    {
        pm.usedBees.Add(this);
        pm.freeBees.Remove(this);
        animating = true;
        float elapsed = 0f;

        while (elapsed < time)
        {
            this.transform.position = Vector2.Lerp(startPosition, endPosition, elapsed / time);
            elapsed += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }

        elapsed = 0f;
        RippleSprite.GetComponent<SpriteRenderer>().color = Color.red;
        // Force is applied once, at arrival, as Force times ForceMultiplier. The true flag marks a
        // left-side hit, so the jar is pushed along its positive right axis.
        hj.Hit(true, Force*ForceMultiplier, "Bee");

        while (elapsed < 0.075f)
        {
            elapsed += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }

        RippleSprite.GetComponent<SpriteRenderer>().color = Color.clear;

        elapsed = 0f;
        while (elapsed < time)
        {
            this.transform.position = Vector2.Lerp(endPosition, startPosition, elapsed / time);
            elapsed += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }

        // The last Lerp step stops short of startPosition. Once animating clears, UpdatePosition
        // snaps the bee back to its exact slot.
        animating = false;
        pm.usedBees.Remove(this);
        pm.freeBees.Add(this);
        yield break;
    }

    private IEnumerator UpgradeAnimation(Vector2 startPosition, Vector2 endPosition, float time)
    {
        // A call made while the badge is still rising ends at once, so several upgrades in a row
        // show a single animation.
        if (!upgradeAnimating)
        {
            upgradeAnimating = true;
            float elapsed = 0f;
            UpgradeSprite.GetComponent<SpriteRenderer>().color = Color.white;

            while (elapsed < time)
            {
                UpgradeSprite.transform.position = Vector2.Lerp(startPosition, endPosition, elapsed / time);
                elapsed += Time.deltaTime;
                yield return new WaitForEndOfFrame();
            }

            UpgradeSprite.GetComponent<SpriteRenderer>().color = Color.clear;
            UpgradeSprite.transform.position = startPosition;
            upgradeAnimating = false;
        }

        yield break;
    }
}
