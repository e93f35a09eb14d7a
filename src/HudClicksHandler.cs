/*
 * Button handlers for the in-level HUD. Pause, resume, brake and end race are passed to
 * GameController, which is found by tag. Restart and go-to-menu show an interstitial ad, queue the
 * next one, reset the time scale and load a scene. More Games opens the configured link.
 */
using UnityEngine;

public class HudClicksHandler : MonoBehaviour
{
    private GameController _gameController;
    public string MoreGamesLink;
   
    void Awake()
    {
        _gameController = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
    }
    // Called in beginning of the level
    void Start () { 
         AdmobAd.Instance().LoadInterstitialAd(true);		// load interstitial ad from memory
	}
    void Update()
    {
      
    }
    public void RestartLevel()
    {
        AdmobAd.Instance().ShowInterstitialAd();
        AdmobAd.Instance().LoadInterstitialAd(true);
        // Time.timeScale is reset because it stays the same across loads, so a restart from the
        // paused screen would otherwise start frozen.
        Time.timeScale = 1;
        Application.LoadLevel(Application.loadedLevel);
    }
    public void Pause()
    {
        _gameController.PauseGame();
    }
    public void Resume()
    {
        _gameController.ResumeGame();
    }
    public void GoToMenu()
    {
        AdmobAd.Instance().ShowInterstitialAd();
        AdmobAd.Instance().LoadInterstitialAd(true);
        Time.timeScale = 1;
        // Loads the scene one build index below the current one, so the menu must sit directly
        // before this level in the build order.
        Application.LoadLevel(Application.loadedLevel - 1);
    }
    public void MoreGames()
    {
        Application.OpenURL(MoreGamesLink);
    }
    public void EndRace()
    {
       
        AdmobAd.Instance().ShowInterstitialAd();
        AdmobAd.Instance().LoadInterstitialAd(true);
        _gameController.EndRace();
    }
    public void ApplyBrake()
    {
        _gameController.BrakeApplied();
    }
}
