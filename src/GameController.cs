/*
 * Coordinates one level by taking messages from the player, pickup and HUD scripts and passing
 * them to the GUI, player and level controllers. Those three are looked up by tag in Awake, so the
 * tagged objects must exist when this component loads. Pause and resume work through
 * Time.timeScale, and ending the race resets it to 1 before the scene changes. Score, distance,
 * smashed-car and coin counts are stored in the shared level model through LevelController.
 * GuiController only displays them.
 */
using UnityEngine;
using System.Collections;

public class GameController : MonoBehaviour
{
    // Game Controller handles all game level stuff

    private GuiController _guiController;
    private PlayerController _playerController;
    private LevelController _levelController;
    // Use this for initialization

    void Awake()
    {
        // Each lookup takes the first object found with the tag. If no such object exists, the
        // lookup returns null and GetComponent throws.
        _guiController = GameObject.FindGameObjectWithTag("GuiController").GetComponent<GuiController>();
        _playerController = GameObject.FindGameObjectWithTag("PlayerController").GetComponent<PlayerController>();
        _levelController = GameObject.FindGameObjectWithTag("LevelController").GetComponent<LevelController>();
    }
    void Start()
    {
        // The screen is only logged when the analytics singleton exists, so the level still runs
        // without it.
        if (GoogleAnalytics.instance)
        {
            GoogleAnalytics.instance.LogScreen(Application.loadedLevelName);
        }
    }

    // Update is called once per frame
    void Update()
    {
       
    }

    public void PauseGame()
    {
        // A time scale of 0 stops FixedUpdate and scaled WaitForSeconds timers, which freezes the
        // race while the paused screen is shown.
        Time.timeScale = 0;
        _guiController.ShowPausedScreen();      // Opens Paused Screen
    }
    public void ResumeGame()
    {
        Time.timeScale = 1;
        _guiController.RemovePausedScreen();       // Deactivate Paused Window
    }
    public void EndRace()
    {
        // Time.timeScale is global and stays the same across scene loads, so it is reset here.
        // Otherwise a paused or slowed game would carry into scene 0.
        Time.timeScale = 1;
        Application.LoadLevel(0);
    }

    // Receive messages from other scripts

    public void ScoreUpdated(int distanceTraveled)
    {
      // The model stores the distance and a score of 1.5 times that distance (200 gives 300). The
      // HUD shows the raw distance.
      _levelController.SetCurrentScore(distanceTraveled);  // Set Current Score to Level Model
      _guiController.ShowScore(distanceTraveled);          // Update Score Text

    }
    public void PowerUpPicked(string name)
    {
      _guiController.UpdatePowerUpVisual(name);
    }
    public void SpeedBoosterInitiated()
    {
        _playerController.ActivateSpeedBooster();
        _guiController.SpeedBoosterUsed();
    }
    public void BombInitiated()
    {
        Debug.Log("Bomb Initiated");
        _playerController.ActivateBomb();
        _guiController.BombUsed();
    }
    public void PhoenixInitiated()
    {
        _playerController.ActivatePhoenix();
        _guiController.PhoenixUsed();
    }
    public void RocketInitiated()
    {
        _playerController.ActivateRocket();
        _guiController.RocketUsed();
    }
    /// <summary>
    /// Runs as a coroutine started by PlayerController. WaitForSeconds uses scaled time, so at a
    /// time scale of 0.5 the 2-second wait lasts 4 real seconds. Distance reaches the screen
    /// divided by 1000.
    /// </summary>
    public IEnumerator PlayerDead()
    {
        yield return new WaitForSeconds(2f);
        _guiController.GameOver(_levelController.GetDistanceCovered(), _levelController.GetSmashedCars());  // Show GameOver Screen on Gui
        Time.timeScale = 1;

    }
    public void TrafficCarSmashed()
    {
        // The count is read and written back through LevelController, so it builds up in the
        // shared LevelModel.
        _levelController.SetSmashedCars(_levelController.GetSmashedCars() +1);
        _levelController.SetCurrentScore(_levelController.GetCurrentScore() + 300);
        
    }
    /// <summary>
    /// The name is the tag of the collected object. Tags not listed here are ignored. PlayerPrefs
    /// keeps the saved coin total, while the model count is what the HUD displays.
    /// </summary>
    public void PickUpPicked(string name)
    {
        // Coins update
        switch (name)
        {
        
            case "Coins":
                PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + 1);
                _levelController.IncrementCoinCount(1);
                _guiController.UpdateCoins(_levelController.GetCoinCount().ToString());
                break;
            case "CoinsBonus":
                PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + 10);
                _levelController.IncrementCoinCount(10);
                _guiController.UpdateCoins(_levelController.GetCoinCount().ToString());
                _guiController.CoinsBonusPickupText.SetActive(true);
                break;
            case "Magnet":
                _playerController.ActivateMagnet();
                _guiController.MagnetPickupText.SetActive(true);
                break;
            case "ScoreMultiplier":
                // The multiplier's 5-second timer runs as a coroutine on this component.
                StartCoroutine(_playerController.ActivateScoreMultiplier());
                _guiController.ScoreMultiplierPickupText.SetActive(true);
                    break;

        }
    }
    public void BrakeApplied()
    {
       StartCoroutine(_guiController.ChangeBrakeVisual());
       _playerController.ApplyBrake();
    }
}
