// One short test per job in JOBS.md, played as a player would.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class Jobs
{
	const float GameX = -1.611341f, LoadOutX = -92.75193f, ShopX = 128.3759f;

	[Fact]
	public void J01_StartShowsMainMenuWithSavedWallet()
	{
		P.Start(1, P.Saved("Coins f 750"));
		Assert.True(P.Shown("PlaneMenu"));
		foreach (var n in new[] { "PC", "Base1", "Border", "Tidy_ResultsScreen" }) Assert.False(P.O(n).activeInHierarchy, n);
		P.Cam(GameX);
		Assert.Equal("Default", P.PC.skinChosen);
		Assert.Equal("PC", P.O("DefaultSkin(Clone)").transform.parent.name);
		Assert.True(P.C<AudioSource>("Main Camera").isPlaying);
		Assert.Equal("750", P.Text("WalletMenu"));
		P.NoErrors();
	}

	[Fact]
	public void J02_StateButtonsOpenScreensAndBackButtonsReturn()
	{
		P.Start();
		foreach (var (open, back, x) in new[] { ("PlayMenuButton", "LoadOutBackButton", LoadOutX), ("ShopMenuButton", "ShopBackButton", ShopX),
			("StatsButton", "StatsBackButton", -204.5405f), ("CreditsButton", "CreditsBackButton", -309.1656f) })
		{
			P.Tap(open);
			P.Cam(x);
			P.Tap(back);
			Assert.Equal("MainMenu", P.State);
			P.Cam(GameX);
			Assert.True(P.Shown("PlaneMenu"));
		}
		Assert.True(PlayerPrefs.HasKey("Coins"));
		P.O("PlaneMenu").SetActive(false);
		Engine.Frame();
		Assert.True(P.Shown("PlaneMenu"));
		P.NoErrors();
	}

	[Fact]
	public void J03_LoadoutPaysPaysBackAndRefundsOnLeaving()
	{
		P.Start(1, P.Saved("Coins f 250"));
		P.Tap("PlayMenuButton");
		P.Tap("ShieldBox");
		Assert.Equal(150, GameManager.Money);
		Assert.Equal(1, P.GM.perkedUsed);
		Assert.True(P.Shown("ShieldBox") && P.Shown("ShieldSymbol"));
		P.Tap("ShieldBox");
		Assert.Equal(250, GameManager.Money);
		Assert.Equal(0, P.GM.perkedUsed);
		Assert.False(P.Shown("ShieldSymbol"));
		P.C<EquipItem>("BombBox").guiSymbol = null;
		P.Tap("BombBox");
		int denied = P.Count(": denied");
		P.Tap("SlowTimeBox");
		Assert.Equal(50, GameManager.Money);
		Assert.False(P.Shown("SlowTimeBox"));
		Assert.True(P.Shown("CoinBoarderRed"));
		Assert.Equal(denied + 1, P.Count(": denied"));
		P.Tap("BombButton");
		Assert.True(P.LM.bombEquipped);
		P.Tap("BombButton");
		Assert.False(P.LM.bombEquipped);
		P.Tap("LoadOutBackButton");
		Assert.Equal(250, GameManager.Money);
		P.NoErrors();
	}

	[Fact]
	public void J04_RoundStartsAndACoinIsTaken()
	{
		P.Start();
		P.Tap("PlayMenuButton");
		P.Tap("Play");
		Assert.Equal("LoadOut", P.State);
		P.Wait(0.25f);
		Assert.Equal("InGame", P.State);
		foreach (var n in new[] { "PC", "Base1", "Border", "Tutorial" }) Assert.True(P.O(n).activeInHierarchy, n);
		Assert.True(P.C<Animation>("ItemAreaGUI").isPlaying);
		Assert.True(P.Until(() => P.O("Points(Clone)"), 1));
		var coin = P.O("Points(Clone)");
		Assert.False(coin.GetComponent<SpriteRenderer>().enabled);
		Assert.True(P.Until(() => coin.GetComponent<SpriteRenderer>().enabled, 1));
		var at = coin.transform.position;
		Assert.True(P.TakeCoin());
		P.Near(at, P.O("PC").transform.position);
		Assert.False(P.O("Tutorial").activeSelf);
		Assert.Equal("+10", P.O("ScoreText(Clone)").GetComponentInChildren<TextMesh>().text);
		Assert.Equal("1", P.Text("Score"));
		Assert.Equal(1, P.LM.streak);
		Assert.Equal(10, P.LM.moneyEarnedInRound);
		Assert.True(P.Logged("Audio LevelManager: coin"));
		Assert.Single(P.Balls);
		P.NoErrors();
	}

	[Fact]
	public void J05_DeathShowsResultsCountsCoinsAndKeepsHighScore()
	{
		P.Start();
		P.Round();
		P.Die();
		Assert.NotNull(P.O("DeathParticle(Clone)"));
		Assert.False(P.O("PC").activeSelf);
		Assert.True(P.Shown("Tidy_ResultsScreen"));
		int score = P.LM.score;
		float earned = P.LM.moneyEarnedInRound;
		Assert.True(score > 0);
		P.Counted();
		Engine.Frame();
		Assert.Equal("" + score, P.Text("ScoreFromGame"));
		Assert.Equal("" + earned, P.Text("CoinsFromGame"));
		Assert.Equal(earned + 100, GameManager.Money); // the first goal, a new high score, pays 100
		Assert.Equal("" + GameManager.Money, P.Text("CoinsResults"));
		Assert.Equal(GameManager.Money, PlayerPrefs.GetFloat("Coins"));
		Assert.Equal(score, P.GM.highScore);
		Assert.Equal(score, PlayerPrefs.GetFloat("HighScore"));
		Assert.True(P.O("newAnimationParent").activeSelf);
		LevelManager.flashRed = true;
		Assert.True(P.Until(() => P.C<SpriteRenderer>("CoinsGreenResults").color.a > 0.5f, 1));
		P.NoErrors();
	}

	[Fact]
	public void J06_HomeAddsCoinsOnceResetsRoundAndPlayStartsAgain()
	{
		P.Start(2);
		P.Round();
		P.Die();
		P.Wait(0.1f);
		float wallet = GameManager.Money, earned = P.LM.moneyEarnedInRound;
		P.Tap("HomeButton");
		Assert.Equal(wallet + earned, GameManager.Money);
		P.Wait(3);
		Assert.Equal(wallet + earned, GameManager.Money);
		Assert.Equal("LoadOut", P.State);
		P.Cam(LoadOutX);
		Assert.Equal(0, P.LM.score);
		Assert.Equal("0", P.Text("Score"));
		Assert.Empty(P.Balls);
		P.Near(P.O("Base1").transform.position, P.O("PC").transform.position);
		Assert.False(P.Shown("shieldLight") || P.Shown("Bomblight"));
		Assert.True(P.Shown("ShieldNotSelected"));
		Assert.All(P.LM.pointSpawns, b => Assert.False(b.GetComponent<SpawnerData>().isTaken, b.name));
		P.Tap("Play");
		Assert.True(P.Until(() => P.State == "InGame", 1));
		Assert.True(P.TakeCoin());
		Assert.True(P.LM.score > 0);
		P.NoErrors();
	}

	[Fact]
	public void J07_PauseStopsBallsScoringAndTapsUntilResume()
	{
		P.Start();
		P.Round();
		Assert.True(P.TakeCoin());
		var ball = P.Balls.Single();
		P.Tap("PauseButton");
		Assert.True(P.Shown("PauseMenu"));
		var (ballAt, pcAt) = (ball.transform.position, P.O("PC").transform.position);
		P.Fly(P.O("Points(Clone)").transform.position);
		P.Wait(1);
		Assert.Equal(ballAt, ball.transform.position);
		Assert.Equal(pcAt, P.O("PC").transform.position);
		Assert.Equal(1, P.LM.score);
		P.Tap("ResumeButton");
		Assert.False(P.O("PauseMenu").activeSelf);
		Assert.Equal(12, ball.GetComponent<Rigidbody2D>().velocity.magnitude, 2);
		P.NoErrors();
	}

	[Fact]
	public void J08_PowerUpsAppearAndEachDoesItsWork()
	{
		P.Start(3, P.Saved("Coins f 600"));
		P.Round("ShieldBox", "SlowTimeBox", "SpeedBox", "BombBox");
		string[] names = { "ShieldItem", "SlowTimeItem", "SpeedItem", "BombItem" };
		var taken = new System.Collections.Generic.HashSet<string>();
		int most = 0;
		P.Watch = () => most = System.Math.Max(most, names.Count(n => P.O(n + "(Clone)")));
		float end = Time.time + 90;
		while (taken.Count < 4 && P.State == "InGame" && Time.time < end)
		{
			var items = names.Select(n => P.O(n + "(Clone)")).Where(g => g).ToList();
			if (items.Count == 0) { if (!P.TakeCoin()) Engine.Frame(); continue; }
			Assert.True(P.Until(() => !P.LM.PC.GetComponent<PCMovement>().moving, 2));
			var item = items[0];
			string name = item.name.Replace("Item(Clone)", "");
			GUI.drawn.Clear();
			P.Fly(item.transform.position);
			if (!P.Until(() => !item, 2)) continue;
			taken.Add(name);
			Engine.Frame();
			Assert.Contains(GUI.drawn, d => d.texture.name == "timerFull" && d.width == 200);
			Assert.Equal(name + "Label", P.C<SpriteRenderer>("TextMesh").sprite.name);
			Assert.True(P.Shown(new[] { "shieldLight", "clockLight", "DashLight", "Bomblight" }[System.Array.IndexOf(names, name + "Item")]));
			if (name == "Shield") Assert.True(P.LM.turnShieldOn && P.Shown("Shield"));
			if (name == "SlowTime")
			{
				Engine.Frame();
				Assert.True(P.C<LineRenderer>("SlowTimeRing").enabled);
				Assert.All(P.Balls, b => Assert.Equal(6, b.GetComponent<Rigidbody2D>().velocity.magnitude, 1));
				Assert.True(P.Until(() => !P.LM.slowTime, 4));
			}
			if (name == "Speed")
			{
				Assert.Equal(P.PC.DashSpeed, P.PC.speed);
				P.Fly(P.O(P.PC.pcTarget.name == "Base1" ? "Base2" : "Base1").transform.position);
				Assert.True(P.Until(() => P.PC.speed == P.PC.storeSpeed, 2));
			}
			if (name == "Bomb")
			{
				Engine.Frame();
				Assert.True(P.O("BombRadius").activeInHierarchy);
				Assert.False(P.C<AudioSource>("Main Camera").isPlaying);
				Assert.True(P.Until(() => !P.O("BombRadius").activeSelf, 4));
			}
		}
		Assert.Equal(4, taken.Count);
		Assert.Equal(2, most);
		P.NoErrors();
	}

	[Fact]
	public void J09_GoalsShowPayAdvanceSkipAndStaySaved()
	{
		P.Start();
		P.Round();
		P.Die();
		P.Wait(0.1f);
		Assert.Equal("Set a new high score", P.Text("GoalResultsScreen"));
		Assert.Equal("100", P.Text("ResultsEarnText"));
		Assert.True(P.Shown("GoalTickAnimation"));
		P.Counted();
		P.Tap("HomeButton");
		P.Wait(0.5f);
		Assert.Equal(2, GoalManager.goalID);
		P.Round();
		P.Die();
		Assert.Equal("Take a power-up into a round", P.Text("GoalResultsScreen"));
		Assert.False(P.O("GoalTickAnimation").activeSelf);
		P.Counted();
		float wallet = GameManager.Money;
		P.Tap("SkipGoalButton");
		Assert.Equal(wallet - 50, GameManager.Money);
		Assert.Equal(3, GoalManager.goalID);
		Assert.Equal("Take two power-ups into a round", P.Text("GoalResultsScreen"));
		P.Start(1, P.Dir);
		Assert.Equal(3, GoalManager.goalID);
		Assert.Equal(wallet - 50, GameManager.Money);
		P.NoErrors();
	}

	[Fact]
	public void J10_SkinPopupBuysAndEquipsDisco()
	{
		P.Start(1, P.Saved("Coins f 1500"));
		P.Tap("ShopMenuButton");
		var popUp = P.C<BuySkin>("DiscoSkinTile").PopUp;
		P.Tap("DiscoSkinButton");
		Assert.True(popUp.activeSelf);
		P.Tap("ClosePopUp");
		Assert.False(popUp.activeSelf);
		P.Tap("DiscoSkinButton");
		P.Tap("PopUpText_COST");
		Assert.False(popUp.activeSelf);
		Assert.Equal(0, GameManager.Money);
		Assert.Equal("Equipped", P.C<BuySkin>("DiscoSkinTile").state);
		Assert.Equal("Bought", P.C<BuySkin>("DefaultSkinTile").state);
		Assert.Equal("Disco", P.PC.skinChosen);
		Assert.Equal("discoTheme", P.C<AudioSource>("Main Camera").clip.name);
		P.C<BuySkin>("DefaultSkinTile").ChangeState();
		Assert.Equal("Bought", P.C<BuySkin>("DiscoSkinTile").state);
		Assert.Equal("Default", P.PC.skinChosen);
		P.C<BuySkin>("DiscoSkinTile").ChangeState();
		P.Tap("ShopBackButton");
		P.Round();
		Assert.Equal(45, P.PC.speed);
		Assert.Equal(85, P.PC.DashSpeed);
		Assert.True(File.Exists(Path.Combine(P.Dir, "DiscoSkinTile.xml")));
		P.NoErrors();
	}

	[Fact]
	public void J11_SkinPowersSetSpeedsCoinValuesAndFireballs()
	{
		P.Start(4, P.Saved("Coins f 5000"));
		foreach (var (skin, speed, dash, coin) in new[] { ("Gold", 50, 90, "+15"), ("Electricity", 60, 100, "+10"), ("Fire", 60, 100, "+10"), ("Default", 40, 80, "+10") })
		{
			P.Buy(skin);
			Assert.Equal(skin, P.PC.skinChosen);
			P.Round();
			Assert.Equal(speed, P.PC.storeSpeed);
			Assert.Equal(dash, P.PC.DashSpeed);
			Assert.True(P.TakeCoin());
			Assert.Equal(coin, P.O("ScoreText(Clone)").GetComponentInChildren<TextMesh>().text);
			Assert.Equal(skin == "Fire", P.O("FireBall(Clone)") != null);
			P.Die();
			P.ToMenu();
		}
		P.NoErrors();
	}

	[Fact]
	public void J12_ShopTabsArrowsAndSwipes()
	{
		P.Start();
		P.Tap("ShopMenuButton");
		P.Tap("CoinsTab");
		Assert.True(P.O("CoinsBox").activeSelf);
		Assert.False(P.O("ShopHolder").activeSelf);
		Assert.False(P.Shown("ArrowRight"));
		P.O("ScrollBoxV2").transform.localPosition = new Vector3(0, 1, 0);
		Host.Swipe("ScrollBoxV2", 100);
		Assert.NotEqual(0, P.O("ScrollBoxV2").transform.localPosition.x);
		Assert.Equal(1, P.O("ScrollBoxV2").transform.localPosition.y);
		P.Tap("SkinsTab");
		Assert.True(P.O("ShopHolder").activeSelf);
		Assert.False(P.O("CoinsBox").activeSelf);
		Assert.True(P.Shown("ArrowRight"));
		float x = P.O("scrollBar").transform.localPosition.x;
		Host.Swipe("scrollBar", 100);
		Assert.True(P.O("scrollBar").transform.localPosition.x > x);
		Application.targetFrameRate = 10; // a slow device: steps of 5 units
		Host.Swipe("scollBoxV3", 100);
		Assert.True(P.Until(() => P.C<scollBoxV3>("scollBoxV3").lastPos == 2, 2));
		P.Near(P.C<scollBoxV3>("scollBoxV3").movePoints[2].transform.position, P.O("scollBoxV3").transform.position);
		Application.targetFrameRate = 50;
		P.Tap("ArrowRight");
		Assert.True(P.Until(() => P.O("ShopHolder").transform.position.x == P.O("ShopPos2").transform.position.x, 3));
		Assert.True(P.O("ArrowLeft").activeSelf && !P.O("ArrowRight").activeSelf);
		P.Tap("ArrowLeft");
		Assert.True(P.Until(() => P.O("ShopHolder").transform.position.x == ShopX, 3));
		P.NoErrors();
	}

	[Fact]
	public void J13_BillingFetchesPricesAndPaysOnlyApprovedPacks()
	{
		P.Start();
		Assert.True(P.Logged("billingSupportedEvent"));
		Assert.Equal("0.00", GameManager.coinsSmallCost);
		Assert.Equal("0.00", GameManager.advertsOffCost);
		PurchaseManagerAndroid.PurchaseProduct("coins_small_v5");
		Assert.Equal(0, GameManager.Money);
		Assert.False(PurchaseManagerAndroid.makingPurchase);
		Prime31.GoogleIAB.approvePurchase("coins_small_v5");
		PurchaseManagerAndroid.PurchaseProduct("coins_small_v5");
		Assert.Equal(5000, GameManager.Money);
		Assert.Equal(5000, PlayerPrefs.GetFloat("Coins"));
		Prime31.GoogleIAB.approvePurchase("noads_v1");
		PurchaseManagerAndroid.PurchaseProduct("noads_v1");
		Assert.True(GameManager.noAds);
		Assert.Equal(1, PlayerPrefs.GetInt("NoAds"));
		int queries = P.Count("queryInventorySucceededEvent");
		PurchaseManagerAndroid.RestorePurchases();
		Assert.True(P.Count("queryInventorySucceededEvent") > queries);
		P.NoErrors();
	}

	[Fact]
	public void J14_LeaderboardSignsInAndShowsPostedScore()
	{
		P.Start();
		Social.Active = new RefusedSignIn();
		P.Tap("LeaderboardButton");
		Assert.False(LeaderBoardManager.LoggedOn);
		GooglePlayGames.PlayGamesPlatform.Activate();
		P.Round();
		P.Die();
		int score = P.LM.score;
		P.ToMenu();
		P.Tap("LeaderboardButton");
		Assert.True(LeaderBoardManager.LoggedOn);
		Assert.True(P.Logged("Leaderboard YOUR_LEADERBOARD_ID: " + score));
		P.NoErrors();
	}

	[Fact]
	public void J15_AdsPreloadShowInTurnsAndResultsAreRegistered()
	{
		P.Start();
		P.Tap("ShopMenuButton");
		Assert.True(P.Logged("PreLoadAd(non paying)"));
		P.Tap("ShopBackButton");
		P.Round();
		Assert.True(P.Logged("PreLoadAd(static)"));
		P.Die();
		P.Counted();
		Assert.True(P.Logged("RegisterCurrency(2, " + P.LM.moneyEarnedInRound + ")"));
		Assert.True(P.Logged("RegisterLevel(2)"));
		P.Tap("toLoadOut");
		Assert.Equal(1, P.Count("ShowAd(non paying)"));
		P.Tap("LoadOutBackButton");
		Assert.Equal(2, P.Count("ShowAd(non paying)"));
		P.Round();
		P.Die();
		P.Tap("SkipResults");
		Assert.Equal(1, P.Count("ShowAd(static)"));
		P.NoErrors();
	}

	[Fact]
	public void J16_MusicAndSoundButtons()
	{
		P.Start();
		var music = P.C<AudioSource>("Main Camera");
		P.Tap("MusicButton");
		Assert.False(music.isPlaying && music.volume > 0);
		P.Tap("MusicButton");
		Assert.True(music.isPlaying && music.volume > 0);
		P.Tap("SoundButton");
		Assert.True(P.LM.disableAudio && P.Shown("SoundButton"));
		int sounds = P.Count("Audio LevelManager");
		P.Round();
		Assert.True(P.Until(() => P.O("CoinSpawnEffect(Clone)"), 1));
		Engine.Frame();
		Assert.False(P.C<AudioSource>("CoinSpawnEffect(Clone)").isPlaying);
		Assert.True(P.TakeCoin());
		Assert.Equal(sounds, P.Count("Audio LevelManager"));
		P.Die();
		P.ToMenu();
		P.Tap("SoundButton");
		Assert.False(P.LM.disableAudio);
		P.Tap("ShopMenuButton");
		Assert.True(P.Count("Audio LevelManager") > sounds);
		P.NoErrors();
	}

	[Fact]
	public void J17_MoreGamesWipeCoinsButtonAndWKey()
	{
		P.Start(1, P.Saved("HighScore f 9"));
		P.Tap("CreditsButton");
		P.Tap("MoreGamesButton");
		Assert.True(P.Logged("OpenURL: http://"));
		P.Tap("CreditsBackButton");
		P.Tap("ShopMenuButton");
		P.Tap("CoinsTab");
		P.Tap("CoinsButton");
		Assert.Equal(1000, GameManager.Money);
		Assert.Equal(1000, PlayerPrefs.GetFloat("Coins"));
		Host.Key("w");
		Assert.Equal(0, PlayerPrefs.GetFloat("HighScore", -1));
		P.Tap("ShopBackButton");
		P.Tap("StatsButton");
		P.Tap("WipeDataButton");
		Assert.Equal(0, GameManager.Money);
		Assert.False(PlayerPrefs.HasKey("Coins"));
		Assert.Empty(Directory.GetFiles(P.Dir, "*.xml"));
		P.NoErrors();
	}

	[Fact]
	public void J18_EffectsRunEachFrame()
	{
		P.Start();
		var ball = P.O("MenuBall");
		P.Wait(5);
		float x = ball.transform.position.x - GameX;
		Assert.InRange(x, -34, 31);
		var bounce = ball.GetComponent<BallBounceJava>();
		bounce.velocity = new Vector3(1, -1, 0);
		var floor = new ContactPoint { normal = Vector3.up };
		bounce.OnCollisionEnter(new Collision { contacts = new[] { floor, floor } });
		Assert.Equal(new Vector3(1, 1, 0), bounce.velocity);
		Assert.True(P.Until(() => P.O("MenuBall").GetComponentInChildren<MeshRenderer>().material.color.g < 0.5f, 20));
		P.Tap("ShopMenuButton");
		P.Tap("FirePreviewButton");
		Assert.True(P.O("FireParent").activeSelf);
		P.Tap("ShopBackButton");
		P.Tap("PlayMenuButton");
		P.Tap("BombButton");
		P.Tap("Play");
		P.Wait(0.3f);
		Assert.True(P.Until(() => P.O("CoinSpawnEffect(Clone)"), 1));
		var spawn = P.O("CoinSpawnEffect(Clone)");
		Engine.Frame();
		var to = P.O("pointTarget").transform.position - spawn.transform.position;
		P.Near(to.normalized, spawn.GetComponentInChildren<PointParticle>().transform.forward);
		Assert.True(P.Until(() => !spawn, 1));
		Assert.True(P.TakeCoin());
		var pulse = P.O("SafeZonePulse");
		P.Near(P.PC.pcTarget.transform.position, pulse.transform.position);
		Engine.Frame();
		Assert.True(pulse.GetComponent<MeshRenderer>().enabled && pulse.transform.localScale.x > 1);
		var text = P.O("ScoreText(Clone)");
		Assert.True(P.Until(() => !text, 1));
		GUI.drawn.Clear();
		for (int i = 0; i < 2; i++) P.C<powerBar>("BombGauge").IncreaseBar();
		Engine.Frame();
		Assert.Contains(GUI.drawn, d => d.texture.name == "gaugeFull" && d.width > 100);
		for (int i = 0; i < 2; i++) P.C<powerBar>("BombGauge").IncreaseBar();
		Engine.Frame();
		Engine.Frame();
		Assert.True(P.LM.bombActive);
		Assert.True(P.Shown("TextMesh"));
		Assert.Equal("BombLabel", P.C<SpriteRenderer>("TextMesh").sprite.name);
		float scale = P.O("TextMesh").transform.localScale.x;
		P.Wait(0.1f);
		Assert.True(P.O("TextMesh").transform.localScale.x > scale);
		float a = P.C<SpriteRenderer>("shieldLight").material.color.a;
		P.Wait(0.2f);
		Assert.NotEqual(a, P.C<SpriteRenderer>("shieldLight").material.color.a);
		P.NoErrors();
	}
}

/// <summary>A sign-in service that says no.</summary>
class RefusedSignIn : UnityEngine.SocialPlatforms.ISocialPlatform, UnityEngine.SocialPlatforms.ILocalUser
{
	public UnityEngine.SocialPlatforms.ILocalUser localUser => this;
	public bool authenticated => false;
	public void Authenticate(System.Action<bool> callback) => callback(false);
	public void ReportScore(long score, string board, System.Action<bool> callback) => callback(false);
}
