/*
 * Plays the game level through commands in the form Host.Do reads: wait runs frames of 0.02
 * seconds, tap, down and up send a touch to a tagged object with an enabled collider, and hit
 * sends OnTriggerEnter to the first object with one tag, carrying the collider of the first object
 * with the other tag. After each step a test checks the scripts' static fields, PlayerPrefs,
 * positions in the scene and the printed output. PlayerPrefs and the scripts' static fields live
 * outside Engine.scene, so values set before level 2 is loaded are still there once it runs, as
 * the coin totals in the game-over test are.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Level 2, the game.</summary>
public class GameTests : Session
{
	/// <summary>
	/// Collects the active coins, shields, dynamite and yeti items but no bombs; prefabs are never
	/// found, because FindGameObjectsWithTag only searches Engine.scene.
	/// </summary>
	static GameObject[] Items() => new[] { "coins", "shieldCoins", "dynoCoins", "yetiMonster" }.SelectMany(GameObject.FindGameObjectsWithTag).ToArray();

	[Fact]
	public void ARunCountsThePlayHidesTheGameOverMenuResetsThePlayerAndScoresFiveASecond()
	{
		// wait 0.1 runs Math.Round(0.1 / 0.02) = 5 frames.
		Do("tap Play", "wait 0.1");
		Assert.Equal(1, PlayerPrefs.GetInt("played"));
		Assert.Equal(new[] { 25f, 30, 35, 40, 30, 30 }, new[] { "gameOver", "gameOverScore", "Restart", "Quit", "Submit", "leaderboard" }.Select(n => At(n).y));
		Assert.Equal(new Vector3(-0.1394049f, -8.683956f, 0), At("penguin"));
		Do("wait 2");
		Assert.Equal(15, Tagged("crystals").transform.position.y);
		int points = Game.points;
		Do("wait 2");
		// Two seconds are 100 frames, and the range 9 to 11 allows one point either side of ten,
		// which is five a second.
		Assert.InRange(Game.points - points, 9, 11);
	}

	[Fact]
	public void ItemsDropInDistinctLanesEveryEightSecondsAndGoAfterFourWithAPoof()
	{
		// 9.8 seconds are 490 frames, past the first drop at eight seconds and short of the next.
		Do("level 2", "wait 9.8");
		float[] lanes = Items().Select(i => i.transform.position.x).ToArray();
		Assert.Equal(2, lanes.Distinct().Count());
		// An odd x marks a lane; % keeps the sign of a negative value, so -3 % 2 is -1 and still
		// passes.
		Assert.All(lanes, x => Assert.True(x % 2 != 0 && x >= -15 && x <= 15));
		Said();
		Do("wait 4");
		Assert.Empty(Items());
		Assert.Equal(2, Count(Said(), "sound bust"));
		Assert.NotNull(Named("poof(Clone)"));
	}

	[Fact]
	public void CoinsShieldsAndDynamiteArePickedUpByThePlayersBottom()
	{
		Do("level 2", "wait 1");
		Drop(Game.coins);
		Do("hit coins PlayerBottom");
		Assert.Equal(1, coinCollisionScript.coinCount);
		Assert.Equal(50, BestFallDownScript.coinPoints);
		Drop(Game.shieldCoin);
		Do("hit shieldCoins PlayerBottom");
		Assert.True(coinCollisionScript.hasShield);
		Assert.True(Named("shield").renderer.enabled);
		Assert.True(Named("shield").GetComponent<ParticleSystem>().enableEmission);
		Drop(Game.dynoCoin);
		Do("hit dynoCoins PlayerBottom");
		// dynoButton comes down from 30 to 3.5 and carries its db child with it.
		Assert.Equal(3.5f, At("dynoButton").y);
		Assert.Equal(200, BestFallDownScript.coinPoints);
	}

	[Fact]
	public void AYetiCarriesThePlayerOffAndABombEndsTheRun()
	{
		Do("level 2", "wait 1");
		Drop(Game.yetiCoin);
		Do("hit yetiMonster PlayerBottom");
		Assert.False(BestFallDownScript.alive);
		Do("wait 3");
		Assert.Equal(15, At("penguin").y);
		Assert.Equal(-90, Named("penguin").transform.localEulerAngles.z);
		Do("level 2", "wait 1", "hit bombCoins PlayerBottom");
		Assert.False(BestFallDownScript.alive);
		Assert.Contains("sound bomb", Said());
	}

	[Fact]
	public void ACrystalOnThePlayerEndsTheRunWithASplatAndOneOnTheGroundGoes()
	{
		Do("level 2", "wait 2");
		GameObject crystal = Tagged("crystals");
		Do("hit crystals ground", "wait 1");
		// Engine.scene no longer holds the crystal once its object has been taken out.
		Assert.DoesNotContain(crystal, Engine.scene);
		Do("hit crystals Player");
		Assert.False(BestFallDownScript.alive);
		Assert.NotNull(Named("splat(Clone)"));
		Assert.False(Named("penguin").renderer.enabled);
		Assert.Equal(15, At("penguin").y);
	}

	[Fact]
	public void DynamiteClearsTheCrystalsPausesTheDropAndPaysOut()
	{
		Do("level 2", "wait 2");
		Drop(Game.dynoCoin);
		Do("hit dynoCoins PlayerBottom");
		int points = BestFallDownScript.coinPoints;
		Do("tap db", "wait 0.2");
		Assert.Null(Tagged("crystals"));
		Assert.Equal(points + 100, BestFallDownScript.coinPoints);
		Assert.Equal(3, Engine.scene.Count(g => g.name == "explosion(Clone)"));
		Assert.Equal(30, At("dynoButton").y);
		Assert.Equal(1, PlayerPrefs.GetInt("dynt"));
		// The drop stays paused 1.5 seconds after the blast and has started again by 2.5.
		Do("wait 1.5");
		Assert.Null(Tagged("crystals"));
		Do("wait 1");
		Assert.NotNull(Tagged("crystals"));
	}

	[Fact]
	public void EveryFourthCoinCheersAfterAMoment()
	{
		Do("level 2", "wait 1");
		for (int coin = 0; coin < 4; coin++)
		{
			Drop(Game.coins);
			Do("hit coins PlayerBottom");
		}
		// The cheer falls between 25 and 35 frames after the fourth coin.
		Do("wait 0.5");
		Assert.DoesNotContain("sound yay", Said());
		Do("wait 0.2");
		Assert.Contains("sound yay", Said());
	}

	[Fact]
	public void HoldingLbOrRbSteersThePlayerUntilTheRunEnds()
	{
		Do("level 2", "wait 1", "down rb", "wait 1");
		float x = At("penguin").x;
		// One second is 50 frames at 8 × 0.02 = 0.16 each, about 8 units to the right of the
		// start.
		Assert.True(x > 7);
		Do("up rb", "wait 0.5");
		Assert.Equal(x, At("penguin").x);
		Do("down lb", "wait 1");
		Assert.True(At("penguin").x < x - 7);
		Do("hit crystals Player");
		x = At("penguin").x;
		Do("wait 1");
		// movementScript moves nothing once BestFallDownScript.alive is false, so x holds.
		Assert.Equal(x, At("penguin").x);
	}

	[Fact]
	public void DeathStopsSteeringShowsTheAdAndThreeSecondsLaterTheGameOverMenu()
	{
		Do("level 2", "wait 2");
		PlayerPrefs.SetInt("shieldBuy", 1);
		Drop(Game.dynoCoin);
		Do("hit dynoCoins PlayerBottom", "hit crystals Player", "down lb");
		Assert.False(buttonScript.lbDown);
		Assert.Contains("ad shown at Bottom Right", Said());
		Assert.Equal(30, At("dynoButton").y);
		Assert.False(coinCollisionScript.dynoVisible);
		Do("wait 2.5");
		Assert.Equal(25, At("gameOver").y);
		Do("wait 0.6");
		Assert.Equal(new[] { 5f, 1 }, new[] { At("gameOver").y, At("gameOverScore").y });
		Assert.Equal("SCORE: " + Game.points, Shown("gameOverScore"));
		Assert.Equal(0, PlayerPrefs.GetInt("shieldBuy"));
	}

	[Fact]
	public void GameOverSubmitsAndShowsTheScoreRestartsAndQuitBanksTheCoins()
	{
		PlayerPrefs.SetInt("coins", 10);
		coinCollisionScript.coinCount = 2;
		Do("level 2", "wait 2", "hit crystals Player", "wait 3.1", "tap Submit", "tap leaderboard");
		// Submit adds the run's score and prints the board, and the leaderboard tap prints it
		// again; with one score on board 6799, both lines read the same.
		Assert.Equal(2, Count(Said(), "leaderboard 6799: " + Game.points));
		Do("tap Restart");
		Assert.Equal("SCORE: 0", Shown("score"));
		Do("wait 1");
		Assert.True(BestFallDownScript.alive);
		Assert.Equal(2, PlayerPrefs.GetInt("played"));
		Assert.Equal(-8.683956f, At("penguin").y);
		Assert.Equal(35, At("Restart").y);
		Do("hit crystals Player", "wait 3.1", "tap Quit");
		Assert.Equal(1, Application.loadedLevel);
		// The 10 banked coins plus 2 from the run give 12.
		Assert.Equal(12, PlayerPrefs.GetInt("coins"));
	}

	[Fact]
	public void AchievementsUnlockOnceEach()
	{
		Do("level 2", "wait 1", "hit crystals Player", "wait 0.1");
		string said = Said();
		Assert.Equal(1, Count(said, "achievement unlocked: splat"));
		Assert.Equal(1, Count(said, "achievement unlocked: epicfail"));
		Assert.Equal(1, PlayerPrefs.GetInt("epicfail"));
		Do("wait 3", "tap Restart", "wait 32");
		said = Said();
		Assert.Equal(1, Count(said, "achievement unlocked: survivor"));
		// SendMessage prints "has no receiver" when no behaviour on the object has the method.
		Assert.DoesNotContain("no receiver", said);
	}

	[Fact]
	public void CrystalsKeepToNineLanesAvoidTheTwoBeforeAndRiseInTiers()
	{
		Do("level 2", "wait 1");
		// Tuples compare item by item, so one assert checks all three values.
		Assert.Equal((15, -15, 0.5f), (Game.howManyFall, Game.crystalForce, Game.iWaitTime));
		Do("wait 34");
		Assert.Equal((25, -19, 0.3f, 3), (Game.howManyFall, Game.crystalForce, Game.iWaitTime, Game.coinDropNumber));
		GameObject[] crystals = GameObject.FindGameObjectsWithTag("crystals");
		Assert.Equal(-19, crystals.Last().GetComponent<Rigidbody>().velocity.y);
		float[] lanes = crystals.Select(c => c.transform.position.x).ToArray();
		// Nine lanes, 4 apart, from -17 to 15.
		Assert.All(lanes, x => Assert.Contains(x, new[] { -17f, -13, -9, -5, -1, 3, 7, 11, 15 }));
		// FindGameObjectsWithTag keeps Engine.scene's order, so the crystals in the array come in
		// the order they were made.
		for (int i = 2; i < lanes.Length; i++)
			Assert.True(lanes[i] != lanes[i - 1] && lanes[i] != lanes[i - 2], "crystal " + i);
		Assert.Equal(3, Items().Select(i => i.transform.position.x).Distinct().Count());
	}

	[Fact]
	public void AShieldTakesExactlyOneHitFromACrystalAYetiOrABomb()
	{
		Do("level 2", "wait 1");
		foreach (string hazard in new[] { "crystals Player", "yetiMonster PlayerBottom", "bombCoins PlayerBottom" })
		{
			Drop(Game.shieldCoin);
			Drop(Game.yetiCoin);
			// Each pass picks up a fresh shield before the hazard, so the run survives all three.
			Do("hit shieldCoins PlayerBottom", "hit " + hazard);
			Assert.True(BestFallDownScript.alive, hazard);
			Assert.False(coinCollisionScript.hasShield);
			Assert.False(Named("shield").renderer.enabled);
		}
		// With no shield left, the same crystal hit ends the run.
		Do("hit crystals Player");
		Assert.False(BestFallDownScript.alive);
	}
}
