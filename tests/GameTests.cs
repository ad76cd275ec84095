/*
 * Drives game scenes headlessly and checks their behaviour. Each test loads a scene through Engine
 * with Scenes.Build, then feeds text commands to Program.Command: waits, taps, releases, key
 * presses or Type.Method calls. It then asserts on named scene objects, PlayerPrefs and the static
 * state of sound, ads, analytics and social classes. That static state and the saved prefs outlive
 * a test, so tests reset what they read through Open and Prefs, and the assembly attribute runs
 * them one at a time.
 */
using System.Linq;
using PathologicalGames;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// Each test opens a scene as the example builds it and types the example's commands.
public class GameTests
{
	static void Open(string scene, params string[] commands)
	{
		// Setting the builder before every load makes each scene come from Scenes.Build. Quit is
		// cleared because EscapeQuits leaves it true for any later test.
		Engine.builder = Scenes.Build;
		Engine.quit = false;
		Engine.Load(scene);
		Type(commands);
	}

	/// <summary>
	/// Commands run in order, each to completion, so a "wait" advances time before the next command
	/// runs.
	/// </summary>
	static void Type(params string[] commands)
	{
		foreach (var c in commands)
			Program.Command(c);
	}

	/// <summary>
	/// First throws if no object has the name, and with duplicates it returns the first one in
	/// Engine.objects.
	/// </summary>
	static GameObject Obj(string name) => Engine.objects.First(g => g.name == name);
	static bool Shown(string name) => Obj(name).activeInHierarchy;
	static T Get<T>(string name) where T : class => Obj(name).GetComponent<T>();
	static PLayerController Cat => PLayerController.instance;
	static Vector2 Velocity => Get<Rigidbody2D>("Cat").velocity;
	static string CatAnimation => Get<Animator>("image").state;

	/// <summary>
	/// Wipes every saved pref, then sets version to the value the splash accepts, so saved keys
	/// survive a splash load. Each named key is set to 1.
	/// </summary>
	static void Prefs(params string[] keys)
	{
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetString("version", "0.1.6");
		foreach (var k in keys)
			PlayerPrefs.SetInt(k, 1);
	}

	[Fact]
	public void SplashWipesAnOldVersionPicksTheFontAndOpensTheMenu()
	{
		// Version 0.1.5 is treated as old, so the splash resets "keys" to 0 and writes the current
		// version.
		Prefs("keys");
		PlayerPrefs.SetString("version", "0.1.5");
		Application.systemLanguage = SystemLanguage.Vietnamese;
		Open("Splash");
		Assert.Equal(0, PlayerPrefs.GetInt("keys"));
		Assert.Equal("0.1.6", PlayerPrefs.GetString("version"));
		Assert.Equal("Vietnamese", CustomLocalization.language);
		// The Vietnamese system language selects fonts[0], and Japanese selects fonts[1].
		Assert.Same(Get<Splash>("Splash").fonts[0], Splash.font);
		Assert.True(GooglePlayGames.PlayGamesPlatform.activated);

		PlayerPrefs.SetInt("keys", 3);
		Application.systemLanguage = SystemLanguage.Japanese;
		Open("Splash");
		Assert.Equal(3, PlayerPrefs.GetInt("keys"));
		Assert.Equal("Japanese", CustomLocalization.language);
		Assert.Same(Get<Splash>("Splash").fonts[1], Splash.font);
		// After 3 s the splash is still up, and after 3.1 s it has moved to the menu.
		Type("wait 3");
		Assert.Equal("Splash", Engine.scene);
		Type("wait 0.1");
		Assert.Equal("Menu", Engine.scene);
	}

	[Fact]
	public void MenuOpensWithTheSavedSoundFishAndCat()
	{
		// Two hidden-fish keys make the label read 2. Cat_Index 2 shows the sprite named "cat 3".
		Prefs("Highscore_hiden1Index0", "Highscore_hiden3Index2");
		PlayerPrefs.SetInt("Cat_Index", 2);
		Open("Menu");
		Assert.Equal("Splash", SoundManager.music);
		Assert.True(Shown("SoundOn"));
		Assert.False(Shown("SoundOff"));
		Assert.Equal("2", Get<UILabel>("FishLabel").text);
		Assert.Equal("top (cat 3)", Get<UISprite>("Cat").spriteName);
		Assert.True(Admanager.instance.created && Admanager.instance.shown);
		Assert.Equal("Menu", GoogleAnalytics.instance.screen);

		// The title animates one letter at a time, 2 to 6 seconds apart.
		var letters = Get<TextAnimation>("Title").anim;
		int runs = 0;
		// Steps enough frames for 60 s of game time; at a deltaTime of 0.02 that is 3000 frames.
		// Clearing each state after counting makes every animation start count once and not once
		// per frame. One start every 6 s gives 10 starts and one every 2 s gives 30, which frames
		// the allowed range.
		for (int frame = 0; frame < 60 / Time.deltaTime; frame++)
		{
			Engine.Step();
			runs += letters.Count(a => a.state != null);
			foreach (var a in letters)
				a.state = null;
		}
		Assert.InRange(runs, 10, 31);

		// A saved sound value of 0 mutes both music and effects on load.
		PlayerPrefs.SetInt("sound", 0);
		Open("Menu");
		Assert.True(SoundManager.musicMuted && SoundManager.sfxMuted);
		Assert.True(Shown("SoundOff"));
		Assert.False(Shown("SoundOn"));
	}

	[Fact]
	public void SoundButtonMutesAndUnmutesAndSaves()
	{
		Prefs();
		// With no "sound" key saved, the first click mutes. The GetInt default of 1 makes the
		// check fail if nothing was saved.
		Open("Menu", "MenuController.OnSoundClick");
		Assert.True(SoundManager.musicMuted && SoundManager.sfxMuted);
		Assert.Equal(0, PlayerPrefs.GetInt("sound", 1));
		Assert.True(Shown("SoundOff"));
		Assert.Equal("button_cat1", SoundManager.lastSFX);
		Type("MenuController.OnSoundClick");
		Assert.False(SoundManager.musicMuted || SoundManager.sfxMuted);
		Assert.Equal(1, PlayerPrefs.GetInt("sound", 0));
		Assert.True(Shown("SoundOn"));
	}

	[Fact]
	public void CatChoiceWrapsBothWaysAndALockedCatIsNotSaved()
	{
		// With four hidden fish, Back from the first cat wraps to cat 5. That cat is shown locked,
		// and Cat_Index stays unset.
		Prefs("Highscore_hiden1Index0", "Highscore_hiden2Index0", "Highscore_hiden3Index0", "Highscore_hiden4Index0");
		Open("Menu", "MenuController.Back");
		Assert.Equal("top (cat 5)", Get<UISprite>("Cat").spriteName);
		Assert.True(Shown("LockedCat"));
		Assert.Equal("16", Get<UILabel>("LockedCatLabel").text);
		Assert.Equal(-1, PlayerPrefs.GetInt("Cat_Index", -1));
		// Forward from the last cat wraps to cat 1, and the next Forward saves index 1.
		Type("MenuController.Forward");
		Assert.Equal("top (cat 1)", Get<UISprite>("Cat").spriteName);
		Assert.False(Shown("LockedCat"));
		Type("MenuController.Forward");
		Assert.Equal(1, PlayerPrefs.GetInt("Cat_Index"));
		Assert.Equal("button_cat2", SoundManager.lastSFX);
	}

	[Fact]
	public void PlayOpensLevelSelectUnlessALockedCatShows()
	{
		Prefs();
		// With no fish, the second cat is locked, so Play leaves the menu open. After Back, Play
		// hides the banner and loads LevelSelect.
		Open("Menu", "MenuController.Forward", "MenuController.OnPlayClick", "wait 0.1");
		Assert.Equal("Menu", Engine.scene);
		Type("MenuController.Back", "MenuController.OnPlayClick");
		Assert.False(Admanager.instance.shown);
		Type("wait 0.1");
		Assert.Equal("LevelSelect", Engine.scene);
	}

	[Fact]
	public void LeaderboardReportsClearedStagesAndFishOnlyAfterSignIn()
	{
		Prefs("Highscore1", "Highscore2", "Highscore4", "Highscore_hiden1Index2");
		Social.boards.Clear();
		// Deactivating the platform makes the first score click report nothing. Opening the splash
		// reactivates it, and the wait of 3.1 s reaches the menu.
		GooglePlayGames.PlayGamesPlatform.activated = false;
		Open("Menu", "MenuController.OnHighScoreClick");
		Assert.Empty(Social.boards);
		Open("Splash", "wait 3.1", "MenuController.OnHighScoreClick");
		Assert.Equal(2, Social.boards["LEADERBOARD_STAGE_ID"]);
		Assert.Equal(1, Social.boards["LEADERBOARD_FISH_ID"]);
	}

	[Fact]
	public void MoreGamesOpensOneWebViewAndClosingItHidesLoading()
	{
		Open("Menu", "MenuController.OnMoreGame");
		var view = Engine.objects.Select(g => g.GetComponent<UniWebView>()).Single(v => v != null);
		Assert.True(Shown("Loading") && view.open && view.toolBar);
		Type("UniWebView.Close");
		Assert.False(Shown("Loading"));
		Type("MenuController.OnMoreGame");
		Assert.Single(Engine.objects, g => g.GetComponent<UniWebView>() != null);
		Assert.True(view.open);
	}

	[Fact]
	public void AboutHidesTitleAndBannerAndCancelUndoesIt()
	{
		Open("Menu", "MenuController.About");
		Assert.True(Shown("About"));
		Assert.False(Shown("Title") || Admanager.instance.shown);
		Type("MenuController.AboutCancel");
		Assert.False(Shown("About"));
		Assert.True(Shown("Title") && Admanager.instance.shown);
	}

	[Fact]
	public void EscapeQuits()
	{
		Open("Menu", "key Escape");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void TitlePlaysRandomAnimationsAtIntervals()
	{
		Open("Menu", "wait 0.1");
		// The method group Get<Animator> is applied to each letter name.
		var letters = new[] { "I", "O", "M" }.Select(Get<Animator>).ToArray();
		// After 0.1 s exactly one letter has started. After 240 s every letter has played one of
		// the six states.
		Assert.Single(letters, a => a.state != null);
		Type("wait 240");
		Assert.All(letters, a => Assert.Contains(a.state, new[] { "I", "O", "M", "I1", "O1", "M1" }));
	}

	[Fact]
	public void LevelSelectShowsTheKeysAndGoesBack()
	{
		Prefs();
		// Two AddKey calls make the key label read 2.
		SelectLevel.AddKey();
		SelectLevel.AddKey();
		Open("LevelSelect", "wait 0.1");
		Assert.Equal("2", Get<UILabel>("KeyLabel").text);
		Assert.Equal("Select Stage", GoogleAnalytics.instance.screen);
		Type("SelectLevel.OnBack", "wait 0.1");
		Assert.Equal("Menu", Engine.scene);
	}

	[Fact]
	public void ScoresAddUpOverElevenLevelsAndMissingKeysReadZero()
	{
		Prefs();
		Assert.Equal(0, SelectLevel.GetHighScore() + SelectLevel.GetKey() + SelectLevel.GetHighScoreFish());
		// Highscore1 (3) plus Highscore_hiden11 (4) gives 7. Highscore12's 100 is left out because
		// only levels 1 to 11 are summed.
		PlayerPrefs.SetInt("Highscore1", 3);
		PlayerPrefs.SetInt("Highscore_hiden11", 4);
		PlayerPrefs.SetInt("Highscore12", 100);
		Assert.Equal(7, SelectLevel.GetHighScore());
		// Highscore_hiden12Index0 belongs to level 12 and is not counted. The expected fish total
		// is 1.
		PlayerPrefs.SetInt("Highscore_hiden11Index2", 1);
		PlayerPrefs.SetInt("Highscore_hiden2Index0", 2);
		PlayerPrefs.SetInt("Highscore_hiden12Index0", 1);
		Assert.Equal(1, SelectLevel.GetHighScoreFish());
	}

	[Fact]
	public void SoundSettingShowsTheMenuSettingAndFlipsIt()
	{
		Prefs();
		PlayerPrefs.SetInt("sound", 0);
		// The level's label starts from the menu's saved setting. A click flips the label, saves 1
		// and unmutes.
		Open("Level");
		var label = Get<UILabel>("SoundSetting");
		Assert.Equal("Sound Off", label.text);
		Type("SoundSetting.OnSoundClick");
		Assert.Equal("Sound On", label.text);
		Assert.Equal(1, PlayerPrefs.GetInt("sound"));
		Assert.False(SoundManager.musicMuted || SoundManager.sfxMuted);
	}

	[Fact]
	public void CatRunsOnTheGroundWhileTheMapScrolls()
	{
		// After 1 s the cat stays at x 1.5 and rests on the ground at y 1. The map and background
		// scroll left by different amounts.
		Open("Level", "wait 1");
		Assert.Equal(1.5f, Cat.transform.position.x);
		Assert.Equal(1, Cat.transform.position.y, 3);
		Assert.True(Cat.isGrounded && Get<Animator>("image").parameters["isGround"]);
		Assert.Equal("Run", CatAnimation);
		Assert.Equal(-5, Obj("Map").transform.position.x, 1);
		Assert.Equal(-1, Obj("Background").transform.position.x, 1);
	}

	[Fact]
	public void TapJumpsAndAnEarlyReleaseStopsTheRise()
	{
		// Releasing the tap sets vertical speed to 0 at once. The cat is back on the ground within
		// 0.3 s.
		Open("Level", "wait 0.5", "tap", "wait 0.1");
		Assert.True(Velocity.y > 0);
		Assert.Equal("cat_jump", SoundManager.lastSFX);
		Type("release");
		Assert.Equal(0, Velocity.y);
		Type("wait 0.3");
		Assert.True(Cat.isGrounded);
		Assert.Equal(1, Cat.transform.position.y, 3);
	}

	[Fact]
	public void TiltFollowsTheVerticalSpeedAndIsClampedFalling()
	{
		Open("Level", "wait 0.5", "tap", "wait 0.1");
		// The tilt in degrees tracks twice the vertical speed with up to 4 extra; at a speed of 10
		// it lies between 20 and 24.
		Assert.InRange(Cat.rotateRoot.localEulerAngles.z, 2 * Velocity.y, 2 * Velocity.y + 4);
		Type("wait 0.4");
		Assert.True(Velocity.y < -15);
		// localEulerAngles reports 0 to 360, so a downward tilt reads as 335 instead of a negative
		// angle.
		Assert.Equal(335, Cat.rotateRoot.localEulerAngles.z, 3);
	}

	[Fact]
	public void ACloudGivesASecondJumpAndGoesUpInSmokeAndPassingItUntagsIt()
	{
		// A tap at 2.15 s jumps, and a second tap 0.3 s later on the cloud sets the vertical speed
		// to 30. It also hides the cloud, drops it from mapObjects and shows smoke for about 1 s.
		Open("Level", "wait 2.15", "tap", "wait 0.3", "tap");
		Assert.Equal(30, Velocity.y);
		Assert.Equal("cloud", SoundManager.lastSFX);
		Assert.False(Shown("cloud"));
		Assert.DoesNotContain(Obj("cloud").transform, MapGenerate.instance.mapObjects);
		Assert.True(Shown("Smoke"));
		Type("wait 1.1");
		Assert.False(Shown("Smoke"));

		// A cloud that is passed without a tap stays visible but loses its "jump" tag. Despawning
		// and respawning it from the pool restores the tag.
		Open("Level", "wait 2.15", "tap", "wait 1");
		Assert.True(Shown("cloud"));
		Assert.Equal("Untagged", Obj("cloud").tag);
		Type("RecycleJump.Remove");
		PoolManager.Pools["GamePool"].Spawn("cloud", Vector3.zero, Quaternion.identity);
		Assert.Equal("jump", Obj("cloud").tag);
	}

	[Fact]
	public void ASpringLaunchesAndOpensOnceAndAJumpPadPushes()
	{
		// By 1.5 s the spring has launched the cat above y 5. It drops its tag, so it fires once,
		// and switches to its open sprite. By 3.6 s a jump pad is pushing the cat upward.
		Open("Level", "wait 1.5");
		Assert.True(Cat.transform.position.y > 5);
		Assert.Equal("Untagged", Obj("spring").tag);
		Assert.True(Shown("spring_active") && !Shown("spring_normal"));
		Assert.True(Obj("spring_active").transform.localScale.y > 0);
		Type("wait 2.1");
		Assert.True(Cat.transform.position.y > 1.2f && Velocity.y > 0);
	}

	[Fact]
	public void RunningIntoAnObstacleOrAWallKillsTheCat()
	{
		// The obstacle kills the cat by 6 s. This stops the scroll, clears the music and shows
		// GameOver.
		Open("Level", "wait 6");
		Assert.Equal(PLayerController.STATE.DEATH, Cat.state);
		Assert.Equal(0, MovingLayer.instance.v);
		Assert.Equal("Die1", CatAnimation);
		Assert.Equal("Cat_cactus", SoundManager.lastSFX);
		Assert.Null(SoundManager.music);
		Assert.True(Shown("GameOver"));

		Open("Level");
		// With the obstacle disabled, the cat runs on into a wall by 8 s. That death uses the
		// other animation and sound.
		Obj("obstacle").SetActive(false);
		Type("wait 8");
		Assert.Equal("Die2", CatAnimation);
		Assert.Equal("Cat_head", SoundManager.lastSFX);
		Assert.True(Shown("GameOver"));
	}

	[Fact]
	public void FlappyModeFlapsOnTapsUntilARunningItem()
	{
		// In flappy mode a tap sets the vertical speed to 17. The cat is flying down by 0.3 s and
		// running with wings by 0.8 s. By 5.3 s it has hit a running item, which returns it to RUN
		// and hides the wings.
		Open("Level", "PLayerController.ChangeToFlappy", "tap");
		Assert.Equal(17, Velocity.y);
		Assert.Equal("flap", SoundManager.lastSFX);
		Type("wait 0.3");
		Assert.Equal(PLayerController.MOVE_STATE.FLY_DOWN, Cat.moveState);
		Assert.Equal("FlyDown", CatAnimation);
		Type("wait 0.5");
		Assert.Equal(PLayerController.MOVE_STATE.FLY_RUN, Cat.moveState);
		Assert.True(Shown("wing"));
		Type("wait 4.5");
		Assert.Equal(PLayerController.MOVE_STATE.RUN, Cat.moveState);
		Assert.False(Shown("wing"));
	}

	[Fact]
	public void ChangeGravityTurnsTheCatAndTheWorldOver()
	{
		// Flipping gravity mirrors the cat vertically and makes world gravity +100. The cat then
		// rises above its ground height.
		Open("Level", "PLayerController.ChangeGravity", "wait 0.2");
		Assert.Equal(-1, Cat.gravity);
		Assert.Equal(-1, Cat.transform.localScale.y);
		Assert.Equal(100, Physics2D.gravity.y);
		Assert.True(Cat.transform.position.y > 1);
	}

	[Fact]
	public void VictoryStopsTheMapZoomsInAndShowsThePanelTwoSecondsLater()
	{
		// The cat ends at x 5 with the scroll stopped and the camera zoomed in. The panel is still
		// hidden at 1.9 s and visible at 2.1 s.
		Open("Level", "PLayerController.ChangeToVictory 5 1 0", "wait 1.9");
		Assert.True(Shown("firework"));
		Assert.Equal("Victory", CatAnimation);
		Assert.Equal(5, Cat.transform.position.x, 2);
		Assert.Equal(0, MovingLayer.instance.v);
		Assert.True(Camera.main.orthographicSize < 5);
		Assert.False(Shown("Victory"));
		Type("wait 0.2");
		Assert.True(Shown("Victory"));
	}

	[Fact]
	public void PooledObjectsShrinkDespawnAndComeBackReset()
	{
		// Recycling shrinks the spring to zero width while it stays active. It is despawned about
		// 0.15 s later.
		Open("Level", "wait 1.5", "Recycle.RecycleObj", "wait 0.3");
		Assert.Contains(Get<SpriteRenderer>("obstacle").sprite.name, new[] { "cactus", "stone" });
		Assert.Equal(0, Obj("spring").transform.localScale.x, 2);
		Assert.True(Shown("spring"));
		Type("wait 0.15");
		Assert.False(Shown("spring"));
		// The pool hands back the same transform. It comes back reset to its closed sprite, a flat
		// open sprite and its "ground_jump" tag.
		var again = PoolManager.Pools["GamePool"].Spawn("spring", Vector3.zero, Quaternion.identity);
		Assert.Same(Obj("spring").transform, again);
		Assert.True(Shown("spring_normal") && !Shown("spring_active"));
		Assert.Equal(0, Obj("spring_active").transform.localScale.y);
		Assert.Equal("ground_jump", Obj("spring").tag);
	}
}
