// The game's scenes as their Unity scenes hold them: each object with its components and the fields
// that the inspector would set.
using PathologicalGames;
using UnityEngine;

public static class Scenes
{
	const int Ground = 8;

	public static void Build(string name)
	{
		switch (name)
		{
			case "Splash":
				Add<Splash>("Splash").fonts = new[] { new Font { name = "VietnameseFont" }, new Font { name = "Font" } };
				break;
			case "Menu":
				Menu();
				break;
			case "LevelSelect":
				Add<SelectLevel>("SelectLevel").highScoreText = Add<UILabel>("KeyLabel");
				break;
			case "Level":
				Level();
				break;
		}
	}

	static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0)
	{
		var g = new GameObject(name);
		g.transform.parent = parent?.transform;
		g.transform.localPosition = new Vector3(x, y, 0);
		return g;
	}

	static T Add<T>(string name, GameObject parent = null, float x = 0, float y = 0) where T : Component, new() =>
		Make(name, parent, x, y).AddComponent<T>();

	static GameObject Off(GameObject g)
	{
		g.SetActive(false);
		return g;
	}

	/// A prefab: not in the scene, only cloned from.
	static GameObject Prefab(string name)
	{
		var g = new GameObject(name);
		Engine.objects.Remove(g);
		return g;
	}

	static void Menu()
	{
		var menu = Add<MenuController>("Menu");
		menu.btSoundOn = Make("SoundOn");
		menu.btSoundOff = Make("SoundOff");
		menu.labelFish = Add<UILabel>("FishLabel");
		menu.loadingView = Off(Make("Loading"));
		menu.conditionView = Off(Make("LockedCat"));
		menu.conditionLabel = Add<UILabel>("LockedCatLabel", menu.conditionView);
		menu.selectCat = Add<UISprite>("Cat");
		menu.title = Make("Title");
		var text = menu.title.AddComponent<TextAnimation>();
		text.anim = new[] { Add<Animator>("I", menu.title), Add<Animator>("O", menu.title), Add<Animator>("M", menu.title) };
		menu.about = Off(Make("About"));
		menu.webview = Prefab("WebView").AddComponent<UniWebView>();
		menu.webview.url = "more-games.html";
	}

	static void Level()
	{
		Physics2D.gravity = new Vector2(0, -100);
		Add<Camera>("Main Camera").orthographicSize = 5;

		var cat = Add<PLayerController>("Cat", null, 1.5f, 1);
		cat.tag = "player";
		cat.gameObject.AddComponent<Rigidbody2D>();
		cat.gameObject.AddComponent<Collider2D>();
		cat.rotateRoot = Make("rotateRoot", cat.gameObject).transform;
		var animator = Add<Animator>("image", cat.rotateRoot.gameObject);
		animator.state = "Run";
		cat.image = animator.transform;
		cat.wing = Off(Make("wing", cat.rotateRoot.gameObject));
		cat.ground_layers = new LayerMask { value = 1 << Ground };
		cat.catjumpSound = "cat_jump";

		var map = Make("Map");
		map.AddComponent<MovingLayer>().v = 5;
		var generate = Add<MapGenerate>("MapGenerate");
		GameObject Put(string name, string tag, float x, float y, bool trigger, float width = 1, float height = 1)
		{
			var g = Make(name, map, x, y);
			g.tag = tag;
			var collider = g.AddComponent<Collider2D>();
			collider.isTrigger = trigger;
			collider.size = new Vector2(width, height);
			generate.mapObjects.Add(g.transform);
			return g;
		}
		for (int i = 0; i < 5; i++)
			Put("ground" + i, "tile", i * 10, 0, false, 10).layer = Ground;
		var spring = Put("spring", "ground_jump", 8, 1, true);
		spring.AddComponent<Recycle>();
		var springs = spring.AddComponent<Springs>();
		springs.normalImage = Make("spring_normal", spring);
		springs.activeImage = Make("spring_active", spring);
		Put("cloud", "jump", 14, 4.5f, true).AddComponent<RecycleJump>();
		Put("jump_pad", "jump", 20, 0.6f, false, 1, 0.2f).AddComponent<Recycle>();
		Put("running_item", "Untagged", 26, 4, true, 1, 8).AddComponent<RunningItem>();
		var obstacle = Put("obstacle", "obstacle", 32, 1, false);
		obstacle.AddComponent<SpriteRenderer>();
		obstacle.AddComponent<ObstacleController>().imgList = new[] { new Sprite { name = "cactus" }, new Sprite { name = "stone" } };
		Put("wall", "tile", 40, 1, false).layer = Ground;

		Add<MovingBackground>("Background").v = 1;
		var manager = Add<GameManager>("GameManager");
		manager.firework = Off(Make("firework"));
		manager.gameOverPanel = Off(Make("GameOver"));
		manager.victoryPanel = Off(Make("Victory"));
		var sound = Add<SoundSetting>("SoundSetting");
		sound.label = sound.gameObject.AddComponent<UILabel>();

		PoolManager.Pools["GamePool"] = new SpawnPool();
		var smoke = Prefab("Smoke").AddComponent<RecycleObject>();
		smoke.poolName = "Effect";
		smoke.timeDuring = 1;
		PoolManager.Pools["Effect"] = new SpawnPool { prefabs = { smoke.transform } };
	}
}
