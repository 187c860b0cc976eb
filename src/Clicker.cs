/*
 * Automates player attacks. After each gap of more than three seconds of play, it lowers its life
 * counter, plays the swoop sound and asks PlayerManager to process a hit. It registers itself in
 * GameManager's BeeClickers on its first frame.
 */
using UnityEngine;

public class Clicker : MonoBehaviour
{
    public GameManager gm;
    public Vector2 vectorOffset;
    public TextMesh lifeCountText;
    private int life = 350;
    private float elapsedTime = 0f;
    private float clickAtTime = 3f;
    private bool enrolled = false;
    private bool animating = false;

    private void Start()
    {
        gm = FindObjectOfType<GameManager>();
        UpdateLifeCounterText();
    }

    private void Update()
    {
        if (!enrolled)
        {
            gm.BeeClickers.Add(this);
            enrolled = true;
        }

        if (gm.gamePlaying)
        {
            if (elapsedTime > clickAtTime)
                DoClick();

            elapsedTime += Time.deltaTime;
        }
    }

    private void UpdateLifeCounterText()
    {
        lifeCountText.text = life.ToString();
    }

    private void DoClick()
    {
        Debug.Log(life);
        if (!animating)
        {
            animating = true;
            // Resetting elapsedTime here starts the next three-second wait. Life starts at 350 and
            // drops by one per click.
            elapsedTime = 0f;
            if (life <= 0)
            {
                Debug.Log("Destroying");
                Destroy(this.gameObject);
                gm.BeeClickers.Remove(this);
            }

            life--;
            UpdateLifeCounterText();

            gm.am.PlayClip("Swoop");
            gm.pm.ProcessHit();
            animating = false;
        }
    }
}
