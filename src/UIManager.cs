/*
 * Writes the hit, money and level counters into their text fields and shows or hides the store
 * panel and the credits. toggleCredits flips the credits object and returns its new visibility,
 * which the caller keeps as its state.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIManager : MonoBehaviour
{
    public Text currentPlayerHitText, currentEnemyHitText, currentMoneyText, currentLevelText;
    public GameObject panel;
    public GameManager gm;
    public List<Button> buttons;
    public GameObject credits;

    public void setCurrentPlayerHitText(int amt) {
        // An amount of 7 shows as "You: 7".
        currentPlayerHitText.text = "You: " + amt.ToString();
    }

    public void setCurrentEnemyHitText(int amt) {
        currentEnemyHitText.text = "Enemy: " + amt.ToString();
    }

    public void setCurrentMoneyText(int amt) {
        currentMoneyText.text = "$" + amt.ToString();
    }

    public void setLevelText() {
        currentLevelText.text = "Level: " + gm.currentLevel.ToString();
    }

    /// <summary>
    /// Hides the store panel before starting gameplay; StoreManager.closeStore starts gameplay
    /// without touching the panel.
    /// </summary>
    public void closeStore() {
        panel.SetActive(false);
        gm.StartGameplay();
    }

    /// <summary>
    /// Returns the opposite of active, so a caller that stores the result stays in step with the
    /// credits object.
    /// </summary>
    public bool toggleCredits(bool active) {
        if(active) {
            credits.gameObject.SetActive(false);
            return false;
        }
        else {
            credits.gameObject.SetActive(true);
            return true;
        }
    }
}
