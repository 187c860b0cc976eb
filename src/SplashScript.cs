/*
 * Hides the start prompt and starts gameplay on the first call to PassBeginScreen; later calls do
 * nothing because passedSplash stays true.
 */
using UnityEngine;

public class SplashScript : MonoBehaviour
{
    public GameObject SpaceToBegin;
    public GameManager gm;
    private bool passedSplash = false;

    public void PassBeginScreen() {
        if(!passedSplash) {
            passedSplash = true;
            // Disable text panel
            SpaceToBegin.SetActive(false);
            
            // Start gameplay
            gm.StartGameplay();
        }
    }
}
