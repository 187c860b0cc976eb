/*
 * Plays a level-transition sweep. The wave slides 90 units left over two seconds, then snaps back
 * to its start, and UI button 6 stays disabled for the whole run.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class HoneyWave : MonoBehaviour
{
    private IEnumerator MyCoRoutine;
    private Button storeCloseButton;
    public GameManager gm;
    public bool runningAnimation = false;

    public void DoWaveAnimation()
    {
        Vector2 endPosition = new Vector2(this.transform.position.x - 90, this.transform.position.y);
        MyCoRoutine = DoMove(this.transform.position, endPosition, 2f);
        StartCoroutine(MyCoRoutine);
    }

    private IEnumerator DoMove(Vector2 startPosition, Vector2 endPosition, float time)
    {
        gm.um.buttons[6].interactable = false;
        runningAnimation = true;
        float elapsed = 0f;
        while (elapsed < time)
        {
            this.transform.position = Vector2.Lerp(startPosition, endPosition, elapsed / time);
            elapsed += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }

        // Snapping back readies the wave for the next level's call. runningAnimation is true only
        // while the sweep is moving.
        this.transform.position = startPosition;

        runningAnimation = false;
        gm.um.buttons[6].interactable = true;
        yield break;
    }
}
