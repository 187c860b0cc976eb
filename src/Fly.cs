/*
 * Drives one enemy insect that mirrors the player bee on the right of the honey jar. It idles
 * three units right of the jar, darts to the jar's right edge to push it left, then flies back.
 * During an attack it sits in EnemyManager's usedFlies instead of freeFlies, so it cannot be
 * picked again until the return leg ends. EnemyManager raises Force, ForceMultiplier or speed and
 * calls DoUpgradeAnimation to show a rising badge.
 */
using System.Collections;
using UnityEngine;

public class Fly : MonoBehaviour
{
    private EnemyManager em;
    private HoneyJar hj;
    public float Force;
    public float ForceMultiplier;

    public Vector2 VectorOffset;
    private IEnumerator MyCoRoutine;
    private IEnumerator MyCoRoutine2;
    public GameObject RippleSprite;
    public GameObject UpgradeSprite;
    private bool animating = false;
    private bool upgradeAnimating = false;
    public float speed = 1.0f;

    private void Awake()
    {
        hj = FindObjectOfType<HoneyJar>().GetComponent<HoneyJar>();
        em = FindObjectOfType<EnemyManager>().GetComponent<EnemyManager>();
    }

    private void Start()
    {
        RippleSprite.GetComponent<SpriteRenderer>().color = Color.clear;
        UpgradeSprite.GetComponent<SpriteRenderer>().color = Color.clear;
    }

    /// <summary>
    /// Each leg lasts 1 - speed/8 seconds. Speed 1 gives 0.875 s each way, and the largest speed
    /// EnemyManager allows, about 6.98, gives roughly 0.13 s.
    /// </summary>
    public void DoAttack()
    {
        //attack speed
        float attackTimer = 1f * (1f - (1f * speed)/8f);

        //move to honey pot, then back
        Vector2 endHoneyPosition = new Vector2(hj.transform.position.x + hj.GetComponent<SpriteRenderer>().bounds.size.x / 2, this.transform.position.y);

        //ripple and then back down to start
        MyCoRoutine = AttackMovement(this.transform.position, endHoneyPosition, attackTimer);
        StartCoroutine(MyCoRoutine);
    }

    private void FixedUpdate()
    {
        // Skipped during an attack so the slot position does not fight the coroutine's movement.
        if (!animating)
            UpdatePosition();
    }

    private void UpdatePosition()
    {
        Vector2 position = new Vector2();
        position.x = hj.transform.position.x + 3f + VectorOffset.x;
        // Height is taken straight from VectorOffset, while x tracks the jar.
        position.y = VectorOffset.y;

        this.transform.position = position;
    }

    public void DoUpgradeAnimation()
    {
        Vector2 endPosition = new Vector2(UpgradeSprite.transform.position.x, UpgradeSprite.transform.position.y + 0.2f);
        MyCoRoutine = UpgradeAnimation(UpgradeSprite.transform.position, endPosition, 0.5f);
        StartCoroutine(MyCoRoutine);
    }

    private IEnumerator AttackMovement(Vector2 startPosition, Vector2 endPosition, float time)
    {
        em.usedFlies.Add(this);
        em.freeFlies.Remove(this);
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
        // The false flag marks a right-side hit, which HoneyJar negates so the jar moves against
        // its right axis. The hit lands once, at the end of the approach.
        hj.Hit(false, Force*ForceMultiplier, "Fly");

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

        // Clearing animating hands control back to UpdatePosition, which snaps the fly to its slot
        // after the last Lerp step stops short.
        animating = false;
        em.usedFlies.Remove(this);
        em.freeFlies.Add(this);
        yield break;
    }

    private IEnumerator UpgradeAnimation(Vector2 startPosition, Vector2 endPosition, float time)
    {
        // Calls that arrive while the badge is still moving exit at once, so a fly upgraded twice
        // in one spending loop animates only once.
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
