// The example host's levels: in Unity each level's scene holds these objects; here they are built
// in code, with the tags and inspector fields that the scripts read. Art and sound are blank
// placeholders: a renderer that shows or hides, a clip that has only a name.
using UnityEngine;

/// <summary>
/// Called by Engine.Load through Engine.buildLevel once the previous scene has been taken out;
/// every object made here joins Engine.scene from the GameObject constructor.
/// </summary>
public static class Levels
{
	public static void Build(int level)
	{
		// A level with no case builds nothing and leaves the scene empty, while
		// Application.loadedLevel still holds its number.
		switch (level)
		{
			case 1: Menu(); break;
			case 2: Game(); break;
			case 3: Shop(); break;
			case 4:
				Button("lplay", -3, -4);
				Button("Quit", 3, -4);
				break;
			case 5:
				Button("gmc", -3, -4);
				Button("Quit", 3, -4);
				break;
		}
	}

	static void Menu()
	{
		var menu = Make("Main Camera", "MainCamera", 0, 0).AddComponent<penguinMenuScript>();
		menu.coinText = Text("coinText", "Untagged", 6, 6);
		menu.loadHolder = Make("loadHolder", "Untagged", 0, 50).transform;
		menu.loadText = Make("loadText", "Untagged", 0, 50).transform;
		menu.penguin = Make("penguin", "Untagged", 4, -7).transform;
		menu.speed = 2;
		menu.title = Make("title", "Untagged", 0, 15).transform;
		menu.bam = new AudioClip("bam");
		buttonScript play = Button("Play", 0, -15);
		// The Play button shares the menu script's loadHolder and loadText, so both scripts refer
		// to the same two objects.
		play.loadHolder = menu.loadHolder;
		play.loadText = menu.loadText;
		menu.b1 = play.transform;
		menu.cs = Button("buyStuff", 0, -15).transform;
		menu.b2 = Make("b2", "Untagged", 0, -15).transform;
		// x starts at -8 and is raised by 4 before each use, so the four buttons sit at local x
		// -4, 0, 4 and 8 under b2, and at world y -15 along with it.
		float x = -8;
		foreach (string tag in new[] { "htp", "options", "upgrade", "QuitM" })
			Button(tag, x += 4, 0, null, menu.b2);
		buttonScript moreGames = Button("moreGames", 6, -15);
		moreGames.phrequester = Make("phrequester", "Untagged", 0, 0);
		moreGames.phrequester.AddComponent<PlayHavenContentRequester>();
		menu.moreGamesbtn = moreGames.transform;
	}

	static void Game()
	{
		GameObject camera = Make("Main Camera", "MainCamera", 0, 0);
		var game = camera.AddComponent<BestFallDownScript>();
		// achievementScript shares the camera with BestFallDownScript, so achievement messages
		// sent to that object find a receiver.
		camera.AddComponent<achievementScript>();
		game.yay = new AudioClip("yay");
		game.dynoExploson = new AudioClip("dynoExplosion");
		// One explosion prefab serves as the dynamite explosion and as both bomb explosions of
		// every item.
		Transform splat = Effect("splat"), explosion = Effect("explosion"), poof = Effect("poof");
		game.dynoExplosion = explosion;
		game.smokeTrail = Effect("smokeTrail");
		game.iceCrystalsClone = new Transform[3];
		for (int i = 0; i < 3; i++)
		{
			GameObject crystal = Engine.Prefab(Make("crystal" + i, "crystals", 0, 0));
			crystal.AddComponent<Collider>();
			crystal.AddComponent<Rigidbody>();
			// Instantiate clones components member by member, so every crystal copy shares these
			// clips and the splat prefab.
			var hits = crystal.AddComponent<crystalCollisionScript>();
			hits.shatter = new AudioClip("shatter");
			hits.Lose = new AudioClip("lose");
			hits.shieldDown = new AudioClip("shieldDown");
			hits.splat = splat;
			game.iceCrystalsClone[i] = crystal.transform;
		}
		// Each copy carries the tag given here, which the hit commands name; the yeti item is
		// tagged yetiMonster.
		game.coins = Item("coin", "coins", explosion, poof);
		game.shieldCoin = Item("shieldCoin", "shieldCoins", explosion, poof);
		game.dynoCoin = Item("dynoCoin", "dynoCoins", explosion, poof);
		game.yetiCoin = Item("yetiCoin", "yetiMonster", explosion, poof);
		game.bombCoin = Item("bombCoin", "bombCoins", explosion, poof);
		// No script drops a bomb, so the scene holds one.
		Object.Instantiate(game.bombCoin, new Vector3(13, -9.3f, 0), Quaternion.identity);

		// The tests' hit commands name the penguin's tag, PlayerBottom, for items and its child
		// player, 0.5 above it, for crystals; the children move with the penguin because
		// Transform.position adds the parent's position.
		GameObject penguin = Make("penguin", "PlayerBottom", 0, -8.68f);
		penguin.AddComponent<Collider>();
		penguin.AddComponent<movementScript>().speed = 8;
		Make("player", "Player", 0, 0.5f, penguin.transform).AddComponent<Collider>();
		GameObject shield = Make("shield", "shield", 0, 0, penguin.transform);
		shield.renderer.enabled = false;
		shield.AddComponent<ParticleSystem>();
		shield.AddComponent<shieldScript>();
		game.penguin = penguin.transform;
		// The yeti starts at the penguin's x with the same speed, so under the same steering flags
		// both move 8 × 0.02 = 0.16 a frame and keep the same x.
		GameObject yeti = Make("yeti", "Untagged", 0, -8.68f);
		yeti.AddComponent<movementScript>().speed = 8;
		game.yeti = yeti.transform;
		Make("ground", "ground", 0, -10).AddComponent<Collider>();

		// db sits at local (0, 0) under dynoButton, so it goes wherever dynoButton is moved,
		// starting at y 30.
		game.dynoButton = Make("dynoButton", "dynoButton", 6, 30).transform;
		Button("db", 0, 0, camera.transform, game.dynoButton);
		Button("lb", -6, -4);
		Button("rb", 6, -4);
		game.tm = Text("score", "Untagged", -6, 6);
		game.gOver = Make("gameOver", "Untagged", 0, 25).transform;
		game.gOverScore = Text("gameOverScore", "Untagged", 0, 30);
		game.gOverScoreT = game.gOverScore.transform;
		game.btnPlay = Button("Restart", 0, 35, camera.transform).transform;
		game.btnSubmit = Button("Submit", -4, 30, camera.transform).transform;
		game.btnleaderboards = Button("leaderboard", 4, 30, camera.transform).transform;
		game.btnQuit = Button("Quit", 0, 40, camera.transform).transform;
	}

	static void Shop()
	{
		GameObject camera = Make("Main Camera", "MainCamera", 0, 0);
		camera.AddComponent<buysomethingScript>().coinText = Text("coinText", "coinCount", 6, 6);
		camera.AddComponent<buystuffScript>();
		// y starts at 3 and drops by 2 before each use, so the five buy buttons sit at y 1, -1,
		// -3, -5 and -7.
		float y = 3;
		foreach (string tag in new[] { "shieldBuy", "dynoBuy", "yetiBuy", "firstPoints", "secondPoints" })
		{
			buttonScript buy = Button(tag, 0, y -= 2);
			// These children are plain objects, not tk2dTextMesh; they differ only in local z, -1
			// for TextMesh1 and 5 for TextMesh3.
			Make("TextMesh1", "Untagged", 0, 0, buy.transform).transform.localPosition = new Vector3(0, 0, -1);
			Make("TextMesh3", "Untagged", 0, 0, buy.transform).transform.localPosition = new Vector3(0, 0, 5);
		}
		Button("lplay", 0, -9);
		Button("drag", 0, 0, camera.transform);
	}

	static GameObject Make(string name, string tag, float x, float y, Transform parent = null)
	{
		// Every object gets a Renderer and an AudioSource, so renderer.enabled and
		// audio.PlayOneShot find a component on any object a script touches.
		var go = new GameObject(name) { tag = tag };
		// The parent is set before localPosition, so x and y are relative to the parent; the other
		// way round, the parent setter would keep the world position and x and y would be world
		// coordinates.
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, 0);
		go.AddComponent<Renderer>();
		go.AddComponent<AudioSource>();
		return go;
	}

	static tk2dTextMesh Text(string name, string tag, float x, float y) => Make(name, tag, x, y).AddComponent<tk2dTextMesh>();

	static buttonScript Button(string tag, float x, float y, Transform camera = null, Transform parent = null)
	{
		GameObject go = Make(tag, tag, x, y, parent);
		// The enabled collider is what lets Host.Touch pick the button by its tag.
		go.AddComponent<Collider>();
		var button = go.AddComponent<buttonScript>();
		button.MCamera = camera;
		button.sound = new AudioClip("click");
		button.noSound = new AudioClip("noCoins");
		return button;
	}

	static Transform Effect(string name)
	{
		GameObject effect = Engine.Prefab(Make(name, "Untagged", 0, 0));
		effect.AddComponent<destroy>();
		return effect.transform;
	}

	static Transform Item(string name, string tag, Transform explosion, Transform poof)
	{
		GameObject item = Engine.Prefab(Make(name, tag, 0, 0));
		item.AddComponent<Collider>();
		// The sprite lets Look report an item hidden once its scale x is 0.
		item.AddComponent<tk2dSprite>();
		var pickup = item.AddComponent<coinCollisionScript>();
		pickup.ding = new AudioClip("ding");
		pickup.hurt = new AudioClip("hurt");
		pickup.yetiSound = new AudioClip("yeti");
		pickup.bust = new AudioClip("bust");
		pickup.shieldUp = new AudioClip("shieldUp");
		pickup.dynoUp = new AudioClip("dynoUp");
		pickup.bombSound = new AudioClip("bomb");
		pickup.shieldDown = new AudioClip("shieldDown");
		pickup.bes = new AudioClip("bombSmall");
		pickup.bombExplosion = explosion;
		pickup.bombExplosionSmall = explosion;
		pickup.poof = poof;
		return item.transform;
	}
}
