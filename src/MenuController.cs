/*
 * Runs the main menu: Start restores the saved sound setting, fish high score and cat choice from
 * PlayerPrefs and shows a banner ad, and the button handlers switch scenes, post leaderboard
 * scores, open a web view, toggle sound and page through cats. A cat is saved only when the high
 * score meets its fish threshold; otherwise a lock panel shows, and that panel also blocks play.
 */
using UnityEngine;
using UnityEngine.UI;
public class MenuController : MonoBehaviour {
	public UniWebView webview;
	public GameObject btSoundOn;
	public GameObject btSoundOff;
	public UILabel labelFish;
	public GameObject loadingView;
	UniWebView currentView;
	public GameObject conditionView;
	public UILabel conditionLabel;
	public UISprite selectCat;
	public GameObject title;
	public GameObject about;
	/// <summary>
	/// Cat sprite names; conditionFish holds each cat's fish threshold at the same index.
	/// </summary>
	string[] listCats = new string[] {"top (cat 1)","top (cat 2)","top (cat 3)","top (cat 4)","top (cat 5)"};
	int selectCatIndex;
	int[] conditionFish = new int[] {0,4,8,12,16};
	bool sound;
	int highScoreFish;

	// Use this for initialization
	void Start()
	{
		Application.targetFrameRate = 60;
		// A missing key reads as 1, so sound starts on for a first run.
		sound = PlayerPrefs.GetInt ("sound",1) == 1;
		if (sound) {
			btSoundOff.SetActive (false);
			btSoundOn.SetActive (true);
			SoundManager.StopMusicImmediately ();
			SoundManager.PlayConnection ("Splash", false,0);
		} else {
			SoundManager.MuteMusic (true);
			SoundManager.MuteSFX (true);
			btSoundOff.SetActive (true);
			btSoundOn.SetActive (false);
		}
		highScoreFish = SelectLevel.GetHighScoreFish ();
		labelFish.text = highScoreFish.ToString ();
		selectCatIndex = PlayerPrefs.GetInt ("Cat_Index", 0);
		selectCat.spriteName = listCats [selectCatIndex];
		ButtonSound.catIndex = selectCatIndex;
		Admanager.instance.CreateBanner ();
		GoogleAnalytics.instance.LogScreen ("Menu");
	}

	//play game
	public void OnPlayClick()
	{
		// The lock panel is active while a locked cat is on display, so play is refused until an
		// unlocked cat is shown.
		if (!conditionView.activeInHierarchy) {
			Application.LoadLevel("LevelSelect");
			Admanager.instance.HideBanner();
			ButtonSound.PlayButtonSound ();
		}
	}

	//leaderboard

	public void OnHighScoreClick(){
		// Scores are reported and the leaderboard shown only once sign-in succeeds; the report
		// callbacks ignore their result.
		Social.localUser.Authenticate (success => {
			if (success) {
				var stage = LevelController.GetClearedStage();
				Social.ReportScore (stage, "LEADERBOARD_STAGE_ID", successScore => {
				});

				Social.ReportScore (highScoreFish, "LEADERBOARD_FISH_ID", successScore => {
				});
				Social.ShowLeaderboardUI ();
			}
		});
		ButtonSound.PlayButtonSound ();
	}

	void Update(){
		if (Input.GetKeyUp(KeyCode.Escape)) {
			Application.Quit();
		}
	}

	public void OnMoreGame(){
		loadingView.SetActive (true);
		// The web view copy is made once and reused, so the close handler is attached only once.
		if (currentView == null) {
			var v = Instantiate(webview.gameObject) as GameObject;
			currentView = v.GetComponent<UniWebView>();
			currentView.OnWebViewShouldClose += (UniWebView webView) => {
				loadingView.SetActive(false);
				return true;
			};
		}
		currentView.Load ();
		currentView.ShowToolBar (true);
		ButtonSound.PlayButtonSound ();
	}
	//mute sound
	public void OnSoundClick()
	{
		// 1 means sound is currently on, so true here mutes both channels and stores 0, while
		// false unmutes them and stores 1.
		bool muteOptions = PlayerPrefs.GetInt ("sound",1)== 1;
		SoundManager.MuteMusic (muteOptions);
		SoundManager.MuteSFX (muteOptions);
		if (muteOptions)
		{
			PlayerPrefs.SetInt ("sound",0);
			btSoundOff.SetActive (true);
			btSoundOn.SetActive (false);
		}
		else
		{
			PlayerPrefs.SetInt("sound",1);
			btSoundOff.SetActive(false);
			btSoundOn.SetActive(true);
		}
		ButtonSound.PlayButtonSound ();
	}

	//select cat
	public void Forward(){
		selectCatIndex++;
		if (selectCatIndex >= listCats.Length) {
			selectCatIndex = 0;
		}
		selectCat.spriteName = listCats [selectCatIndex];
		// Example: with highScoreFish 5, index 2 needs 8, so the panel shows 8 and the saved index
		// stays at the last unlocked cat.
		if (highScoreFish < conditionFish [selectCatIndex]) {
			conditionView.SetActive (true);
			conditionLabel.text = conditionFish[selectCatIndex].ToString();
		} else {
			PlayerPrefs.SetInt("Cat_Index",selectCatIndex);
			conditionView.SetActive(false);
		}
		// Set even for a locked cat, so the button sound follows the cat on display.
		ButtonSound.catIndex = selectCatIndex;
		ButtonSound.PlayButtonSound ();
	}

	public void Back(){
		selectCatIndex--;
		if (selectCatIndex < 0) {
			selectCatIndex = listCats.Length - 1;
		}
		selectCat.spriteName = listCats [selectCatIndex];
		if (highScoreFish < conditionFish [selectCatIndex]) {
			conditionView.SetActive (true);
			conditionLabel.text = conditionFish[selectCatIndex].ToString();
		} else {
			PlayerPrefs.SetInt("Cat_Index",selectCatIndex);
			conditionView.SetActive(false);
		}
		ButtonSound.catIndex = selectCatIndex;
		ButtonSound.PlayButtonSound ();
	}

	public void About(){
		about.SetActive (true);
		title.SetActive (false);
		Admanager.instance.HideBanner ();
		ButtonSound.PlayButtonSound ();
	}

	public void AboutCancel(){
		about.SetActive (false);
		title.SetActive (true);
		Admanager.instance.ShowBanner ();
		ButtonSound.PlayButtonSound ();
	}
}
