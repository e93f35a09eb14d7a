using UnityEngine;

/// <summary>
/// Main menu buttons, plus the Escape key that opens the quit dialog.
/// </summary>
public class MainMenuClicksHandler : MonoBehaviour {
    private Helper _helper;		// script that does simple manipulations with gameobjects
	
  
    public string RateUsLink;
	public string MoreGamesLink;
	
	public GameObject QuitWindowScreen;// Reference to Window that is opened when player clicks QUIT button
	public GameObject MainMenuScreen; // Reference to MainMenuScreen GameObject
    // Use this for initialization
    void Start()
    {
        AdmobAd.Instance().LoadInterstitialAd(true);
        _helper = new Helper();

        if (GoogleAnalytics.instance)
        {
            GoogleAnalytics.instance.LogScreen(Application.loadedLevelName);
        }
	}

    void Update()
    {
        // GetKey stays true while held, so this runs every frame the key is down; the switch is
        // idempotent.
        if (Input.GetKey(KeyCode.Escape))
        {


            _helper.EnableDisable(MainMenuScreen, false);
            _helper.EnableDisable(QuitWindowScreen, true); 
        }

    }
    // load new scene
	public void Play()
	{
        AdmobAd.Instance().ShowInterstitialAd();
        AdmobAd.Instance().LoadInterstitialAd(true);
        // The game level has to follow the menu scene in the build order.
        Application.LoadLevel(Application.loadedLevel + 1);
	}
	
    // Quit player from the game
	public void QuitYes()
	{
		Application.Quit();
	}
	
    // Do not exit the game
    public void QuitNo()
	{
        // Cancelling quit also shows an interstitial before returning to the menu.
        AdmobAd.Instance().ShowInterstitialAd();
        AdmobAd.Instance().LoadInterstitialAd(true);
		_helper.EnableDisable(QuitWindowScreen, false);
		_helper.EnableDisable(MainMenuScreen, true);
		
	}
	
    // Open Rate Us Link
	public void RateUs()
	{
        Application.OpenURL(RateUsLink);	// Open URL to Rate Us on iOS/Android
	}
	
    // Open More Games link
	public void MoreGames()
	{
        Application.OpenURL(MoreGamesLink);
	}


}
