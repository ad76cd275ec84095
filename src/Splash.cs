/*
 * Launch scene. When the stored version string differs from its own, it deletes every PlayerPrefs
 * entry, including keys, scores and sound, and saves the new version. It then hides system
 * navigation, activates Google Play Games, and picks the language and font from the system
 * language. Start loads Menu after 3 seconds.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class Splash : MonoBehaviour {

    public Font[] fonts;

    private string version = "0.1.6";

    public static Font font;
    
    // Use this for initialization
	void Awake ()
	{
	    if (version != PlayerPrefs.GetString("version", string.Empty))
	    {
	        PlayerPrefs.DeleteAll();
            PlayerPrefs.SetString("version", version);
	    }
        DisableSystemUi.DisableNavUI();
        GooglePlayGames.PlayGamesPlatform.Activate();
        // fonts needs at least two entries: Vietnamese uses fonts[0] and every other language uses
        // fonts[1].
        switch (Application.systemLanguage)
	    {
	        case SystemLanguage.Japanese:
	            CustomLocalization.language = "Japanese";
                font = fonts[1];
	            break;
            case SystemLanguage.Vietnamese:
                CustomLocalization.language = "Vietnamese";
                font = fonts[0];
	            break;
	        default:
                font = fonts[1];
	            CustomLocalization.language = "English";
	            break;
	    }
	}
    void Start ()
	{
	    // ChangeScene is invoked by name, so renaming it stops the scene load.
	    Invoke("ChangeScene", 3);
	    GoogleAnalytics.instance.LogScreen("Splash");
	}

  private void ChangeScene()
  {
    Application.LoadLevel("Menu");
  }
}
