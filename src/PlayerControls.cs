/*
 * Reads keyboard and mouse input each frame and routes it to the game's managers. Escape quits at
 * any time, and after a loss Space quits too. Otherwise, Space or a left click either closes the
 * credits or passes the splash screen and sends a bee attack. With Cheat set, letter keys push
 * forced hits into the honey jar or add bonus player hits.
 */
using UnityEngine.UI;
using UnityEngine;

public class PlayerControls : MonoBehaviour
{
    public GameManager gm;
    public PlayerManager pm;
    public EnemyManager em;
    public HoneyJar hj;
    public float forceMultiplier;
    public SplashScript ss;
    public bool Cheat = false;
    /// <summary>
    /// Mirrors whether the credits are shown and is set only from UIManager.toggleCredits' return
    /// value.
    /// </summary>
    private bool creditsActive = false;
    
    // Update is called once per frame
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
        if (gm.lostGame) {
            if(Input.GetKeyDown(KeyCode.Space)) {
                Application.Quit();
            }
        }
        else {
            if (Input.GetKeyDown(KeyCode.Space) || Input.GetMouseButtonDown(0))
            {
                if(creditsActive) {
                    toggleCredits();
                }
                else {
                    // PassBeginScreen acts only once, so later presses just reach ProcessHit,
                    // which ignores them while gameplay is off.
                    ss.PassBeginScreen();
                    pm.ProcessHit();
                }
            }
            if(Cheat) {
                // Q and R use the full multiplier and W and E use a fifth of it; with
                // forceMultiplier 5, W and E hit with 100.
                if(Input.GetKeyDown(KeyCode.Q))
                    hj.Hit(true, 100*forceMultiplier, "Bee");
                else if(Input.GetKeyDown(KeyCode.W))
                    hj.Hit(true,100 * (forceMultiplier/5), "Bee");
                else if(Input.GetKeyDown(KeyCode.E))
                    hj.Hit(false, 100 * (forceMultiplier/5), "Fly");
                else if(Input.GetKeyDown(KeyCode.R))
                    hj.Hit(false,100 * forceMultiplier, "Fly");
                else if(Input.GetKeyDown(KeyCode.M)) {
                    gm.sm.addPlayerHit(true);
                }
            }
        }

    }

    public void toggleCredits() {
        creditsActive = gm.um.toggleCredits(creditsActive);
    }
}
