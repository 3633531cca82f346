// One short test for each thing the game offers, played as a player would.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class Jobs
{
	/// <summary>
	/// Camera x positions that Cam checks to two decimals: the main menu and the game share GameX,
	/// while the loadout and the shop have their own positions.
	/// </summary>
	const float GameX = -1.611341f, LoadOutX = -92.75193f, ShopX = 128.3759f;

	/// <summary>
	/// A new save folder holding only a 750-coin wallet must open on the main menu, with the
	/// round's objects hidden, the default skin on the PC, menu music playing and the wallet shown.
	/// </summary>
	[Fact]
	public void StartShowsMainMenuWithSavedWallet()
	{
		Play.Start(1, Play.Saved("Coins f 750"));
		Assert.True(Play.Shown("PlaneMenu"));
		// Each name is passed as the assert message, so a failure says which object was active.
		foreach (var n in new[] { "PC", "Base1", "Border", "Tidy_ResultsScreen" }) Assert.False(Play.Find(n).activeInHierarchy, n);
		Play.Cam(GameX);
		Assert.Equal("Default", Play.PC.skinChosen);
		Assert.Equal("PC", Play.Find("DefaultSkin(Clone)").transform.parent.name);
		Assert.True(Play.Get<AudioSource>("Main Camera").isPlaying);
		// The saved float 750 must print as "750", with no decimal part.
		Assert.Equal("750", Play.Text("WalletMenu"));
		Play.NoErrors();
	}

	/// <summary>
	/// Each tuple is the button that opens a screen, the button that closes it, and the camera x of
	/// that screen. Every screen must return to MainMenu with the camera back at GameX.
	/// </summary>
	[Fact]
	public void StateButtonsOpenScreensAndBackButtonsReturn()
	{
		Play.Start();
		foreach (var (open, back, x) in new[] { ("PlayMenuButton", "LoadOutBackButton", LoadOutX), ("ShopMenuButton", "ShopBackButton", ShopX),
			("StatsButton", "StatsBackButton", -204.5405f), ("CreditsButton", "CreditsBackButton", -309.1656f) })
		{
			Play.Tap(open);
			Play.Cam(x);
			Play.Tap(back);
			Assert.Equal("MainMenu", Play.State);
			Play.Cam(GameX);
			Assert.True(Play.Shown("PlaneMenu"));
		}
		// The test began on a fresh folder, yet after these trips PlayerPrefs holds a Coins key.
		Assert.True(PlayerPrefs.HasKey("Coins"));
		// PlaneMenu is switched off by hand while in MainMenu. One frame later it must be shown
		// again.
		Play.Find("PlaneMenu").SetActive(false);
		Engine.Frame();
		Assert.True(Play.Shown("PlaneMenu"));
		Play.NoErrors();
	}

	/// <summary>
	/// A 250-coin wallet is used to check that loadout boxes charge on the first tap, refund on the
	/// second, deny when coins run short, and give everything back when the player leaves without
	/// playing.
	/// </summary>
	[Fact]
	public void LoadoutPaysPaysBackAndRefundsOnLeaving()
	{
		Play.Start(1, Play.Saved("Coins f 250"));
		Play.Tap("PlayMenuButton");
		Play.Tap("ShieldBox");
		// The shield costs 100, so 250 becomes 150 and perkedUsed counts one box in use.
		Assert.Equal(150, GameManager.Money);
		Assert.Equal(1, Play.GM.perkedUsed);
		Assert.True(Play.Shown("ShieldBox") && Play.Shown("ShieldSymbol"));
		Play.Tap("ShieldBox");
		Assert.Equal(250, GameManager.Money);
		Assert.Equal(0, Play.GM.perkedUsed);
		Assert.False(Play.Shown("ShieldSymbol"));
		// The bomb box's GUI symbol is cleared before it is tapped. The test still has to end with
		// NoErrors.
		Play.Get<EquipItem>("BombBox").guiSymbol = null;
		Play.Tap("BombBox");
		// Only the ": denied" lines logged after this point are compared below.
		int denied = Play.Count(": denied");
		Play.Tap("SlowTimeBox");
		// After the bomb and slow-time taps, the wallet holds 50 of the original 250. The
		// slow-time box hides, the red coin border shows, and exactly one more denial is logged.
		Assert.Equal(50, GameManager.Money);
		Assert.False(Play.Shown("SlowTimeBox"));
		Assert.True(Play.Shown("CoinBoarderRed"));
		Assert.Equal(denied + 1, Play.Count(": denied"));
		// BombButton toggles LM.bombEquipped on and then off.
		Play.Tap("BombButton");
		Assert.True(Play.LM.bombEquipped);
		Play.Tap("BombButton");
		Assert.False(Play.LM.bombEquipped);
		// Leaving through the back button refunds every box still bought, so 50 returns to 250.
		Play.Tap("LoadOutBackButton");
		Assert.Equal(250, GameManager.Money);
		Play.NoErrors();
	}

	/// <summary>
	/// Play keeps the state at LoadOut for a moment and switches to InGame within 0.25 s. The round
	/// objects and the tutorial then show.
	/// </summary>
	[Fact]
	public void RoundStartsAndACoinIsTaken()
	{
		Play.Start();
		Play.Tap("PlayMenuButton");
		Play.Tap("Play");
		Assert.Equal("LoadOut", Play.State);
		Play.Wait(0.25f);
		Assert.Equal("InGame", Play.State);
		foreach (var n in new[] { "PC", "Base1", "Border", "Tutorial" }) Assert.True(Play.Find(n).activeInHierarchy, n);
		Assert.True(Play.Get<Animation>("ItemAreaGUI").isPlaying);
		// A GameObject converts to bool, so Until waits up to 50 frames for the coin to exist.
		Assert.True(Play.Until(() => Play.Find("Points(Clone)"), 1));
		var coin = Play.Find("Points(Clone)");
		// A coin first appears with its sprite hidden, and the sprite is enabled later.
		Assert.False(coin.GetComponent<SpriteRenderer>().enabled);
		Assert.True(Play.Until(() => coin.GetComponent<SpriteRenderer>().enabled, 1));
		var at = coin.transform.position;
		Assert.True(Play.TakeCoin());
		// The PC must end on the spot where the coin was, within 0.01.
		Play.Near(at, Play.Find("PC").transform.position);
		Assert.False(Play.Find("Tutorial").activeSelf);
		// The first coin of a round is worth 10. It raises the score, the streak and the round's
		// money, logs a coin sound, and leaves exactly one death ball.
		Assert.Equal("+10", Play.Find("ScoreText(Clone)").GetComponentInChildren<TextMesh>().text);
		Assert.Equal("1", Play.Text("Score"));
		Assert.Equal(1, Play.LM.streak);
		Assert.Equal(10, Play.LM.moneyEarnedInRound);
		Assert.True(Play.Logged("Audio LevelManager: coin"));
		Assert.Single(Play.Balls);
		Play.NoErrors();
	}

	/// <summary>
	/// The first death on a fresh folder leaves a death particle, hides the PC and opens the
	/// results screen.
	/// </summary>
	[Fact]
	public void DeathShowsResultsCountsCoinsAndKeepsHighScore()
	{
		Play.Start();
		Play.Round();
		Play.Die();
		Assert.NotNull(Play.Find("DeathParticle(Clone)"));
		Assert.False(Play.Find("PC").activeSelf);
		Assert.True(Play.Shown("Tidy_ResultsScreen"));
		int score = Play.LM.score;
		float earned = Play.LM.moneyEarnedInRound;
		Assert.True(score > 0);
		// Counted waits until LevelManager.MoneyAdded is set. One more frame lets the result texts
		// update before they are read.
		Play.Counted();
		Engine.Frame();
		Assert.Equal("" + score, Play.Text("ScoreFromGame"));
		Assert.Equal("" + earned, Play.Text("CoinsFromGame"));
		// The wallet started at 0, so it holds the round's coins plus the goal reward.
		Assert.Equal(earned + 100, GameManager.Money); // the first goal, a new high score, pays 100
		Assert.Equal("" + GameManager.Money, Play.Text("CoinsResults"));
		Assert.Equal(GameManager.Money, PlayerPrefs.GetFloat("Coins"));
		Assert.Equal(score, Play.GM.highScore);
		Assert.Equal(score, PlayerPrefs.GetFloat("HighScore"));
		Assert.True(Play.Find("newAnimationParent").activeSelf);
		// With flashRed set, the green coin sprite on the results screen must fade in past half
		// alpha within one second.
		LevelManager.flashRed = true;
		Assert.True(Play.Until(() => Play.Get<SpriteRenderer>("CoinsGreenResults").color.a > 0.5f, 1));
		Play.NoErrors();
	}

	/// <summary>
	/// Home is tapped before Counted, so the count-up may not have finished. The coins must still
	/// be added once, and a second add must not appear during the next 3 s.
	/// </summary>
	[Fact]
	public void HomeAddsCoinsOnceResetsRoundAndPlayStartsAgain()
	{
		Play.Start(2);
		Play.Round();
		Play.Die();
		Play.Wait(0.1f);
		float wallet = GameManager.Money, earned = Play.LM.moneyEarnedInRound;
		Play.Tap("HomeButton");
		Assert.Equal(wallet + earned, GameManager.Money);
		Play.Wait(3);
		Assert.Equal(wallet + earned, GameManager.Money);
		// Home goes to the loadout, not the main menu, with the camera at LoadOutX.
		Assert.Equal("LoadOut", Play.State);
		Play.Cam(LoadOutX);
		// The round is reset. The score is zero, there are no balls, the PC sits on Base1, no
		// power-up light shows, the shield is unselected, and no coin spawn point is marked taken.
		Assert.Equal(0, Play.LM.score);
		Assert.Equal("0", Play.Text("Score"));
		Assert.Empty(Play.Balls);
		Play.Near(Play.Find("Base1").transform.position, Play.Find("PC").transform.position);
		Assert.False(Play.Shown("shieldLight") || Play.Shown("Bomblight"));
		Assert.True(Play.Shown("ShieldNotSelected"));
		Assert.All(Play.LM.pointSpawns, b => Assert.False(b.GetComponent<SpawnerData>().isTaken, b.name));
		// Play must still start a working round after the reset.
		Play.Tap("Play");
		Assert.True(Play.Until(() => Play.State == "InGame", 1));
		Assert.True(Play.TakeCoin());
		Assert.True(Play.LM.score > 0);
		Play.NoErrors();
	}

	/// <summary>
	/// One coin is taken first, so exactly one death ball exists to watch during the pause.
	/// </summary>
	[Fact]
	public void PauseStopsBallsScoringAndTapsUntilResume()
	{
		Play.Start();
		Play.Round();
		Assert.True(Play.TakeCoin());
		var ball = Play.Balls.Single();
		Play.Tap("PauseButton");
		Assert.True(Play.Shown("PauseMenu"));
		var (ballAt, pcAt) = (ball.transform.position, Play.Find("PC").transform.position);
		// The flight toward the next coin is requested while paused. After a second, neither the
		// ball nor the PC has moved and the score is still 1.
		Play.Fly(Play.Find("Points(Clone)").transform.position);
		Play.Wait(1);
		Assert.Equal(ballAt, ball.transform.position);
		Assert.Equal(pcAt, Play.Find("PC").transform.position);
		Assert.Equal(1, Play.LM.score);
		Play.Tap("ResumeButton");
		Assert.False(Play.Find("PauseMenu").activeSelf);
		// After resume, the ball is back at speed 12, to two decimals.
		Assert.Equal(12, ball.GetComponent<Rigidbody2D>().velocity.magnitude, 2);
		Play.NoErrors();
	}

	/// <summary>
	/// Four power-ups are bought from a 600-coin wallet. The round is played until each kind has
	/// been picked up once, or the round ends, or 90 s of game time pass.
	/// </summary>
	[Fact]
	public void PowerUpsAppearAndEachDoesItsWork()
	{
		Play.Start(3, Play.Saved("Coins f 600"));
		Play.Round("ShieldBox", "SlowTimeBox", "SpeedBox", "BombBox");
		string[] names = { "ShieldItem", "SlowTimeItem", "SpeedItem", "BombItem" };
		var taken = new System.Collections.Generic.HashSet<string>();
		int most = 0;
		// Watch runs after every frame that Until steps. It keeps the largest number of power-up
		// items that were on the field in the same frame.
		Play.Watch = () => most = System.Math.Max(most, names.Count(n => Play.Find(n + "(Clone)")));
		float end = Time.time + 90;
		while (taken.Count < 4 && Play.State == "InGame" && Time.time < end)
		{
			var items = names.Select(n => Play.Find(n + "(Clone)")).Where(g => g).ToList();
			// With no item on the field, the loop takes a coin. If that fails, it steps one frame
			// so game time still advances.
			if (items.Count == 0) { if (!Play.TakeCoin()) Engine.Frame(); continue; }
			// The loop waits for the PC to stop, since a new flight may only be asked for once it
			// has.
			Assert.True(Play.Until(() => !Play.LM.PC.GetComponent<PCMovement>().moving, 2));
			var item = items[0];
			// "ShieldItem(Clone)" becomes "Shield". That short name then builds the label sprite
			// name, such as "ShieldLabel", and picks a light from an array in the same order as
			// names.
			string name = item.name.Replace("Item(Clone)", "");
			// GUI.drawn is cleared here, so the check after the next frame sees only what was
			// drawn after the pickup.
			GUI.drawn.Clear();
			Play.Fly(item.transform.position);
			// If the item is not gone within 2 s, the flight missed. The loop tries again without
			// counting it.
			if (!Play.Until(() => !item, 2)) continue;
			taken.Add(name);
			Engine.Frame();
			// A fresh power-up draws its timer at the full width of 200.
			Assert.Contains(GUI.drawn, d => d.texture.name == "timerFull" && d.width == 200);
			Assert.Equal(name + "Label", Play.Get<SpriteRenderer>("TextMesh").sprite.name);
			Assert.True(Play.Shown(new[] { "shieldLight", "clockLight", "DashLight", "Bomblight" }[System.Array.IndexOf(names, name + "Item")]));
			if (name == "Shield") Assert.True(Play.LM.turnShieldOn && Play.Shown("Shield"));
			if (name == "SlowTime")
			{
				Engine.Frame();
				Assert.True(Play.Get<LineRenderer>("SlowTimeRing").enabled);
				// Slow time halves the balls' usual speed of 12 to 6, and it must end within 4 s.
				Assert.All(Play.Balls, b => Assert.Equal(6, b.GetComponent<Rigidbody2D>().velocity.magnitude, 1));
				Assert.True(Play.Until(() => !Play.LM.slowTime, 4));
			}
			if (name == "Speed")
			{
				// The speed power-up lifts speed to DashSpeed. Flying to the other base must bring
				// it back to storeSpeed within 2 s.
				Assert.Equal(Play.PC.DashSpeed, Play.PC.speed);
				Play.Fly(Play.Find(Play.PC.pcTarget.name == "Base1" ? "Base2" : "Base1").transform.position);
				Assert.True(Play.Until(() => Play.PC.speed == Play.PC.storeSpeed, 2));
			}
			if (name == "Bomb")
			{
				Engine.Frame();
				Assert.True(Play.Find("BombRadius").activeInHierarchy);
				// A bomb shows its radius and stops the camera's music. The radius must hide again
				// within 4 s.
				Assert.False(Play.Get<AudioSource>("Main Camera").isPlaying);
				Assert.True(Play.Until(() => !Play.Find("BombRadius").activeSelf, 4));
			}
		}
		Assert.Equal(4, taken.Count);
		// At most two power-up items may be on the field at once.
		Assert.Equal(2, most);
		Play.NoErrors();
	}

	/// <summary>
	/// The goal chain goes from goal 1 to goal 2 by meeting it. Goal 2 is skipped for 50 coins,
	/// which moves on to goal 3, and both the goal and the wallet survive a restart on the same
	/// folder.
	/// </summary>
	[Fact]
	public void GoalsShowPayAdvanceSkipAndStaySaved()
	{
		Play.Start();
		Play.Round();
		Play.Die();
		Play.Wait(0.1f);
		Assert.Equal("Set a new high score", Play.Text("GoalResultsScreen"));
		Assert.Equal("100", Play.Text("ResultsEarnText"));
		// A met goal shows its tick. The second round below takes no power-up in, so its tick
		// stays hidden.
		Assert.True(Play.Shown("GoalTickAnimation"));
		Play.Counted();
		Play.Tap("HomeButton");
		Play.Wait(0.5f);
		Assert.Equal(2, GoalManager.goalID);
		Play.Round();
		Play.Die();
		Assert.Equal("Take a power-up into a round", Play.Text("GoalResultsScreen"));
		Assert.False(Play.Find("GoalTickAnimation").activeSelf);
		Play.Counted();
		float wallet = GameManager.Money;
		Play.Tap("SkipGoalButton");
		// Skipping costs 50 coins and advances goalID by one.
		Assert.Equal(wallet - 50, GameManager.Money);
		Assert.Equal(3, GoalManager.goalID);
		Assert.Equal("Take two power-ups into a round", Play.Text("GoalResultsScreen"));
		// Start resets every static and rebuilds the scene on the same folder, so these values can
		// only come from the save.
		Play.Start(1, Play.Dir);
		Assert.Equal(3, GoalManager.goalID);
		Assert.Equal(wallet - 50, GameManager.Money);
		Play.NoErrors();
	}

	/// <summary>
	/// A 1500-coin wallet buys Disco for everything it holds. Disco is then equipped, its theme
	/// plays, and its tile state is written to DiscoSkinTile.xml.
	/// </summary>
	[Fact]
	public void SkinPopupBuysAndEquipsDisco()
	{
		Play.Start(1, Play.Saved("Coins f 1500"));
		Play.Tap("ShopMenuButton");
		// The popup is taken from the tile before it opens, so the test can watch it open and
		// close.
		var popUp = Play.Get<BuySkin>("DiscoSkinTile").PopUp;
		Play.Tap("DiscoSkinButton");
		Assert.True(popUp.activeSelf);
		Play.Tap("ClosePopUp");
		Assert.False(popUp.activeSelf);
		Play.Tap("DiscoSkinButton");
		Play.Tap("PopUpText_COST");
		Assert.False(popUp.activeSelf);
		Assert.Equal(0, GameManager.Money);
		Assert.Equal("Equipped", Play.Get<BuySkin>("DiscoSkinTile").state);
		Assert.Equal("Bought", Play.Get<BuySkin>("DefaultSkinTile").state);
		Assert.Equal("Disco", Play.PC.skinChosen);
		Assert.Equal("discoTheme", Play.Get<AudioSource>("Main Camera").clip.name);
		// ChangeState on another bought tile equips that tile. The tile that was equipped drops
		// back to Bought.
		Play.Get<BuySkin>("DefaultSkinTile").ChangeState();
		Assert.Equal("Bought", Play.Get<BuySkin>("DiscoSkinTile").state);
		Assert.Equal("Default", Play.PC.skinChosen);
		Play.Get<BuySkin>("DiscoSkinTile").ChangeState();
		Play.Tap("ShopBackButton");
		Play.Round();
		// In a round, Disco runs at 45 and dashes at 85.
		Assert.Equal(45, Play.PC.speed);
		Assert.Equal(85, Play.PC.DashSpeed);
		Assert.True(File.Exists(Path.Combine(Play.Dir, "DiscoSkinTile.xml")));
		Play.NoErrors();
	}

	/// <summary>
	/// Each tuple is a skin with its stored speed, its dash speed and the text of its first coin.
	/// Gold coins are worth 15, and only Fire spawns a fireball.
	/// </summary>
	[Fact]
	public void SkinPowersSetSpeedsCoinValuesAndFireballs()
	{
		Play.Start(4, Play.Saved("Coins f 5000"));
		foreach (var (skin, speed, dash, coin) in new[] { ("Gold", 50, 90, "+15"), ("Electricity", 60, 100, "+10"), ("Fire", 60, 100, "+10"), ("Default", 40, 80, "+10") })
		{
			// Buy ends back on the main menu, ready for Round.
			Play.Buy(skin);
			Assert.Equal(skin, Play.PC.skinChosen);
			Play.Round();
			Assert.Equal(speed, Play.PC.storeSpeed);
			Assert.Equal(dash, Play.PC.DashSpeed);
			Assert.True(Play.TakeCoin());
			Assert.Equal(coin, Play.Find("ScoreText(Clone)").GetComponentInChildren<TextMesh>().text);
			Assert.Equal(skin == "Fire", Play.Find("FireBall(Clone)") != null);
			Play.Die();
			// Die and ToMenu return to the main menu for the next skin.
			Play.ToMenu();
		}
		Play.NoErrors();
	}

	/// <summary>
	/// Two shop tabs are switched, and each shop scroller is swiped or moved with the arrows.
	/// </summary>
	[Fact]
	public void ShopTabsArrowsAndSwipes()
	{
		Play.Start();
		Play.Tap("ShopMenuButton");
		Play.Tap("CoinsTab");
		Assert.True(Play.Find("CoinsBox").activeSelf);
		Assert.False(Play.Find("ShopHolder").activeSelf);
		Assert.False(Play.Shown("ArrowRight"));
		// y is set to 1 before the swipe, to show that the swipe moves only x.
		Play.Find("ScrollBoxV2").transform.localPosition = new Vector3(0, 1, 0);
		Host.Swipe("ScrollBoxV2", 100);
		Assert.NotEqual(0, Play.Find("ScrollBoxV2").transform.localPosition.x);
		Assert.Equal(1, Play.Find("ScrollBoxV2").transform.localPosition.y);
		Play.Tap("SkinsTab");
		Assert.True(Play.Find("ShopHolder").activeSelf);
		Assert.False(Play.Find("CoinsBox").activeSelf);
		// The right arrow shows only on the skins tab.
		Assert.True(Play.Shown("ArrowRight"));
		float x = Play.Find("scrollBar").transform.localPosition.x;
		Host.Swipe("scrollBar", 100);
		Assert.True(Play.Find("scrollBar").transform.localPosition.x > x);
		Application.targetFrameRate = 10; // a slow device: steps of 5 units
		Host.Swipe("scollBoxV3", 100);
		// The swipe has to settle on the third move point. Near then checks the box sits on that
		// point.
		Assert.True(Play.Until(() => Play.Get<scollBoxV3>("scollBoxV3").lastPos == 2, 2));
		Play.Near(Play.Get<scollBoxV3>("scollBoxV3").movePoints[2].transform.position, Play.Find("scollBoxV3").transform.position);
		// The frame rate goes back up before the arrow test, which waits at most 3 s for an exact
		// match.
		Application.targetFrameRate = 50;
		Play.Tap("ArrowRight");
		// ArrowRight moves the shop holder until its x equals ShopPos2. The left arrow then shows
		// and the right one hides.
		Assert.True(Play.Until(() => Play.Find("ShopHolder").transform.position.x == Play.Find("ShopPos2").transform.position.x, 3));
		Assert.True(Play.Find("ArrowLeft").activeSelf && !Play.Find("ArrowRight").activeSelf);
		Play.Tap("ArrowLeft");
		Assert.True(Play.Until(() => Play.Find("ShopHolder").transform.position.x == ShopX, 3));
		Play.NoErrors();
	}

	/// <summary>
	/// The billing stub reports support at start, and every price stays at "0.00". A purchase pays
	/// only after approvePurchase has been called for that product.
	/// </summary>
	[Fact]
	public void BillingFetchesPricesAndPaysOnlyApprovedPacks()
	{
		Play.Start();
		Assert.True(Play.Logged("billingSupportedEvent"));
		Assert.Equal("0.00", GameManager.coinsSmallCost);
		Assert.Equal("0.00", GameManager.advertsOffCost);
		PurchaseManagerAndroid.PurchaseProduct("coins_small_v5");
		Assert.Equal(0, GameManager.Money);
		// The failed purchase leaves nothing paid and makingPurchase false.
		Assert.False(PurchaseManagerAndroid.makingPurchase);
		Prime31.GoogleIAB.approvePurchase("coins_small_v5");
		PurchaseManagerAndroid.PurchaseProduct("coins_small_v5");
		// The small coin pack adds 5000 and saves it at once.
		Assert.Equal(5000, GameManager.Money);
		Assert.Equal(5000, PlayerPrefs.GetFloat("Coins"));
		Prime31.GoogleIAB.approvePurchase("noads_v1");
		PurchaseManagerAndroid.PurchaseProduct("noads_v1");
		Assert.True(GameManager.noAds);
		Assert.Equal(1, PlayerPrefs.GetInt("NoAds"));
		int queries = Play.Count("queryInventorySucceededEvent");
		PurchaseManagerAndroid.RestorePurchases();
		// RestorePurchases runs at least one more inventory query.
		Assert.True(Play.Count("queryInventorySucceededEvent") > queries);
		Play.NoErrors();
	}

	/// <summary>
	/// A sign-in that is refused leaves LoggedOn false. Once the Play Games platform is active, the
	/// leaderboard button signs in, and the round's score appears in the posted-score log.
	/// </summary>
	[Fact]
	public void LeaderboardSignsInAndShowsPostedScore()
	{
		Play.Start();
		Social.Active = new RefusedSignIn();
		Play.Tap("LeaderboardButton");
		Assert.False(LeaderBoardManager.LoggedOn);
		GooglePlayGames.PlayGamesPlatform.Activate();
		Play.Round();
		Play.Die();
		int score = Play.LM.score;
		Play.ToMenu();
		Play.Tap("LeaderboardButton");
		Assert.True(LeaderBoardManager.LoggedOn);
		Assert.True(Play.Logged("Leaderboard YOUR_LEADERBOARD_ID: " + score));
		Play.NoErrors();
	}

	/// <summary>
	/// Ads are preloaded on the shop and in a round. The round's results are registered after the
	/// count-up. Each loadout entry and exit shows a non-paying ad, and skipping results shows a
	/// static ad.
	/// </summary>
	[Fact]
	public void AdsPreloadShowInTurnsAndResultsAreRegistered()
	{
		Play.Start();
		Play.Tap("ShopMenuButton");
		Assert.True(Play.Logged("PreLoadAd(non paying)"));
		Play.Tap("ShopBackButton");
		Play.Round();
		Assert.True(Play.Logged("PreLoadAd(static)"));
		Play.Die();
		Play.Counted();
		Assert.True(Play.Logged("RegisterCurrency(2, " + Play.LM.moneyEarnedInRound + ")"));
		Assert.True(Play.Logged("RegisterLevel(2)"));
		Play.Tap("toLoadOut");
		// A count is asserted, not just a logged line, so each ad must show exactly once per tap.
		Assert.Equal(1, Play.Count("ShowAd(non paying)"));
		Play.Tap("LoadOutBackButton");
		Assert.Equal(2, Play.Count("ShowAd(non paying)"));
		Play.Round();
		Play.Die();
		Play.Tap("SkipResults");
		Assert.Equal(1, Play.Count("ShowAd(static)"));
		Play.NoErrors();
	}

	/// <summary>
	/// Music is toggled in place. With sound off, coin and effect sounds log nothing; once sound is
	/// back on, the next menu tap logs one.
	/// </summary>
	[Fact]
	public void MusicAndSoundButtons()
	{
		Play.Start();
		var music = Play.Get<AudioSource>("Main Camera");
		Play.Tap("MusicButton");
		// Either stopped or silent is accepted here.
		Assert.False(music.isPlaying && music.volume > 0);
		Play.Tap("MusicButton");
		Assert.True(music.isPlaying && music.volume > 0);
		Play.Tap("SoundButton");
		Assert.True(Play.LM.disableAudio && Play.Shown("SoundButton"));
		int sounds = Play.Count("Audio LevelManager");
		Play.Round();
		Assert.True(Play.Until(() => Play.Find("CoinSpawnEffect(Clone)"), 1));
		Engine.Frame();
		Assert.False(Play.Get<AudioSource>("CoinSpawnEffect(Clone)").isPlaying);
		Assert.True(Play.TakeCoin());
		// No "Audio LevelManager" line may be added while audio is disabled.
		Assert.Equal(sounds, Play.Count("Audio LevelManager"));
		Play.Die();
		Play.ToMenu();
		Play.Tap("SoundButton");
		Assert.False(Play.LM.disableAudio);
		Play.Tap("ShopMenuButton");
		Assert.True(Play.Count("Audio LevelManager") > sounds);
		Play.NoErrors();
	}

	/// <summary>
	/// The saved high score is 9 so that the "w" key's reset to 0 can be seen.
	/// </summary>
	[Fact]
	public void MoreGamesWipeCoinsButtonAndWKey()
	{
		Play.Start(1, Play.Saved("HighScore f 9"));
		Play.Tap("CreditsButton");
		Play.Tap("MoreGamesButton");
		Assert.True(Play.Logged("OpenURL: http://"));
		Play.Tap("CreditsBackButton");
		Play.Tap("ShopMenuButton");
		Play.Tap("CoinsTab");
		// CoinsButton on the coins tab sets the wallet to 1000 and saves it.
		Play.Tap("CoinsButton");
		Assert.Equal(1000, GameManager.Money);
		Assert.Equal(1000, PlayerPrefs.GetFloat("Coins"));
		Host.Key("w");
		// The default of -1 tells a missing key apart from a saved 0.
		Assert.Equal(0, PlayerPrefs.GetFloat("HighScore", -1));
		Play.Tap("ShopBackButton");
		Play.Tap("StatsButton");
		// Wiping empties the wallet, removes the Coins key and deletes every skin save file in the
		// folder.
		Play.Tap("WipeDataButton");
		Assert.Equal(0, GameManager.Money);
		Assert.False(PlayerPrefs.HasKey("Coins"));
		Assert.Empty(Directory.GetFiles(Play.Dir, "*.xml"));
		Play.NoErrors();
	}

	/// <summary>
	/// Several per-frame effects are checked: the menu ball's drift, bounce and color, the fire
	/// preview, the coin spawn particle, the safe-zone pulse, the bomb gauge and label, and the
	/// shield light's alpha.
	/// </summary>
	[Fact]
	public void EffectsRunEachFrame()
	{
		Play.Start();
		var ball = Play.Find("MenuBall");
		Play.Wait(5);
		float x = ball.transform.position.x - GameX;
		// After 5 s of drifting, the menu ball stays within -34 to 31 of GameX.
		Assert.InRange(x, -34, 31);
		var bounce = ball.GetComponent<BallBounceJava>();
		bounce.velocity = new Vector3(1, -1, 0);
		var floor = new ContactPoint { normal = Vector3.up };
		// Two contacts with the same floor normal must reflect (1,-1) to (1,1) only once.
		bounce.OnCollisionEnter(new Collision { contacts = new[] { floor, floor } });
		Assert.Equal(new Vector3(1, 1, 0), bounce.velocity);
		Assert.True(Play.Until(() => Play.Find("MenuBall").GetComponentInChildren<MeshRenderer>().material.color.g < 0.5f, 20));
		Play.Tap("ShopMenuButton");
		Play.Tap("FirePreviewButton");
		Assert.True(Play.Find("FireParent").activeSelf);
		Play.Tap("ShopBackButton");
		Play.Tap("PlayMenuButton");
		Play.Tap("BombButton");
		Play.Tap("Play");
		Play.Wait(0.3f);
		Assert.True(Play.Until(() => Play.Find("CoinSpawnEffect(Clone)"), 1));
		var spawn = Play.Find("CoinSpawnEffect(Clone)");
		Engine.Frame();
		var to = Play.Find("pointTarget").transform.position - spawn.transform.position;
		// The spawn particle's forward axis must point from the spawn effect toward pointTarget.
		Play.Near(to.normalized, spawn.GetComponentInChildren<PointParticle>().transform.forward);
		Assert.True(Play.Until(() => !spawn, 1));
		Assert.True(Play.TakeCoin());
		var pulse = Play.Find("SafeZonePulse");
		// After a coin, the pulse sits on the PC's target base and grows past scale 1 within a
		// frame.
		Play.Near(Play.PC.pcTarget.transform.position, pulse.transform.position);
		Engine.Frame();
		Assert.True(pulse.GetComponent<MeshRenderer>().enabled && pulse.transform.localScale.x > 1);
		var text = Play.Find("ScoreText(Clone)");
		Assert.True(Play.Until(() => !text, 1));
		GUI.drawn.Clear();
		// Two gauge steps draw the full-gauge texture wider than 100. Two more, plus two frames,
		// fire the bomb.
		for (int i = 0; i < 2; i++) Play.Get<powerBar>("BombGauge").IncreaseBar();
		Engine.Frame();
		Assert.Contains(GUI.drawn, d => d.texture.name == "gaugeFull" && d.width > 100);
		for (int i = 0; i < 2; i++) Play.Get<powerBar>("BombGauge").IncreaseBar();
		Engine.Frame();
		Engine.Frame();
		Assert.True(Play.LM.bombActive);
		Assert.True(Play.Shown("TextMesh"));
		Assert.Equal("BombLabel", Play.Get<SpriteRenderer>("TextMesh").sprite.name);
		float scale = Play.Find("TextMesh").transform.localScale.x;
		Play.Wait(0.1f);
		// The bomb label scales up over 0.1 s, and the shield light's alpha changes over 0.2 s.
		Assert.True(Play.Find("TextMesh").transform.localScale.x > scale);
		float a = Play.Get<SpriteRenderer>("shieldLight").material.color.a;
		Play.Wait(0.2f);
		Assert.NotEqual(a, Play.Get<SpriteRenderer>("shieldLight").material.color.a);
		Play.NoErrors();
	}
}

/// <summary>A sign-in service that says no.</summary>
class RefusedSignIn : UnityEngine.SocialPlatforms.ISocialPlatform, UnityEngine.SocialPlatforms.ILocalUser
{
	/// <summary>
	/// The local user is the same object, so its authenticated flag reads false.
	/// </summary>
	public UnityEngine.SocialPlatforms.ILocalUser localUser => this;
	public bool authenticated => false;
	/// <summary>
	/// The callback runs at once with false. Sign-in never succeeds, and a score report does not
	/// either.
	/// </summary>
	public void Authenticate(System.Action<bool> callback) => callback(false);
	public void ReportScore(long score, string board, System.Action<bool> callback) => callback(false);
}
