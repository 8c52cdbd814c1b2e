using UnityEngine;
using UnityEngine.SceneManagement;
//Declare's the game object.
public class CareerStatsExplained : MonoBehaviour {
    //Erase Career Stats game object.
    public GameObject panel;

    //Set the erase game option to false when the script is called.
    public void Start() {
        // The confirmation panel starts hidden so erasing always needs selectErase first.
        panel.SetActive(false);
    }

    //Brings back the player & activates the back button, to the previous Career Stats Screen.
    public void selectBack() {
        SceneManager.LoadScene("CareerStats");
    }

    //Set the when the user selects the erase career's stats.
    public void selectErase() {
        panel.SetActive(true);
    }

    //Set the when the user selects the cancel the erase button.
    public void selectCancel() {
        panel.SetActive(false);
    }

    //Erase's the Player's Career Stats. Gets activated when the user selects the "Yes I am certain" button.
    public void selectDelete() {
        // PlayerPrefs.DeleteAll clears every stored key for this game, not only career stats, so
        // any other saved settings are erased too.
        PlayerPrefs.DeleteAll();
        // Reloading CareerStats makes it read the now empty prefs.
        SceneManager.LoadScene("CareerStats");
    }
}
