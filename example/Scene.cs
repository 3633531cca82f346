// The scene Unity would load: every object the scripts find by name or tag, with the components
// and field values the editor would hold. Art is left blank. Objects are made in an order under
// which every Start finds what it looks for: the LevelManager first, the shop's skins last.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Builds one scene with static helpers that each return the object they create, so calls nest, as
/// in Sprite(Prefab(...)); Build is the only public member.
/// </summary>
public static class Scene
{
	// Where MoveCamera puts the camera for each screen.
	static readonly Vector3 Game = new Vector3(-1.611341f, 1.697464f, 0), LoadOut = new Vector3(-92.75193f, 1.697464f, 0),
		Shop = new Vector3(128.3759f, 1.697464f, 0), Stats = new Vector3(-204.5405f, 1.697464f, 0), Credits = new Vector3(-309.1656f, 0, 0);

	/// <summary>
	/// Builds everything in one pass: prefabs, then managers, camera, round, results, menu,
	/// loadout, stats, credits and shop. Later sections use locals made by earlier ones; for
	/// example, the points prefab goes to both LevelManager and ItemManager, and fireBall goes to
	/// FireSkinPower. Moving a section above something it uses will not compile.
	/// </summary>
	public static void Build(string saveFolder)
	{
		Engine.NewScene();
		// Path.GetFullPath resolves a relative folder against the working directory, so the
		// default "save" becomes "save" under the current directory.
		Application.persistentDataPath = System.IO.Path.GetFullPath(saveFolder);
		// GameManager.WipeSaveData lists *.xml files in this folder with Directory.GetFiles, which
		// throws if the folder does not exist. CreateDirectory does nothing if it already exists.
		System.IO.Directory.CreateDirectory(Application.persistentDataPath);

		// Prefabs
		var deathBall = Sprite(Prefab("DeathBall", "DeathBall"));
		// BallMovement reads this Rigidbody2D in OnEnable and sets a velocity from a random angle,
		// so the rigidbody is added before BallMovement.
		deathBall.AddComponent<Rigidbody2D>();
		// A trigger collider, so BallMovement gets OnTriggerExit2D when it leaves the Border
		// trigger box.
		Circle(deathBall, 0.8f, true);
		// Overrides the field's default of 15. BallMovement.Update keeps the ball at 12, or 6
		// while LevelManager.slowTime is set.
		Add<BallMovement>(deathBall, b => b.speed = 12);

		var scoreText = Prefab("ScoreText");
		// ScoreUp plays automatically for 0.8 seconds; the Value child below starts with empty
		// text.
		Anim(scoreText, "ScoreUp", 0.8f, true);
		scoreText.AddComponent<destroyPowerUpText>();
		Text("Value", Vector3.zero, scoreText.transform, "");

		var points = Sprite(Prefab("Points", "Coin"));
		Circle(points, 1, true);
		// Each Points copy is handed the ScoreText prefab through scoreconfirm.
		Add<PointScript>(points, p => p.scoreconfirm = scoreText);

		var coinSpawn = Prefab("CoinSpawnEffect");
		Sound(coinSpawn, "coinSpawn", 0.4f);
		coinSpawn.AddComponent<ParticleDestroy>();
		// The Sparks particle lasts 0.4 seconds, the same length as the coinSpawn clip.
		Add<ParticleSystem>(Make("Sparks", Vector3.zero, coinSpawn.transform), p => p.duration = 0.4f);
		Make("Pointer", Vector3.zero, coinSpawn.transform).AddComponent<PointParticle>();

		var itemSpawn = Prefab("ItemSpawnEffect");
		itemSpawn.AddComponent<ParticleSystem>();
		itemSpawn.AddComponent<destroyItemParticle>();
		var itemSound = Make("ItemSpawnSound", Vector3.zero, itemSpawn.transform);
		Sound(itemSound, "itemSpawn", 0.5f);
		itemSound.AddComponent<audioDestroy>();

		// Every power-up prefab gets a sprite, a trigger circle of radius 1 and SetBase. The tag
		// is passed separately from the name, so ShieldItem is tagged Shield.
		GameObject PowerUp(string name, string tag)
		{
			var item = Sprite(Prefab(name, tag));
			Circle(item, 1, true);
			item.AddComponent<SetBase>();
			return item;
		}
		var shieldItem = PowerUp("ShieldItem", "Shield");
		var slowItem = PowerUp("SlowTimeItem", "SlowTime");
		var speedItem = PowerUp("SpeedItem", "Speed");
		var bombItem = PowerUp("BombItem", "Bomb");

		var timerBar = Prefab("TimerBar");
		// Not placed in the scene; it is handed to TimerData.powerBar further down.
		Add<PowerBarV2>(timerBar, b => { b.barDisplay = 1; b.pos = new Vector2(20, 80); b.size = new Vector2(200, 20); b.fullTex = Texture("timerFull"); });

		var deathParticle = Prefab("DeathParticle");
		Add<ParticleSystem>(deathParticle, p => p.duration = 1);
		deathParticle.AddComponent<destroyPcParticle>();

		var resurrectParticle = Prefab("ResurrectParticle");
		Add<ParticleSystem>(resurrectParticle, p => p.duration = 1);
		resurrectParticle.AddComponent<destroyAnimation>();

		var fireBall = Prefab("FireBall");
		fireBall.AddComponent<Rigidbody2D>();
		Add<ParticleSystem>(Make("Flames", Vector3.zero, fireBall.transform), p => p.duration = 1);
		fireBall.AddComponent<ParticleDestroy>();
		Make("Trail", Vector3.zero, fireBall.transform).AddComponent<fireParticleDirection>();

		// Each skin is a prefab named name plus "Skin", with a sprite and an Overlay child sprite;
		// its power component is added by the caller. Fire and God need fireBall and
		// resurrectParticle, which is why those prefabs are made above.
		GameObject Skin(string name)
		{
			var skin = Prefab(name + "Skin");
			Sprite(skin);
			Sprite(Make("Overlay", Vector3.zero, skin.transform));
			return skin;
		}
		var defaultSkin = Skin("Default");
		defaultSkin.AddComponent<DefaultSkinPower>();
		var goldSkin = Skin("Gold");
		goldSkin.AddComponent<GoldSkinPower>();
		var fireSkin = Skin("Fire");
		Add<FireSkinPower>(fireSkin, f => f.fireBall = fireBall);
		var godSkin = Skin("God");
		Add<GodSkinPower>(godSkin, g => g.resurrectParticle = resurrectParticle);
		Add<rotateGodBallClouds>(Make("Clouds", Vector3.zero, godSkin.transform), r => r.speed = 45);
		var electricSkin = Skin("Electricity");
		electricSkin.AddComponent<ElectrictySkinPower>();
		var discoSkin = Skin("Disco");
		discoSkin.AddComponent<DiscoSkinPower>();

		// Managers
		var levelManager = Make("LevelManager", Vector3.zero);
		Add<AudioSource>(levelManager, a => a.playOnAwake = false);
		Add<LevelManager>(levelManager, l => { l.deathBall = deathBall; l.pointObject = points; });
		levelManager.AddComponent<GameManager>();
		levelManager.AddComponent<menuManager>();
		// The position in this array is the id passed to AudioBank.RecieveSound. For example,
		// CloseOverlay plays id 1, which is "button". With 15 entries, ids 0 to 14 are valid; any
		// other id is out of range for the list. Reordering changes which sound every caller gets.
		string[] sounds = { "coin", "button", "whoosh", "resurrect", "toWallet", "denied", "play", "results", "equip", "unequip", "sound10", "sound11", "sound12", "skin", "purchase" };
		Add<SoundBank>(levelManager, b => b.li_Sounds = sounds.Select(s => new SoundBank.Sound { name = s, audioClip = new AudioClip(s, 0.5f) }).ToList());
		Make("GoalManager", Vector3.zero).AddComponent<GoalManager>();

		// The MainCamera tag makes Camera.main return this camera, and Host.ScreenPoint uses it to
		// turn object positions into touch points. The camera sits at z -35, in front of
		// everything built here.
		var camera = Make("Main Camera", new Vector3(Game.x, Game.y, -35), null, "MainCamera");
		Add<Camera>(camera, c => c.orthographicSize = 20);
		// The same clip object is both the camera's looping source clip and
		// MoveCamera.mainMenuTheme.
		var menuTheme = new AudioClip("menuTheme", 60);
		Add<AudioSource>(camera, a => { a.clip = menuTheme; a.loop = true; a.volume = 0.2f; });
		Add<MoveCamera>(camera, m => m.mainMenuTheme = menuTheme);
		camera.AddComponent<MainTrackFade>();
		camera.AddComponent<OnTouchDown>();
		camera.AddComponent<turnonMenu>();

		var classes = Make("Classes", Vector3.zero);
		// Fuseboxx.Start calls the static PurchaseManagerAndroid.Init.
		classes.AddComponent<PurchaseManagerAndroid>();
		classes.AddComponent<Fuseboxx>();
		classes.AddComponent<LeaderBoardManager>();

		// The round: bases, player, border, ball spawns and the in-game GUI
		var bases = Make("Tidy_Base", Game);
		// These offsets are added to Game. For example, Base1 ends up at (-1.611341, -7.302536,
		// 0). Each base is tagged PointSpawner and parented under Tidy_Base.
		Vector3[] basePlaces = { new Vector3(0, -9), new Vector3(-15, -2), new Vector3(15, -2), new Vector3(-9, 10), new Vector3(9, 10) };
		for (int i = 0; i < basePlaces.Length; i++)
		{
			var place = Make("Base" + (i + 1), Game + basePlaces[i], bases.transform, "PointSpawner");
			Sprite(place);
			place.AddComponent<SpawnerData>();
		}

		// Starts on Base1, one unit nearer the camera. BombRadiusMove finds it by the name "PC",
		// so the name must stay.
		var pc = Make("PC", Game + basePlaces[0] + new Vector3(0, 0, -1), null, "Player");
		Sprite(pc);
		pc.AddComponent<Rigidbody2D>();
		Circle(pc, 1.2f, false);
		Sprite(Make("Shield", Vector3.zero, pc.transform), false);
		Sprite(Make("pcAnimation", Vector3.zero, pc.transform));
		// The Tutorial text is made before PCMovement so the lambda can assign it.
		var tutorial = Text("Tutorial", Game + new Vector3(0, 4), null, "Tap a base to fly there");
		Add<PCMovement>(pc, p =>
		{
			// A chained assignment sets both speed and storeSpeed to 40.
			p.tutorial = tutorial; p.ps_DeathScene = deathParticle; p.speed = p.storeSpeed = 40; p.DashSpeed = 80;
			p.standardMusic = new AudioClip("inGameTheme", 60); p.discoMusic = new AudioClip("discoTheme", 60);
		});

		Make("InputPosition", Vector3.zero);
		// SafeZonePulse and SlowTimeRing both start on Base1, where the PC starts.
		var pulse = Make("SafeZonePulse", Game + basePlaces[0]);
		pulse.AddComponent<MeshRenderer>();
		Add<SafeZonePulse>(pulse, s => { s.MaxSize = 4; s.sizeCooldown = 0.05f; s.scaleIncrease = 0.5f; });
		var ring = Make("SlowTimeRing", Game + basePlaces[0]);
		ring.AddComponent<LineRenderer>();
		Add<CircleRenderer>(ring, c => { c.segments = 36; c.xradius = c.yradius = 3; });

		var border = Make("Border", Game);
		// BallMovement halves this size to (30, 17). A ball leaving at an x offset of 31 from
		// Border has velocity.x set to -|vx|, which turns it back toward the middle; the y axis
		// works the same way.
		Add<BoxCollider2D>(border, b => { b.size = new Vector2(60, 34); b.isTrigger = true; });
		// All four spawn offsets lie inside the Border half-extents of 30 and 17.
		Vector3[] ballPlaces = { new Vector3(-26, -13), new Vector3(24, -13), new Vector3(-26, 15), new Vector3(24, 15) };
		foreach (var place in ballPlaces) Make("BallSpawn", Game + place, null, "BallSpawns");

		// While active, BombRadiusMove moves this object onto the PC and, 3 seconds after
		// OnEnable, clears LevelManager.bombActive and deactivates itself. The radius-8 trigger is
		// what deactivates DeathBall-tagged objects it touches.
		var bombRadius = Make("BombRadius", Game);
		Sprite(bombRadius);
		Circle(bombRadius, 8, true);
		bombRadius.AddComponent<BombRadiusMove>();

		Text("Score", Game + new Vector3(0, 18), null, "0");
		Make("TextSpawn", Game);
		// pointTarget sits at the same spot as the Score text.
		Make("pointTarget", Game + new Vector3(0, 18));
		var label = Make("TextMesh", Game + new Vector3(0, 13));
		Sprite(label, false);
		Add<TextScaling>(label, t =>
		{
			t.enlargeCooldown = 0.02f; t.scaleIncrease = 0.1f; t.maxScale = 2;
			t.Shield = new Sprite { name = "ShieldLabel" }; t.SlowDown = new Sprite { name = "SlowTimeLabel" };
			t.Speed = new Sprite { name = "SpeedLabel" }; t.Bomb = new Sprite { name = "BombLabel" };
		});
		Add<TimerData>(Make("TimerData", Game + new Vector3(-25, 18)), t => t.powerBar = timerBar);
		Add<powerBar>(Make("BombGauge", Game), b =>
		{
			b.pos = new Vector2(20, 40); b.size = new Vector2(200, 20);
			b.emptyTex = Texture("gaugeEmpty"); b.fullTex = Texture("gaugeFull"); b.gaugeGold = Texture("gaugeGold");
		});
		// Made with its sprite renderer off, so Host.Show reports it as hidden.
		Sprite(Make("ItemSpawnTimer", Game + new Vector3(25, 13)), false);

		var itemArea = Make("ItemAreaGUI", Game + new Vector3(-28, 18));
		// Neither clip plays on its own, because playAutomatically is false.
		Add<Animation>(itemArea, a =>
		{
			a.playAutomatically = false;
			a.clips.Add(new AnimationClip("ItemHolderDropDown", 0.5f));
			a.clips.Add(new AnimationClip("ItemHolderGoUp", 0.5f));
		});
		string[] lights = { "shieldLight", "clockLight", "DashLight", "Bomblight" };
		for (int i = 0; i < lights.Length; i++)
		{
			// Light i sits 3i units right of ItemAreaGUI and 3 units down.
			var light = Make(lights[i], itemArea.transform.position + new Vector3(i * 3, -3), itemArea.transform);
			Sprite(light, false);
			light.AddComponent<LightPulse>();
		}
		// The loadout boxes use these with slot i, so box i's symbol sits at ItemAreaGUI plus (3i,
		// -6). NotSelected adds 0.1 on z, one tenth of a unit further from the camera than the
		// symbol.
		GameObject Symbol(string name, int slot) => Sprite(Make(name, itemArea.transform.position + new Vector3(slot * 3, -6), itemArea.transform), false);
		GameObject NotSelected(string name, int slot) => Sprite(Make(name, itemArea.transform.position + new Vector3(slot * 3, -6, 0.1f), itemArea.transform));

		Button<pauseScript>("PauseButton", Game + new Vector3(30, 18));
		// The pause menu is at z -6 and its ResumeButton child at z -7, both nearer the camera
		// than the round.
		var pauseMenu = Make("PauseMenu", Game + new Vector3(0, 0, -6));
		Sprite(pauseMenu);
		Button<ResumeButton>("ResumeButton", Game + new Vector3(0, 0, -7), pauseMenu.transform);

		Add<ItemManager>(Make("ItemManager", Vector3.zero), m =>
		{
			m.Shield = shieldItem; m.SlowTime = slowItem; m.Speed = speedItem; m.Bomb = bombItem; m.pointObject = points;
			m.spawnAnimation = itemSpawn; m.coinSpawnAnimation = coinSpawn; m.jumpAmountLimit = 3; m.lowRandom = 0; m.highRandom = 5;
		});

		// Results screen, over the round
		var results = Make("Tidy_ResultsScreen", Game + new Vector3(0, 0, -5));
		Sprite(results);
		var onResults = results.transform;
		Anim(Text("ScoreFromGame", Game + new Vector3(-12, 9, -5), onResults, "0"), "ScoreFromGame", 1, false);
		var coinsFromGame = Text("CoinsFromGame", Game + new Vector3(12, 9, -5), onResults, "0");
		Anim(coinsFromGame, "CoinsToWallet", 1, false);
		Sprite(Make("CoinsFromGameIcon", Game + new Vector3(16, 9, -5), coinsFromGame.transform));
		Text("CoinsResults", Game + new Vector3(24, 17, -5), onResults, "").AddComponent<UpdateMoneyGUI>();
		Sprite(Make("CoinsGreenResults", Game + new Vector3(24, 17, -5.1f), onResults), false);
		Text("GoalResultsScreen", Game + new Vector3(0, 2, -5), onResults, "");
		Text("ResultsEarnText", Game + new Vector3(0, -1, -5), onResults, "");
		Anim(Sprite(Make("GoalTickAnimation", Game + new Vector3(16, 2, -5), onResults)), "GoalTick", 1, false);
		var newParent = Make("newAnimationParent", Game + new Vector3(-12, 14, -5), onResults);
		Anim(Sprite(Make("NewIcon", Game + new Vector3(-12, 14, -5), newParent.transform)), "NewHighScore", 1.5f, false);
		// All eight sprites share one position.
		foreach (var egg in new[] { "Under10_01", "Under10_02", "Over10_01", "Over10_02", "Over20_01", "Over20_02", "Over50_01", "Over50_02" })
			Sprite(Make(egg, Game + new Vector3(0, 5, -5), onResults));
		// HomeButton is added next to SkipResults on the same button.
		var home = Button<SkipResults>("HomeButton", Game + new Vector3(-20, -12, -5), onResults, s => s.buttonName = "Home");
		home.AddComponent<HomeButton>();
		Button<toLoadOut>("toLoadOut", Game + new Vector3(-7, -12, -5), onResults, t => { t.buttonName = "Home"; t.addresultsEarly = true; t.trackAds = true; });
		Button<SkipResults>("SkipResults", Game + new Vector3(7, -12, -5), onResults, s => { s.buttonName = "Play"; s.trackAd = true; }).AddComponent<reloadApp>();
		Button<skipGoalButton>("SkipGoalButton", Game + new Vector3(20, -1, -5), onResults, s => s.cost = 50);

		// Main menu
		var menu = Make("PlaneMenu", Game + new Vector3(0, 0, 1));
		Sprite(menu);
		var onMenu = menu.transform;
		Button<ShopButton>("PlayMenuButton", Game + new Vector3(0, 6, -1), onMenu, b => b.setState = "LoadOut");
		Button<ShopButton>("ShopMenuButton", Game + new Vector3(0, 1, -1), onMenu, b => b.setState = "Shop");
		Button<ShowLeaderboard>("LeaderboardButton", Game + new Vector3(0, -4, -1), onMenu);
		Button<ShopButton>("StatsButton", Game + new Vector3(-21, -12, -1), onMenu, b => b.setState = "Stats");
		Button<ShopButton>("CreditsButton", Game + new Vector3(-7, -12, -1), onMenu, b => b.setState = "Credits");
		// The music and sound buttons keep their colliders but start with their sprites off. Only
		// MusicButton has isMusic set.
		Button<audioButton>("MusicButton", Game + new Vector3(7, -12, -1), onMenu, a => a.isMusic = true).GetComponent<SpriteRenderer>().enabled = false;
		Button<audioButton>("SoundButton", Game + new Vector3(21, -12, -1), onMenu).GetComponent<SpriteRenderer>().enabled = false;
		Text("WalletMenu", Game + new Vector3(24, 17, -1), onMenu, "").AddComponent<UpdateMoneyGUI>();
		Sprite(Make("CoinsGreenHome", Game + new Vector3(24, 17, -1.1f), onMenu), false);
		// Bouncing balls behind the buttons, walls at the view's edge, a zone that colours them
		var walls = new[] { (new Vector3(-34, 1), new Vector3(1, 40, 4)), (new Vector3(31, 1), new Vector3(1, 40, 4)), (new Vector3(0, 19), new Vector3(70, 1, 4)), (new Vector3(0, -17), new Vector3(70, 1, 4)) };
		foreach (var (place, size) in walls) Add<BoxCollider>(Make("MenuWall", Game + place + new Vector3(0, 0, 3), onMenu), b => b.size = size);
		var enter = new Material { color = new Color(1, 0.3f, 0.3f) };
		var exit = new Material();
		var zone = Make("MenuColourZone", Game + new Vector3(0, 0, 3), onMenu);
		Add<colorChangeOnMenu>(zone, c => { c.enterMaterial = enter; c.exitMaterial = exit; });
		Add<BoxCollider2D>(zone, b => { b.size = new Vector2(20, 12); b.isTrigger = true; });
		// Ball i sits at (-20 + 18i, -8 + 7i, 3) from Game: (-20, -8), (-2, -1) and (16, 6). Its X
		// rotation is -35, -10 and 15 degrees.
		for (int i = 0; i < 3; i++)
		{
			var ball = Make("MenuBall", Game + new Vector3(-20 + i * 18, -8 + i * 7, 3), null, "menuDeathBall");
			ball.transform.rotation = Quaternion.Euler(-35 + i * 25, 90, 0);
			ball.AddComponent<BoxCollider>();
			Circle(ball, 0.5f, false);
			Make("BallMesh", ball.transform.position, ball.transform).AddComponent<MeshRenderer>();
			ball.AddComponent<BallBounceJava>();
			ball.AddComponent<LockRotation>();
		}

		// Loadout
		var coinBorderRed = Sprite(Make("CoinBoarderRed", LoadOut + new Vector3(24, 17, -1)), false);
		Sprite(Make("CoinBoarderGreen", LoadOut + new Vector3(24, 17, -1.1f)), false);
		Text("WalletLoadOut", LoadOut + new Vector3(24, 17, -1), null, "").AddComponent<UpdateMoneyGUI>();
		Button<backtoMenuButton>("LoadOutBackButton", LoadOut + new Vector3(-28, 16, -1), null, b => b.trackAds = true);
		Button<PlayButton>("Play", LoadOut + new Vector3(0, -11, -1));
		// Box i sits at x = -24 + 12i, giving -24, -12, 0 and 12. Its GUI names come from Replace,
		// so ShieldBox gives ShieldSymbol and ShieldNotSelected.
		var boxes = new[] { ("ShieldBox", shieldItem, 100f), ("SlowTimeBox", slowItem, 150f), ("SpeedBox", speedItem, 150f), ("BombBox", bombItem, 200f) };
		for (int i = 0; i < boxes.Length; i++)
		{
			var (name, item, cost) = boxes[i];
			var symbol = Symbol(name.Replace("Box", "Symbol"), i);
			var notSelected = NotSelected(name.Replace("Box", "NotSelected"), i);
			var box = Button<EquipItem>(name, LoadOut + new Vector3(-24 + i * 12, 4, -1), null, e => { e.item = item; e.Cost = cost; e.guiSymbol = symbol; e.guiNotSelected = notSelected; });
			box.tag = "LoadOutBtn";
			// Button gives every collider 10x4x1; the loadout boxes replace it with 8x8x1 and hide
			// the button sprite.
			box.GetComponent<BoxCollider>().size = new Vector3(8, 8, 1);
			box.GetComponent<SpriteRenderer>().enabled = false;
			Sprite(Make("BoxOutline", box.transform.position, box.transform), false);
			// The cost text "100" comes from "" + 100f. Its MeshRenderer starts off.
			Text("TextBlue", box.transform.position + new Vector3(0, -5), box.transform, "" + cost).GetComponent<MeshRenderer>().enabled = false;
			Sprite(Make("WhiteBorder", box.transform.position, box.transform));
		}
		// x 24 is the slot after the four boxes: -24 + 12 × 4.
		Button<bombButton>("BombButton", LoadOut + new Vector3(24, 4, -1)).GetComponent<SpriteRenderer>().enabled = false;

		// Stats and credits
		Button<backtoMenuButton>("StatsBackButton", Stats + new Vector3(-28, 16, -1));
		Button<WipeData>("WipeDataButton", Stats + new Vector3(0, -10, -1));
		Button<backtoMenuButton>("CreditsBackButton", Credits + new Vector3(-28, 16, -1));
		Button<MoreGames>("MoreGamesButton", Credits + new Vector3(0, -10, -1));

		// Shop: tabs, the sliding holder of skins, the coins box, the scroll strips
		Make("Shop", Shop).AddComponent<ShopPanelManager>();
		Sprite(Make("CoinBoarderRedShop", Shop + new Vector3(24, 17, -1)), false);
		Sprite(Make("CoinsGreenShop", Shop + new Vector3(24, 17, -1.1f)), false);
		Text("WalletShop", Shop + new Vector3(24, 17, -1), null, "").AddComponent<UpdateMoneyGUI>();
		Button<backtoMenuButton>("ShopBackButton", Shop + new Vector3(-28, 16, -1));
		Make("ShopPos1", Shop);
		Make("ShopPos2", Shop + new Vector3(-30, 0));
		var holder = Make("ShopHolder", Shop);
		holder.AddComponent<ShopMovementV2>();
		// coinsMenu holds the CoinsBox child, not the CoinsMenu object made inline.
		// SetActive(false) below therefore hides CoinsBox with its button, strip and scroll box,
		// and leaves CoinsMenu active.
		var coinsMenu = Make("CoinsBox", Shop, Make("CoinsMenu", Shop).transform);
		Button<increaseCoins>("CoinsButton", Shop + new Vector3(0, 5, -1), coinsMenu.transform);
		var coinStrip = Make("CoinStrip", Shop + new Vector3(0, -6, -1), coinsMenu.transform);
		var box2 = Make("ScrollBoxV2", coinStrip.transform.position, coinStrip.transform);
		Add<ScrollBoxV2>(box2, s => s.target = coinStrip.transform);
		box2.AddComponent<BoxCollider>().size = new Vector3(30, 4, 1);
		coinsMenu.SetActive(false);
		// Each tab is a shopChangeButtons button pointing at its own box and the other tab's box,
		// with a ButtonPressed child sprite. setactive is false for SkinsTab and true for
		// CoinsTab.
		GameObject Tab(string name, string shows, string other, GameObject box, GameObject otherBox, bool hidePressed, float x)
		{
			var tab = Button<shopChangeButtons>(name, Shop + new Vector3(x, 16, -1), null, t =>
			{ t.changeShop = shows; t.otherButton = other; t.buttonScrollBox = box; t.otherButtonScrollBox = otherBox; t.setactive = hidePressed; });
			Sprite(Make("ButtonPressed", tab.transform.position, tab.transform));
			return tab;
		}
		Tab("SkinsTab", "Skins", "CoinsTab", holder, coinsMenu, false, -16);
		Tab("CoinsTab", "Coins", "SkinsTab", coinsMenu, holder, true, -4);
		// Each arrow's SendMessage word names the opposite direction of its own name, and each
		// holds the other arrow in otherArrow. Only the right arrow starts active.
		var right = Button<MenuMoveButtons>("ArrowRight", Shop + new Vector3(32, 2, -1), null, b => b.SendMessage = "MoveLeft");
		var left = Button<MenuMoveButtons>("ArrowLeft", Shop + new Vector3(-32, 2, -1), null, b => b.SendMessage = "MoveRight");
		// The chained assignment gives both colliders the same 4x4x1 size; each receives its own
		// copy of the struct.
		right.GetComponent<BoxCollider>().size = left.GetComponent<BoxCollider>().size = new Vector3(4, 4, 1);
		right.GetComponent<MenuMoveButtons>().otherArrow = left;
		left.GetComponent<MenuMoveButtons>().otherArrow = right;
		right.AddComponent<disableArrows>();
		left.AddComponent<disableArrows>();
		left.SetActive(false);
		// scrollBar, ScrollArea, FireParent and SkinsBox are children of ShopHolder, so they move
		// with it.
		var bar = Make("scrollBar", Shop + new Vector3(-14, -14, -1), holder.transform);
		bar.AddComponent<scrollBar>();
		bar.AddComponent<BoxCollider>().size = new Vector3(20, 3, 1);
		var strip = Make("ScrollArea", Shop + new Vector3(14, -14, -1), holder.transform);
		// The three stops lie 8 units left of, on and 8 units right of the strip, and go to
		// scollBoxV3 as an array in that order.
		var stops = new[] { -8, 0, 8 }.Select(x => Make("ScrollStop", strip.transform.position + new Vector3(x, 0), strip.transform)).ToArray();
		var box3 = Make("scollBoxV3", strip.transform.position, strip.transform);
		Add<scollBoxV3>(box3, s => s.movePoints = stops);
		box3.AddComponent<resetPowers>();
		box3.AddComponent<BoxCollider>().size = new Vector3(20, 3, 1);
		var fireParent = Make("FireParent", Shop + new Vector3(30, -14, -1), holder.transform);
		Sprite(fireParent);
		Button<FireSkin>("FirePreviewButton", Shop + new Vector3(30, -10, -1), holder.transform).GetComponent<SpriteRenderer>().enabled = false;

		var skinsBox = Make("SkinsBox", Shop, holder.transform);
		var skins = new[] { ("Default", defaultSkin, 0f), ("Gold", goldSkin, 500f), ("Fire", fireSkin, 750f), ("God", godSkin, 1000f), ("Electricity", electricSkin, 1250f), ("Disco", discoSkin, 1500f) };
		for (int i = 0; i < skins.Length; i++)
		{
			var (name, prefab, cost) = skins[i];
			// Tile i sits at x = -25 + 10i, from -25 to 25.
			var tile = Make(name + "SkinTile", Shop + new Vector3(-25 + i * 10, 3), skinsBox.transform);
			Sprite(tile);
			// Add runs this lambda before the loop moves on, so i still has this pass's value.
			// Only Default (i == 0, cost 0) starts as "Equipped"; every other skin starts as "Not
			// Purchased".
			Add<BuySkin>(tile, b => { b.cost = cost; b.skinName = name; b.playerSprite = prefab; b.deathParticle = deathParticle; b.state = i == 0 ? "Equipped" : "Not Purchased"; });
			Sprite(Make("Equipped", tile.transform.position + new Vector3(0, 3), tile.transform));
			Sprite(Make("Purchased", tile.transform.position + new Vector3(0, 3), tile.transform));
			Text("Cost", tile.transform.position + new Vector3(0, -4), tile.transform, "" + cost);
			Sprite(Make("Coin", tile.transform.position + new Vector3(3, -4), tile.transform));
			Button<ShowOverlay>(name + "SkinButton", tile.transform.position + new Vector3(0, 0, -1), tile.transform).GetComponent<BoxCollider>().size = new Vector3(8, 8, 1);
			// Every tile gets its own PopUp, but all six sit at the same point at z -10.
			var popUp = Make("PopUp", Shop + new Vector3(0, 0, -10), tile.transform);
			Sprite(popUp);
			Text("PopUpText", Shop + new Vector3(0, 6, -10), popUp.transform, "Unlock " + name + "?");
			Text("PopUpText_Equip", Shop + new Vector3(0, 6, -10.1f), popUp.transform, "Equip " + name);
			Sprite(Make("Coin", Shop + new Vector3(6, -5, -10), popUp.transform));
			var buy = Button<BuyButton>("PopUpText_COST", Shop + new Vector3(0, -5, -10), popUp.transform);
			buy.AddComponent<TextMesh>().text = "" + cost;
			Sprite(Make("Coin", buy.transform.position + new Vector3(4, 0), buy.transform));
			// CloseOverlay deactivates its parent, so ClosePopUp must stay a direct child of the
			// PopUp.
			Button<CloseOverlay>("ClosePopUp", Shop + new Vector3(14, 8, -10), popUp.transform);
		}
	}

	/// <summary>
	/// The position is set before the parent, and Unity's parent setter keeps world position, so
	/// every position passed to Make is a world position.
	/// </summary>
	static GameObject Make(string name, Vector3 position, Transform parent = null, string tag = "Untagged")
	{
		var go = new GameObject(name) { tag = tag };
		go.transform.position = position;
		if (parent != null) go.transform.parent = parent;
		return go;
	}

	static GameObject Prefab(string name, string tag = "Untagged") => Engine.MakePrefab(Make(name, Vector3.zero, null, tag));

	/// <summary>
	/// Runs set right after AddComponent, so every field is filled in before Build continues.
	/// </summary>
	static T Add<T>(GameObject go, Action<T> set) where T : Component
	{
		var c = go.AddComponent<T>();
		set(c);
		return c;
	}

	static GameObject Sprite(GameObject go, bool shown = true)
	{
		var sprite = go.AddComponent<SpriteRenderer>();
		// The sprite takes the object's name, so Host.Show prints that name. When shown is false,
		// only the renderer is disabled, and Host.Show reports the object as hidden.
		sprite.sprite = new Sprite { name = go.name };
		sprite.enabled = shown;
		return go;
	}

	static GameObject Text(string name, Vector3 position, Transform parent, string text)
	{
		var go = Make(name, position, parent);
		// To hide a Text object, disable this MeshRenderer, as the loadout cost text does.
		go.AddComponent<MeshRenderer>();
		go.AddComponent<TextMesh>().text = text;
		return go;
	}

	/// <summary>
	/// OnMouseDown needs a collider on the object, as CloseOverlay relies on. Every button
	/// therefore gets a 10x4x1 BoxCollider, which callers may resize afterwards.
	/// </summary>
	static GameObject Button<T>(string name, Vector3 position, Transform parent = null, Action<T> set = null) where T : MonoBehaviour
	{
		var go = Sprite(Make(name, position, parent));
		go.AddComponent<BoxCollider>().size = new Vector3(10, 4, 1);
		var script = go.AddComponent<T>();
		set?.Invoke(script);
		return go;
	}

	static void Circle(GameObject go, float radius, bool trigger) => Add<CircleCollider2D>(go, c => { c.radius = radius; c.isTrigger = trigger; });

	/// <summary>
	/// Returns the object so calls can be chained, as with the ScoreFromGame text.
	/// </summary>
	static GameObject Anim(GameObject go, string clip, float length, bool auto)
	{
		Add<Animation>(go, a => { a.clip = new AnimationClip(clip, length); a.playAutomatically = auto; });
		return go;
	}

	static void Sound(GameObject go, string clip, float length) => Add<AudioSource>(go, a => a.clip = new AudioClip(clip, length));

	/// <summary>
	/// Each texture is 1x1 pixels and named.
	/// </summary>
	static Texture2D Texture(string name) => new Texture2D(1, 1) { name = name };
}
