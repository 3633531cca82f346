// The rules the game rests on, related cases grouped.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Most tests here play several rounds on one seed and check sums of coins, goals and saves across
/// them.
/// </summary>
public class Rules
{
	/// <summary>
	/// LastCoin is the text on the floating score popup of the latest coin.
	/// </summary>
	static string LastCoin => Play.Find("ScoreText(Clone)").GetComponentInChildren<TextMesh>().text;

	/// <summary>
	/// Ten coins at 10 each give 100 on score 10. The eleventh coin is worth 15, making 115. The
	/// next round starts back at 10.
	/// </summary>
	[Fact]
	public void CoinValueStepsEvery10PointsAndStartsOverEachRound()
	{
		Play.Start(15, Play.Saved("Coins f 500"));
		Play.Round();
		Play.Score(10);
		Assert.Equal(10, Play.LM.score);
		Assert.Equal(100, Play.LM.moneyEarnedInRound);
		Assert.True(Play.TakeCoin());
		Assert.Equal("+15", LastCoin);
		Assert.Equal(115, Play.LM.moneyEarnedInRound);
		Play.Die();
		Play.Tap("HomeButton");
		Play.Wait(0.5f);
		Play.Tap("Play");
		Play.Wait(0.5f);
		Assert.True(Play.TakeCoin());
		Assert.Equal("+10", LastCoin);
		Play.NoErrors();
	}

	[Fact]
	public void ResultsCountUpAndCoinsReachTheWalletExactlyOnce()
	{
		// The count-up on the results screen must climb in steps, and each way off the results
		// screen must add the round's coins to the wallet only once.
		Play.Start(6);
		// Waiting out the count-up, then Home: added once
		Play.Round();
		Play.Die();
		Play.Wait(0.1f);
		float wallet = GameManager.Money, earned = Play.LM.moneyEarnedInRound;
		var seen = new List<string>();
		// Watch stores the shown coin text each time it changes. The first nonzero value must be
		// 5, the last must be the round's total, and sorting the values must leave them in the
		// same order, so the count never drops.
		Play.Watch = () => { if (seen.LastOrDefault() != Play.Text("CoinsFromGame")) seen.Add(Play.Text("CoinsFromGame")); };
		Play.Counted();
		Play.Watch = null;
		Assert.Equal("5", seen.First(s => s != "0"));
		Assert.Equal("" + earned, seen.Last());
		Assert.Equal(seen.Select(float.Parse).OrderBy(v => v), seen.Select(float.Parse));
		Play.Wait(3);
		Play.Tap("HomeButton");
		Play.Wait(1);
		Assert.Equal(wallet + earned, GameManager.Money);
		Assert.Equal(GameManager.Money, PlayerPrefs.GetFloat("Coins"));
		// Skipping at once to the loadout: added once
		foreach (var skip in new[] { "toLoadOut", "SkipResults" })
		{
			Play.Round();
			Play.Die();
			Play.Wait(0.1f);
			(wallet, earned) = (GameManager.Money, Play.LM.moneyEarnedInRound);
			Play.Tap(skip);
			Play.Wait(3);
			Assert.Equal(wallet + earned, GameManager.Money);
		}
		// Home while the coins fly to the wallet: added once
		Play.Round();
		Play.Die();
		// Home is tapped while the coins' fly-to-wallet animation is playing.
		Assert.True(Play.Until(() => Play.Get<Animation>("CoinsFromGame").isPlaying, 10));
		(wallet, earned) = (GameManager.Money, Play.LM.moneyEarnedInRound);
		Play.Tap("HomeButton");
		Play.Wait(3);
		Assert.Equal(wallet + earned, GameManager.Money);
		Play.NoErrors();
	}

	/// <summary>
	/// Egg names come in pairs, one pair per score band. Band b owns entries 2b and 2b+1, so band 2
	/// is the two Over20 names.
	/// </summary>
	static readonly string[] Eggs = { "Under10_01", "Under10_02", "Over10_01", "Over10_02", "Over20_01", "Over20_02", "Over50_01", "Over50_02" };

	/// <summary>
	/// A new high score shows the new animation and no egg. A lower score shows exactly one egg
	/// from its band's pair. Scores below 10 are band 0, below 20 band 1, below 50 band 2, and
	/// otherwise band 3, so 23 gives band 2.
	/// </summary>
	[Fact]
	public void HighScoreBranchAndEasterEggBands()
	{
		Play.Start(15);
		Play.Round();
		Play.Die();
		Play.Wait(0.1f);
		int best = Play.LM.score;
		Assert.True(Play.Find("newAnimationParent").activeSelf && Play.Get<Animation>("NewIcon").isPlaying);
		Assert.DoesNotContain(Eggs, Play.Shown);
		Assert.Equal(best, PlayerPrefs.GetFloat("HighScore"));
		var bands = new HashSet<int>();
		for (int round = 0; round < 3; round++)
		{
			Play.ToMenu();
			Play.Round();
			Play.Die();
			Play.Wait(0.1f);
			int score = Play.LM.score;
			// A round that beats the best becomes the new best, and its egg checks are skipped.
			if (score > best) { best = score; continue; }
			Assert.False(Play.Find("newAnimationParent").activeSelf);
			int band = score < 10 ? 0 : score < 20 ? 1 : score < 50 ? 2 : 3;
			bands.Add(band);
			Assert.Equal(1, Eggs.Skip(band * 2).Take(2).Count(Play.Shown));
			Assert.Equal(1, Eggs.Count(Play.Shown));
			Assert.Equal(best, PlayerPrefs.GetFloat("HighScore"));
		}
		// With seed 15, at least two different bands must be seen.
		Assert.True(bands.Count >= 2, "bands seen: " + string.Join(",", bands));
		Play.NoErrors();
	}

	/// <summary>
	/// The shield bought before a round is not refunded after it. The next loadout starts
	/// unselected, and buying the shield again costs 100.
	/// </summary>
	[Fact]
	public void LoadoutSpendIsFinalOncePlayedAndPaidAgainNextRound()
	{
		Play.Start(8, Play.Saved("Coins f 100"));
		Play.Tap("PlayMenuButton");
		Play.Tap("ShieldBox");
		Assert.Equal(0, GameManager.Money);
		Play.Tap("Play");
		Play.Wait(0.5f);
		Play.Die();
		Play.Wait(0.1f);
		// Back from the loadout, the wallet must be the money after death plus the round's coins.
		// It must not include the shield's 100.
		float wallet = GameManager.Money + Play.LM.moneyEarnedInRound;
		Play.Tap("toLoadOut");
		Play.Wait(0.5f);
		Assert.False(Play.Shown("ShieldBox"));
		Assert.True(Play.Shown("ShieldNotSelected"));
		Assert.Empty(Play.Get<ItemManager>("ItemManager").li_equippedPowerUps);
		Play.Tap("LoadOutBackButton");
		Assert.Equal(wallet, GameManager.Money);
		Play.Tap("PlayMenuButton");
		Play.Tap("ShieldBox");
		Assert.Equal(wallet - 100, GameManager.Money);
		Play.NoErrors();
	}

	/// <summary>
	/// Fire costs more than 600 and is denied without charge. Gold costs 500. Equipping the owned
	/// Default is free. Gold's save file holds its state only in encrypted form, and a restart
	/// reads every tile back.
	/// </summary>
	[Fact]
	public void SkinsTooFewCoinsOwnedEquipFreeAndEncryptedSaveReadBack()
	{
		Play.Start(1, Play.Saved("Coins f 600"));
		Play.Tap("ShopMenuButton");
		int denied = Play.Count(": denied");
		Play.Tap("FireSkinButton");
		Play.Tap("PopUpText_COST");
		Assert.Equal(600, GameManager.Money);
		Assert.Equal("Not Purchased", Play.Get<BuySkin>("FireSkinTile").state);
		Assert.Equal(denied + 1, Play.Count(": denied"));
		Assert.True(BuySkin.flashRed || Play.Shown("CoinBoarderRedShop"));
		Play.Tap("ClosePopUp");
		Play.Tap("GoldSkinButton");
		Play.Tap("PopUpText_COST");
		Assert.Equal(100, GameManager.Money);
		Play.Tap("DefaultSkinButton");
		Play.Tap("PopUpText_COST");
		Assert.Equal(100, GameManager.Money);
		Assert.Equal("Equipped", Play.Get<BuySkin>("DefaultSkinTile").state);
		Assert.Equal("Bought", Play.Get<BuySkin>("GoldSkinTile").state);
		Assert.Equal("Default", Play.PC.skinChosen);
		Play.Tap("ShopBackButton");
		string saved = File.ReadAllText(Path.Combine(Play.Dir, "GoldSkinTile.xml"));
		Assert.DoesNotContain("Bought", saved);
		var root = new System.Xml.XmlDocument();
		root.LoadXml(saved);
		// BuySkin.Decrypt turns the element's text back into XML that holds the state.
		Assert.Contains("<save_buttonState>Bought</save_buttonState>", BuySkin.Decrypt(root.DocumentElement.InnerText));
		Play.Start(1, Play.Dir);
		Assert.Equal("Bought", Play.Get<BuySkin>("GoldSkinTile").state);
		Assert.Equal("Equipped", Play.Get<BuySkin>("DefaultSkinTile").state);
		Assert.Equal("Not Purchased", Play.Get<BuySkin>("FireSkinTile").state);
		Assert.Equal("Default", Play.PC.skinChosen);
		Assert.Equal(100, GameManager.Money);
		Play.NoErrors();
	}

	/// <summary>
	/// The first goal pays 100 once. Goal 2, met by taking the shield in, pays 150 on top of the
	/// round's coins; the wallet is read after the shield is bought. Goal 3 is not met, so it pays
	/// nothing and shows no tick.
	/// </summary>
	[Fact]
	public void GoalRewardIsPaidOnceAndOnlyWhenMet()
	{
		Play.Start(9);
		Play.Round();
		Play.Die();
		Play.Counted();
		Assert.Equal(Play.LM.moneyEarnedInRound + 100, GameManager.Money);
		Play.Wait(3);
		Assert.Equal(Play.LM.moneyEarnedInRound + 100, GameManager.Money);
		Play.Tap("HomeButton");
		Play.Wait(0.5f);
		Assert.Equal(2, GoalManager.goalID);
		Play.Tap("ShieldBox");
		float wallet = GameManager.Money;
		Play.Tap("Play");
		Play.Wait(0.5f);
		Play.Die();
		Play.Counted();
		Play.Wait(3);
		Assert.Equal(wallet + Play.LM.moneyEarnedInRound + 150, GameManager.Money);
		Play.Tap("HomeButton");
		Play.Wait(0.5f);
		Assert.Equal(3, GoalManager.goalID);
		wallet = GameManager.Money;
		Play.Tap("Play");
		Play.Wait(0.5f);
		Play.Die();
		Play.Counted();
		Assert.False(Play.Find("GoalTickAnimation").activeSelf);
		Assert.Equal(wallet + Play.LM.moneyEarnedInRound, GameManager.Money);
		Play.NoErrors();
	}

	/// <summary>
	/// The shield is picked up first. Watch then records the ball count while the shield is on, and
	/// the state and ball count on the first frame it is off. That frame must still be InGame, with
	/// exactly one ball fewer.
	/// </summary>
	[Fact]
	public void ShieldIsSpentOnOneBall()
	{
		Play.Start(10, Play.Saved("Coins f 100"));
		Play.Round("ShieldBox");
		while (!Play.LM.turnShieldOn && Play.State == "InGame")
			if (Play.Find("ShieldItem(Clone)") is GameObject item) { Play.Fly(item.transform.position); Play.Until(() => !item, 2); }
			else if (!Play.TakeCoin()) Engine.Frame();
		Assert.True(Play.LM.turnShieldOn);
		string stateWhenSpent = null;
		int ballsBefore = 0, ballsAfter = 0;
		Play.Watch = () =>
		{
			if (stateWhenSpent == null && Play.LM.turnShieldOn) ballsBefore = Play.Balls.Length;
			else if (stateWhenSpent == null) { stateWhenSpent = Play.State; ballsAfter = Play.Balls.Length; }
		};
		Play.Die();
		Assert.Equal("InGame", stateWhenSpent);
		Assert.Equal(ballsBefore - 1, ballsAfter);
		Assert.False(Play.Shown("Shield"));
		Play.NoErrors();
	}

	/// <summary>
	/// The God skin revives once. The round goes on with the PC back on Base1, resAmount stays 1,
	/// and the next death ends the round.
	/// </summary>
	[Fact]
	public void GodSkinRevivesOnceThenDies()
	{
		Play.Start(11, Play.Saved("Coins f 1000"));
		Play.Buy("God");
		Play.Round();
		Assert.Equal(60, Play.PC.storeSpeed);
		bool revived = false;
		Play.Watch = () => revived |= Play.PC.bl_reviving;
		while (!revived && Play.State == "InGame") if (!Play.TakeCoin()) Engine.Frame();
		Assert.Equal("InGame", Play.State);
		Assert.True(Play.Until(() => !Play.PC.bl_reviving, 5));
		Assert.Equal(1, Play.PC.resAmount);
		Assert.True(Play.PC.canMove);
		Play.Near(Play.Find("Base1").transform.position, Play.Find("PC").transform.position);
		Assert.True(Play.TakeCoin());
		Play.Die();
		Assert.Equal(1, Play.PC.resAmount);
		Play.NoErrors();
	}

	/// <summary>
	/// Each of the four products fails without approval. Approving the medium pack does not let the
	/// large pack through, and it pays 10500 only once, so the failures come to 4 + 2 = 6.
	/// </summary>
	[Fact]
	public void PurchasesAreUnpaidUnlessTheTestApprovesThatProductOnce()
	{
		Play.Start();
		string[] skus = { "coins_small_v5", "coins_medium_v5", "coins_large_v5", "noads_v1" };
		foreach (var sku in skus) PurchaseManagerAndroid.PurchaseProduct(sku);
		Assert.Equal(4, Play.Count("purchaseFailedEvent"));
		Assert.Equal(0, GameManager.Money);
		Assert.False(GameManager.noAds);
		Assert.False(PurchaseManagerAndroid.makingPurchase);
		Prime31.GoogleIAB.approvePurchase("coins_medium_v5");
		PurchaseManagerAndroid.PurchaseProduct("coins_large_v5");
		Assert.Equal(0, GameManager.Money);
		PurchaseManagerAndroid.PurchaseProduct("coins_medium_v5");
		Assert.Equal(10500, GameManager.Money);
		PurchaseManagerAndroid.PurchaseProduct("coins_medium_v5");
		Assert.Equal(10500, GameManager.Money);
		Assert.Equal(6, Play.Count("purchaseFailedEvent"));
		Assert.False(PurchaseManagerAndroid.makingPurchase);
		Play.NoErrors();
	}

	/// <summary>
	/// No-ads survives a restart on the same folder. The two results exits that showed ads in Jobs
	/// then show none.
	/// </summary>
	[Fact]
	public void NoAdsStopsEveryAdAndStaysSaved()
	{
		Play.Start();
		Prime31.GoogleIAB.approvePurchase("noads_v1");
		PurchaseManagerAndroid.PurchaseProduct("noads_v1");
		Play.Start(1, Play.Dir);
		Assert.True(GameManager.noAds);
		for (int round = 0; round < 2; round++)
		{
			Play.Round();
			Play.Die();
			Play.Tap(round == 0 ? "toLoadOut" : "SkipResults");
			Play.Wait(0.5f);
			Play.Tap("LoadOutBackButton");
		}
		Assert.False(Play.Logged("ShowAd"));
		Play.NoErrors();
	}

	/// <summary>
	/// After a wipe and a restart on the same folder, the game must be back at zero coins, zero
	/// high score, goal 1 and the Default skin, with Gold not purchased.
	/// </summary>
	[Fact]
	public void WipeDataStartsANewGame()
	{
		Play.Start(12, Play.Saved("Coins f 1000", "HighScore f 5"));
		Play.Buy("Gold");
		Play.Round();
		Play.Die();
		Play.Counted();
		Play.ToMenu();
		Play.Tap("StatsButton");
		Play.Tap("WipeDataButton");
		Play.Tap("StatsBackButton");
		Assert.Equal(0, GameManager.Money);
		Assert.Equal("0", Play.Text("WalletMenu"));
		Assert.Equal(0, Play.GM.highScore);
		Assert.Empty(Directory.GetFiles(Play.Dir, "*.xml"));
		Play.Start(12, Play.Dir);
		Assert.Equal(0, GameManager.Money);
		Assert.Equal(0, Play.GM.highScore);
		Assert.Equal(1, GoalManager.goalID);
		Assert.Equal("Default", Play.PC.skinChosen);
		Assert.Equal("Not Purchased", Play.Get<BuySkin>("GoldSkinTile").state);
		Play.NoErrors();
	}
}
