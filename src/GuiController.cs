using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Linq;

/// <summary>
/// Drives the in-level HUD, pickup banners, pause and game over screens.
/// </summary>
public class GuiController : MonoBehaviour {

    // Referencies in Inspector
    public GameObject[] PowerUpButtons;
    public Image BrakeButton;

    private Helper _helper;
    /// <summary>
    /// Set by ChangeBrakeVisual and cleared once the fill is full again; public, so the inspector
    /// can also change it.
    /// </summary>
    public bool _brakeApplied = false;
    public GameObject PausedScreen;
    public GameObject GameOverScreen;
    public Text  ScoreText;             // ScoreText that shows during level
    public Text  CoinsInHandText;       // Coins in hand that shows during level

    // Text for Game Over 
    public Text ScoreTextGameOver;
    public Text DistanceTextGameOver;
    public Text CoinsTextGameOver;
    public Text SmashedCarsText;

    // Pickups Texts
    public GameObject BoostPickupText;
    public GameObject ExplosivePickupText;
    public GameObject ScoreMultiplierPickupText;
    public GameObject MagnetPickupText;
    public GameObject CoinsBonusPickupText;
	// Use this for initialization
	void Start () {
        // Helper holds no state, so a plain instance is enough; any call before Start would hit a
        // null reference.
        _helper = new Helper();
	}
	
	// Update is called once per frames
    void Update()
    {
        
        if (_brakeApplied)
        {
            if (BrakeButton.fillAmount < 1)
            {
                // Grows with scaled time, so the refill stops while paused and runs at half speed
                // in slow motion.
                BrakeButton.fillAmount += 0.3f * Time.deltaTime;
            }
            else
            {
                 // Re-enabling happens only once the fill reaches 1, so the brake cannot be used
                 // again mid-refill.
                 BrakeButton.GetComponent<Button>().interactable = true;
                _brakeApplied = false;
            }
        }
    }



    /// <summary>
    /// Called from GameController - Activate PowerUp pickup window, activate shine, etc.
    /// </summary>
    /// <param name="name">Name of the pickup</param>
    public void UpdatePowerUpVisual(string name)
    {

        // Only Bomb and SpeedBooster have banners; other names only change the buttons.
        switch (name)
        {
            case "Bomb":
                _helper.EnableDisable(ExplosivePickupText, true);
                break;
            case "SpeedBooster":
                _helper.EnableDisable(BoostPickupText, true);
                break;
        }


        // Shows just the button whose tag equals the name and hides all others, so only one
        // power-up is held at a time.
        _helper.EnableOneGameObject(PowerUpButtons, name);

    }

    /// <summary>
    /// Called from GameController - Disable PowerUp buttons, etc.
    /// </summary>
    public void SpeedBoosterUsed()
    {
        _helper.DisableOneGameObject(PowerUpButtons, "SpeedBooster");
    }
    public void BombUsed()
    {
        _helper.DisableOneGameObject(PowerUpButtons, "Bomb");
    }
    public void RocketUsed()
    {
        _helper.DisableOneGameObject(PowerUpButtons, "RocketLauncher");
    }
    public void PhoenixUsed()
    {
        _helper.DisableOneGameObject(PowerUpButtons, "Phoenix");
    }
    /// <summary>
    /// Update Coins visual stats
    /// </summary>
    /// <param name="value">Value in hand</param>
    public void UpdateCoins(string value)
    {
        CoinsInHandText.text = value;
    }

    /// <summary>
    /// Disable and activate brake visuals
    /// </summary>
    public IEnumerator ChangeBrakeVisual()
    {
        // Disabling the button before resetting the fill stops a second tap during the refill.
        BrakeButton.gameObject.GetComponent<Button>().interactable = false;
        BrakeButton.GetComponent<Image>().fillAmount = 0f;
        _brakeApplied = true;
        // Everything happens before the first yield, so starting this as a coroutine acts the same
        // as a direct call.
        yield return null;
  
    }



   

    /// <summary>
    /// Show paused screen.
    /// </summary>
    public void ShowPausedScreen()
    {
        _helper.EnableDisable(PausedScreen, true);
    }

    public void ShowGameOverScreen()
    {
        _helper.EnableDisable(GameOverScreen, true);
    }
    /// <summary>
    /// Remove Paused screen
    /// </summary>
    public void RemovePausedScreen()
    {
        _helper.EnableDisable(PausedScreen, false);
    }

    /// <summary>
    /// Show Distance traveled during level
    /// </summary>
    /// <param name="value">Value to show</param>
    public void ShowScore(int value)
    {
        ScoreText.text = value.ToString();
    }

    /// <summary>
    /// Game Over Screen. Show distance traveled, score, smashed cars and coins gathered
    /// </summary>
    /// <param name="distance"></param>
    /// <param name="SmashedCars"></param>
    public void GameOver(float distance, int SmashedCars)
    {
        
        ShowGameOverScreen();                                                   // Show Game Over Window
        // The game over score copies the HUD text, which shows distance, not the 1.5-scaled score
        // in the level model.
        ScoreTextGameOver.text = ScoreText.text;                                // Match Score
        CoinsTextGameOver.text = CoinsInHandText.text;                          // Show coins gathered during level
        DistanceTextGameOver.text = distance.ToString("0.#") + " KM";          // Show Distance travelled during level
        SmashedCarsText.text = SmashedCars.ToString();                          // Show How many cars were smashed
    }
}
