// The rules the jobs rest on, related cases grouped.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class Rules
{
	static string LastCoin => P.O("ScoreText(Clone)").GetComponentInChildren<TextMesh>().text;

	[Fact]
	public void CoinValueStepsEvery10PointsAndStartsOverEachRound()
	{
		P.Start(15, P.Saved("Coins f 500"));
		P.Round();
		P.Score(10);
		Assert.Equal(10, P.LM.score);
		Assert.Equal(100, P.LM.moneyEarnedInRound);
		Assert.True(P.TakeCoin());
		Assert.Equal("+15", LastCoin);
		Assert.Equal(115, P.LM.moneyEarnedInRound);
		P.Die();
		P.Tap("HomeButton");
		P.Wait(0.5f);
		P.Tap("Play");
		P.Wait(0.5f);
		Assert.True(P.TakeCoin());
		Assert.Equal("+10", LastCoin);
		P.NoErrors();
	}

	[Fact]
	public void ResultsCountUpAndCoinsReachTheWalletExactlyOnce()
	{
		P.Start(6);
		// Waiting out the count-up, then Home: added once
		P.Round();
		P.Die();
		P.Wait(0.1f);
		float wallet = GameManager.Money, earned = P.LM.moneyEarnedInRound;
		var seen = new List<string>();
		P.Watch = () => { if (seen.LastOrDefault() != P.Text("CoinsFromGame")) seen.Add(P.Text("CoinsFromGame")); };
		P.Counted();
		P.Watch = null;
		Assert.Equal("5", seen.First(s => s != "0"));
		Assert.Equal("" + earned, seen.Last());
		Assert.Equal(seen.Select(float.Parse).OrderBy(v => v), seen.Select(float.Parse));
		P.Wait(3);
		P.Tap("HomeButton");
		P.Wait(1);
		Assert.Equal(wallet + earned, GameManager.Money);
		Assert.Equal(GameManager.Money, PlayerPrefs.GetFloat("Coins"));
		// Skipping at once to the loadout: added once
		foreach (var skip in new[] { "toLoadOut", "SkipResults" })
		{
			P.Round();
			P.Die();
			P.Wait(0.1f);
			(wallet, earned) = (GameManager.Money, P.LM.moneyEarnedInRound);
			P.Tap(skip);
			P.Wait(3);
			Assert.Equal(wallet + earned, GameManager.Money);
		}
		// Home while the coins fly to the wallet: added once
		P.Round();
		P.Die();
		Assert.True(P.Until(() => P.C<Animation>("CoinsFromGame").isPlaying, 10));
		(wallet, earned) = (GameManager.Money, P.LM.moneyEarnedInRound);
		P.Tap("HomeButton");
		P.Wait(3);
		Assert.Equal(wallet + earned, GameManager.Money);
		P.NoErrors();
	}

	static readonly string[] Eggs = { "Under10_01", "Under10_02", "Over10_01", "Over10_02", "Over20_01", "Over20_02", "Over50_01", "Over50_02" };

	[Fact]
	public void HighScoreBranchAndEasterEggBands()
	{
		P.Start(15);
		P.Round();
		P.Die();
		P.Wait(0.1f);
		int best = P.LM.score;
		Assert.True(P.O("newAnimationParent").activeSelf && P.C<Animation>("NewIcon").isPlaying);
		Assert.DoesNotContain(Eggs, P.Shown);
		Assert.Equal(best, PlayerPrefs.GetFloat("HighScore"));
		var bands = new HashSet<int>();
		for (int round = 0; round < 3; round++)
		{
			P.ToMenu();
			P.Round();
			P.Die();
			P.Wait(0.1f);
			int score = P.LM.score;
			if (score > best) { best = score; continue; }
			Assert.False(P.O("newAnimationParent").activeSelf);
			int band = score < 10 ? 0 : score < 20 ? 1 : score < 50 ? 2 : 3;
			bands.Add(band);
			Assert.Equal(1, Eggs.Skip(band * 2).Take(2).Count(P.Shown));
			Assert.Equal(1, Eggs.Count(P.Shown));
			Assert.Equal(best, PlayerPrefs.GetFloat("HighScore"));
		}
		Assert.True(bands.Count >= 2, "bands seen: " + string.Join(",", bands));
		P.NoErrors();
	}

	[Fact]
	public void LoadoutSpendIsFinalOncePlayedAndPaidAgainNextRound()
	{
		P.Start(8, P.Saved("Coins f 100"));
		P.Tap("PlayMenuButton");
		P.Tap("ShieldBox");
		Assert.Equal(0, GameManager.Money);
		P.Tap("Play");
		P.Wait(0.5f);
		P.Die();
		P.Wait(0.1f);
		float wallet = GameManager.Money + P.LM.moneyEarnedInRound;
		P.Tap("toLoadOut");
		P.Wait(0.5f);
		Assert.False(P.Shown("ShieldBox"));
		Assert.True(P.Shown("ShieldNotSelected"));
		Assert.Empty(P.C<ItemManager>("ItemManager").li_equippedPowerUps);
		P.Tap("LoadOutBackButton");
		Assert.Equal(wallet, GameManager.Money);
		P.Tap("PlayMenuButton");
		P.Tap("ShieldBox");
		Assert.Equal(wallet - 100, GameManager.Money);
		P.NoErrors();
	}

	[Fact]
	public void SkinsTooFewCoinsOwnedEquipFreeAndEncryptedSaveReadBack()
	{
		P.Start(1, P.Saved("Coins f 600"));
		P.Tap("ShopMenuButton");
		int denied = P.Count(": denied");
		P.Tap("FireSkinButton");
		P.Tap("PopUpText_COST");
		Assert.Equal(600, GameManager.Money);
		Assert.Equal("Not Purchased", P.C<BuySkin>("FireSkinTile").state);
		Assert.Equal(denied + 1, P.Count(": denied"));
		Assert.True(BuySkin.flashRed || P.Shown("CoinBoarderRedShop"));
		P.Tap("ClosePopUp");
		P.Tap("GoldSkinButton");
		P.Tap("PopUpText_COST");
		Assert.Equal(100, GameManager.Money);
		P.Tap("DefaultSkinButton");
		P.Tap("PopUpText_COST");
		Assert.Equal(100, GameManager.Money);
		Assert.Equal("Equipped", P.C<BuySkin>("DefaultSkinTile").state);
		Assert.Equal("Bought", P.C<BuySkin>("GoldSkinTile").state);
		Assert.Equal("Default", P.PC.skinChosen);
		P.Tap("ShopBackButton");
		string saved = File.ReadAllText(Path.Combine(P.Dir, "GoldSkinTile.xml"));
		Assert.DoesNotContain("Bought", saved);
		var root = new System.Xml.XmlDocument();
		root.LoadXml(saved);
		Assert.Contains("<save_buttonState>Bought</save_buttonState>", BuySkin.Decrypt(root.DocumentElement.InnerText));
		P.Start(1, P.Dir);
		Assert.Equal("Bought", P.C<BuySkin>("GoldSkinTile").state);
		Assert.Equal("Equipped", P.C<BuySkin>("DefaultSkinTile").state);
		Assert.Equal("Not Purchased", P.C<BuySkin>("FireSkinTile").state);
		Assert.Equal("Default", P.PC.skinChosen);
		Assert.Equal(100, GameManager.Money);
		P.NoErrors();
	}

	[Fact]
	public void GoalRewardIsPaidOnceAndOnlyWhenMet()
	{
		P.Start(9);
		P.Round();
		P.Die();
		P.Counted();
		Assert.Equal(P.LM.moneyEarnedInRound + 100, GameManager.Money);
		P.Wait(3);
		Assert.Equal(P.LM.moneyEarnedInRound + 100, GameManager.Money);
		P.Tap("HomeButton");
		P.Wait(0.5f);
		Assert.Equal(2, GoalManager.goalID);
		P.Tap("ShieldBox");
		float wallet = GameManager.Money;
		P.Tap("Play");
		P.Wait(0.5f);
		P.Die();
		P.Counted();
		P.Wait(3);
		Assert.Equal(wallet + P.LM.moneyEarnedInRound + 150, GameManager.Money);
		P.Tap("HomeButton");
		P.Wait(0.5f);
		Assert.Equal(3, GoalManager.goalID);
		wallet = GameManager.Money;
		P.Tap("Play");
		P.Wait(0.5f);
		P.Die();
		P.Counted();
		Assert.False(P.O("GoalTickAnimation").activeSelf);
		Assert.Equal(wallet + P.LM.moneyEarnedInRound, GameManager.Money);
		P.NoErrors();
	}

	[Fact]
	public void ShieldIsSpentOnOneBall()
	{
		P.Start(10, P.Saved("Coins f 100"));
		P.Round("ShieldBox");
		while (!P.LM.turnShieldOn && P.State == "InGame")
			if (P.O("ShieldItem(Clone)") is GameObject item) { P.Fly(item.transform.position); P.Until(() => !item, 2); }
			else if (!P.TakeCoin()) Engine.Frame();
		Assert.True(P.LM.turnShieldOn);
		string stateWhenSpent = null;
		int ballsBefore = 0, ballsAfter = 0;
		P.Watch = () =>
		{
			if (stateWhenSpent == null && P.LM.turnShieldOn) ballsBefore = P.Balls.Length;
			else if (stateWhenSpent == null) { stateWhenSpent = P.State; ballsAfter = P.Balls.Length; }
		};
		P.Die();
		Assert.Equal("InGame", stateWhenSpent);
		Assert.Equal(ballsBefore - 1, ballsAfter);
		Assert.False(P.Shown("Shield"));
		P.NoErrors();
	}

	[Fact]
	public void GodSkinRevivesOnceThenDies()
	{
		P.Start(11, P.Saved("Coins f 1000"));
		P.Buy("God");
		P.Round();
		Assert.Equal(60, P.PC.storeSpeed);
		bool revived = false;
		P.Watch = () => revived |= P.PC.bl_reviving;
		while (!revived && P.State == "InGame") if (!P.TakeCoin()) Engine.Frame();
		Assert.Equal("InGame", P.State);
		Assert.True(P.Until(() => !P.PC.bl_reviving, 5));
		Assert.Equal(1, P.PC.resAmount);
		Assert.True(P.PC.canMove);
		P.Near(P.O("Base1").transform.position, P.O("PC").transform.position);
		Assert.True(P.TakeCoin());
		P.Die();
		Assert.Equal(1, P.PC.resAmount);
		P.NoErrors();
	}

	[Fact]
	public void PurchasesAreUnpaidUnlessTheTestApprovesThatProductOnce()
	{
		P.Start();
		string[] skus = { "coins_small_v5", "coins_medium_v5", "coins_large_v5", "noads_v1" };
		foreach (var sku in skus) PurchaseManagerAndroid.PurchaseProduct(sku);
		Assert.Equal(4, P.Count("purchaseFailedEvent"));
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
		Assert.Equal(6, P.Count("purchaseFailedEvent"));
		Assert.False(PurchaseManagerAndroid.makingPurchase);
		P.NoErrors();
	}

	[Fact]
	public void NoAdsStopsEveryAdAndStaysSaved()
	{
		P.Start();
		Prime31.GoogleIAB.approvePurchase("noads_v1");
		PurchaseManagerAndroid.PurchaseProduct("noads_v1");
		P.Start(1, P.Dir);
		Assert.True(GameManager.noAds);
		for (int round = 0; round < 2; round++)
		{
			P.Round();
			P.Die();
			P.Tap(round == 0 ? "toLoadOut" : "SkipResults");
			P.Wait(0.5f);
			P.Tap("LoadOutBackButton");
		}
		Assert.False(P.Logged("ShowAd"));
		P.NoErrors();
	}

	[Fact]
	public void WipeDataStartsANewGame()
	{
		P.Start(12, P.Saved("Coins f 1000", "HighScore f 5"));
		P.Buy("Gold");
		P.Round();
		P.Die();
		P.Counted();
		P.ToMenu();
		P.Tap("StatsButton");
		P.Tap("WipeDataButton");
		P.Tap("StatsBackButton");
		Assert.Equal(0, GameManager.Money);
		Assert.Equal("0", P.Text("WalletMenu"));
		Assert.Equal(0, P.GM.highScore);
		Assert.Empty(Directory.GetFiles(P.Dir, "*.xml"));
		P.Start(12, P.Dir);
		Assert.Equal(0, GameManager.Money);
		Assert.Equal(0, P.GM.highScore);
		Assert.Equal(1, GoalManager.goalID);
		Assert.Equal("Default", P.PC.skinChosen);
		Assert.Equal("Not Purchased", P.C<BuySkin>("GoldSkinTile").state);
		P.NoErrors();
	}
}
